/// <summary>
/// Integer stats read and written by stat type, exposing first and last stat types alongside.
/// </summary>
public interface IStats
{
    StatsType firstStat { get; }
    StatsType lastStat { get; }
    int getStat(StatsType stat_type);
    void setStat(StatsType stat_type, int value);
}
