/// <summary>
/// Holds a 2048-bit set read as 32 64-bit words, where bit i of word k stands for rate k*64+i, and
/// finds the nearest set rate strictly below or above a given rate. The public methods split the
/// rate into word index and bit position and step one past it. The private overloads then scan that
/// word bit by bit and recurse into neighbouring words, returning -1 when they run off either end
/// of the array.
/// </summary>
public class InSearchInfo
{
    const int BITS_IN_ULONG = 64;
    public ulong[] bits = new ulong[RATESET_ARR_SIZE];
    const byte RATESET_ARR_SIZE = 32;

    public InSearchInfo()
    {
    }

    public void fromBytes(MyBinaryReader bytes)
    {
        for (byte i = 0; i < InSearchInfo.RATESET_ARR_SIZE; ++i)
        {
            bits[i] = bytes.ReadUInt64();
        }
    }

    public int nearestBelow(int rate)
    {
        int idx = rate / BITS_IN_ULONG;
        // Steps one below the rate: rate 64 gives word 1 bit -1, which moves to word 0 bit 63.
        int local_rate = rate % BITS_IN_ULONG - 1;

        if (local_rate < 0)
        {
            idx -= 1;
            local_rate = 63;
        }

        return nearestBelow(idx, local_rate);
    }

    public int nearestAbove(int rate)
    {
        int idx = rate / BITS_IN_ULONG;
        // Steps one above: rate 127 gives bit 64, which moves to word 2 bit 0.
        int local_rate = rate % BITS_IN_ULONG + 1;

        if (local_rate >= BITS_IN_ULONG)
        {
            idx += 1;
            local_rate = 0;
        }

        return nearestAbove(idx, local_rate);
    }

    public static int minNearest()
    {
        return 1;
    }

    public static int maxNearest()
    {
        return 2048;
    }

    int nearestBelow(int idx, int rate)
    {
        if (!isIdxAndWeightCorrect(idx, rate))
            return -1;

        ulong word = bits[idx];

        // An empty word is skipped whole; recursion crosses at most 32 words before the bounds
        // check returns -1.
        if (word == 0)
        {
            return nearestBelow(idx-1, 63);
        }

        for (int i = rate; i >= 0; --i)
        {
            if (!isSet(word, i)) continue;

            return idx * BITS_IN_ULONG + i;
        }

        return nearestBelow(idx-1, 63);
    }

    int nearestAbove(int idx, int rate)
    {
        if (!isIdxAndWeightCorrect(idx, rate))
            return -1;

        ulong word = bits[idx];

        if (word == 0)
        {
            return nearestAbove(idx+1, 0);
        }

        for (int i = rate; i < BITS_IN_ULONG; ++i)
        {
            if (!isSet(word, i)) continue;

            return idx * BITS_IN_ULONG + i;
        }

        return nearestAbove(idx+1, 0);
    }

    static bool isIdxAndWeightCorrect(int idx, int rate)
    {
        if (idx < 0 || idx >= InSearchInfo.RATESET_ARR_SIZE)
            return false;

        if (rate < 0 || rate >= BITS_IN_ULONG)
            return false;

        return true;
    }

    static bool isSet(ulong word, int rate)
    {
        // Tests through long so that 1L << 63 reaches the top bit.
        return !(0 == ((long)word & (1L << rate)));
    }
}
