using System;

/// <summary>
/// The viewer's chests (CHEST_PRIZE_INFO): free gold chances used since the last reset, when the
/// next free chest of each kind comes and when the free gold chances reset (MyTime.curTime units),
/// and the crystal and gem chests bought today.
/// </summary>
public class PersonChestPrize
{
    public byte free_gold_used;
    public ulong next_free_gold;
    public ulong next_free_crystal;
    public ulong next_free_gem;
    public ulong next_gold_reset;
    public byte crystal_chests_bought_today;
    public byte gem_chests_bought_today;

    public void fromBytes(MyBinaryReader bytes)
    {
        free_gold_used = bytes.ReadByte();
        next_free_gold = bytes.ReadUInt64();
        next_free_crystal = bytes.ReadUInt64();
        next_free_gem = bytes.ReadUInt64();
        next_gold_reset = bytes.ReadUInt64();
        crystal_chests_bought_today = bytes.ReadByte();
        gem_chests_bought_today = bytes.ReadByte();
    }

    public byte freeGoldChances() { return free_gold_used; }

    public bool hasFreeGoldChest() { return free_gold_used < ChestPrizeConsts.MAX_FREE_GOLD_CHEST_PRIZES && next_free_gold <= MyTime.curTime; }
    public bool hasFreeCrystalChest() { return next_free_crystal <= MyTime.curTime; }
    public bool hasFreeGemChest() { return next_free_gem <= MyTime.curTime; }

    /// <summary>
    /// The price of three chests (is_first) or of ten.
    /// </summary>
    public float priceOfCrystalChests(bool is_first) { return is_first ? ChestPrizeConsts.PRICE_OF_CRYSTAL_CHESTS_1 : ChestPrizeConsts.PRICE_OF_CRYSTAL_CHESTS_2; }
    public float priceOfGemChests(bool is_first) { return is_first ? ChestPrizeConsts.PRICE_OF_GEM_CHESTS_1 : ChestPrizeConsts.PRICE_OF_GEM_CHESTS_2; }

    public DateTime timeOfNextGoldReset() { return MyTime.Now.AddSeconds(MyTime.secondsFromCurTimeToNextCurTime(next_gold_reset)); }

    /// <summary>
    /// With the free gold chances used up, the next free gold chest comes at the reset.
    /// </summary>
    public TimeSpan timeToFreeChests(ChestGeneralType type)
    {
        ulong next = type == ChestGeneralType.CP_CRYSTAL ? next_free_crystal : type == ChestGeneralType.CP_GEM ? next_free_gem
            : free_gold_used >= ChestPrizeConsts.MAX_FREE_GOLD_CHEST_PRIZES ? next_gold_reset : next_free_gold;
        return TimeSpan.FromSeconds(Math.Max(0f, MyTime.secondsFromCurTimeToNextCurTime(next)));
    }
}
