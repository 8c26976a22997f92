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

    public static float secondsFromCurTimeToNextCurTime(ulong next_cur_time)
    {
        return (long)(next_cur_time - curTime) / 10f;
    }

    public static bool hasHourOfDayPassed(int hour)
    {
        return Now.Hour >= hour;
    }

    /// <summary>
    /// Today at that hour, or tomorrow once it has passed.
    /// </summary>
    public static DateTime timeOfNext_HourOfDay(int hour)
    {
        DateTime time = Now.Date.AddHours(hour);
        return hasHourOfDayPassed(hour) ? time.AddDays(1) : time;
    }

    public static TimeSpan timeToNext_DateTime(DateTime time)
    {
        return time - Now;
    }

    public static DateTime timeOfNextDay()
    {
        return Now.Date.AddDays(1);
    }

    public static void print()
    {
        Dbg.logFormat("MyTime.print()   now {0:yyyy-MM-dd HH:mm:ss.fff}", Now);
    }

    public static TimeSpan timeToNextDay() { return timeOfNextDay() - Now; }
}
