using System;

/// <summary>
/// The client's clock.
/// </summary>
public static class MyTime
{
    public static DateTime Now { get { return DateTime.Now; } }

    /// <summary>
    /// Tenths of a second since 1970-01-01 UTC, the unit of the times the server sends.
    /// </summary>
    public static ulong curTime { get { return (ulong)((Now.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Ticks / (TimeSpan.TicksPerSecond / 10)); } }

    public static DateTime timeOfNextDay()
    {
        return Now.Date.AddDays(1);
    }

    public static void print()
    {
        Dbg.logFormat("MyTime.print()   now {0:yyyy-MM-dd HH:mm:ss.fff}", Now);
    }
}
