/*
 * Keeps a battle's units in order, reading a byte count and then each unit followed by its initial
 * state; the indexes here are the unit indexes the battle screen sends.
 */
using System.Collections.Generic;

/// <summary>
/// The units of a battle in their order.
/// </summary>
public class BattleUnitsHolder
{
    readonly List<BattleUnit> units = new List<BattleUnit>();

    public void fromBytes(MyBinaryReader bytes)
    {
        units.Clear();
        for (int i = bytes.ReadByte(); i > 0; i--)
        {
            BattleUnit unit = new BattleUnit();
            unit.fromBytes(bytes);
            unit.readState(bytes, true);
            units.Add(unit);
        }
    }

    public int Count { get { return units.Count; } }
    public BattleUnit this[int idx] { get { return units[idx]; } }
}
