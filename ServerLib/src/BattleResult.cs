using System.Collections.Generic;

/// <summary>
/// A battle's result: the team that won, the mission points, each person's and unit's gains.
/// </summary>
public class BattleResult
{
    public TeamIdx team_won;
    public short mission_points;
    public List<PersonResult> persons = new List<PersonResult>();
    public List<UnitResult> units = new List<UnitResult>();

    /// <summary>
    /// Team byte, points short, byte count of persons (gold, exp ints), byte count of units (id, exp ints).
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        team_won = (TeamIdx)bytes.ReadByte();
        mission_points = bytes.ReadInt16();
        for (int i = bytes.ReadByte(); i > 0; i--)
            persons.Add(new PersonResult { received_gold = bytes.ReadInt32(), received_exp = bytes.ReadInt32() });
        for (int i = bytes.ReadByte(); i > 0; i--)
            units.Add(new UnitResult { unit_user_id = bytes.ReadInt32(), received_exp = bytes.ReadInt32() });
    }
}
