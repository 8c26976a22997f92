/// <summary>
/// An award's level: the one to get, or the one got.
/// </summary>
public class AwardIdAndLevel
{
    public AwardId award_id;
    public byte level;

    public AwardIdAndLevel(AwardId award_id, byte level) { this.award_id = award_id; this.level = level; }
}
