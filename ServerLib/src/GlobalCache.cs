using System.Collections.Generic;

/// <summary>
/// The data the client has received from the server.
/// </summary>
public static class GlobalCache
{
    public static BigUid viewer_id;
    public static HumanPerson p_viewer = new HumanPerson();

    // The chat: the viewer as the chat server knows it, made when the main server names the chat server.
    public static ChatPerson chat_person;

    // The catalogue of heroes, runes, rune sets and skills (ALL_STATIC_DATA).
    public static Dictionary<BarrackItemId, BarrackItem> barrack_items = new Dictionary<BarrackItemId, BarrackItem>();
    public static Dictionary<RuneItemId, RuneItem> rune_items = new Dictionary<RuneItemId, RuneItem>();
    public static Dictionary<short, NeededRunesForLevel> needed_runes = new Dictionary<short, NeededRunesForLevel>();
    public static Dictionary<SkillItemId, SkillItem> skill_items = new Dictionary<SkillItemId, SkillItem>();

    public static string viewerName()
    {
        return p_viewer.name;
    }

    /// <summary>
    /// Skills first, then runes, rune sets and heroes, each a ushort count and its records; then
    /// the stat values one soul adds (byte count, stat byte and ushort value); then the awards' levels.
    /// </summary>
    public static void staticDataFromBytes(MyBinaryReader bytes)
    {
        for (int i = bytes.ReadUInt16(); i > 0; i--)
        {
            SkillItem si = new SkillItem();
            si.fromBytes(bytes);
            skill_items[si.skill_item_id] = si;
        }
        for (int i = bytes.ReadUInt16(); i > 0; i--)
        {
            RuneItem ri = new RuneItem();
            ri.fromBytes(bytes);
            rune_items[ri.rune_item_id] = ri;
        }
        for (int i = bytes.ReadUInt16(); i > 0; i--)
        {
            NeededRunesForLevel nr = new NeededRunesForLevel();
            nr.fromBytes(bytes);
            needed_runes[nr.runes_set_id] = nr;
        }
        for (int i = bytes.ReadUInt16(); i > 0; i--)
        {
            BarrackItem bi = new BarrackItem();
            bi.fromBytes(bytes);
            barrack_items[bi.barrack_item_id] = bi;
        }
        for (int i = bytes.ReadByte(); i > 0; i--)
            SoulModel.value_per_soul[(StatsType)bytes.ReadByte()] = bytes.ReadUInt16();
        AwardsModel.staticInfosFromBytes(bytes);
    }

    public static BarrackItem getBarrackItem(BarrackItemId barrack_item_id)
    {
        BarrackItem bi;
        barrack_items.TryGetValue(barrack_item_id, out bi);
        return bi;
    }

    public static RuneItem getRuneItem(RuneItemId rune_item_id)
    {
        RuneItem ri;
        rune_items.TryGetValue(rune_item_id, out ri);
        return ri;
    }

    public static NeededRunesForLevel getNeededRunesForLevel(short runes_set_id)
    {
        NeededRunesForLevel nr;
        needed_runes.TryGetValue(runes_set_id, out nr);
        return nr;
    }

    public static SkillItem getSkillItem(SkillItemId skill_item_id)
    {
        SkillItem si;
        skill_items.TryGetValue(skill_item_id, out si);
        return si;
    }
}
