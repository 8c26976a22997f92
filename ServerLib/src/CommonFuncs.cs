/// <summary>
/// Static helpers for arithmetic and narrowing conversions that clamp at the target type's bounds,
/// a generic swap, and a string hash seeded by a social network type.
/// </summary>
public static class CommonFuncs
{
    public static ulong ulongPlusInt(ulong ulong_val, int int_val)
    {
        if (int_val < 0)
        {
            // Check the magnitude before subtracting so the result cannot go below zero: 5 plus -7
            // gives 0.
            if (ulong_val >= (ulong)(-int_val))
            {
                ulong_val -= (ulong)(-int_val);
            }
            else
            {
                ulong_val = 0;
            }
        }
        else
        {
            ulong_val += (ulong)int_val;
        }
        return ulong_val;
    }

    public static byte bytePlusInt(byte byte_val, int int_val)
    {
        if (int_val < 0)
        {
            if (byte_val + int_val >= 0)
            {
                byte_val = (byte)(byte_val + int_val);
            }
            else
            {
                byte_val = 0;
            }
        }
        else
        {
            // The sum clamps at 255: 250 plus 10 gives 255, because 10 >= 255 - 250.
            byte_val = int_val >= byte.MaxValue - byte_val ? byte.MaxValue : (byte)(byte_val + int_val);
        }
        return byte_val;
    }

    public static int ulongToInt(ulong value)
    {
        // Values at or above int.MaxValue return int.MaxValue, so Convert.ToInt32 only gets values
        // that fit.
        if (value >= int.MaxValue)
        {
            return int.MaxValue;
        }
        return System.Convert.ToInt32(value);
    }

    public static byte intToByte(int value)
    {
        // Negative input still reaches Convert.ToByte, which throws OverflowException.
        if (value >= byte.MaxValue)
        {
            return byte.MaxValue;
        }
        return System.Convert.ToByte(value);
    }

    public static void Swap<T>(ref T lhs, ref T rhs)
    {
        T tmp = lhs;
        lhs = rhs;
        rhs = tmp;
    }

    public static ulong ulongHashFromString(string str, SocialNetworkType social_network_type)
    {
        if (str == null)
        {
            return 0uL;
        }
        // The seed is the enum's byte value times 3. Each UTF-16 code unit is then folded in as
        // num*271+char, wrapping modulo 2^64: seed 3 and "A" give 878.
        ulong num = (byte)social_network_type * 3uL;
        int i = 0;
        int length = str.Length;
        for (; i < length; i++)
        {
            ulong num2 = str[i];
            num = num * 271 + num2;
        }
        return num;
    }
}
