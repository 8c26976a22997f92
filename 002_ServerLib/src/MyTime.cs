using System;

/// <summary>
/// The client's clock.
/// </summary>
public static class MyTime
{
    public static DateTime Now { get { return DateTime.Now; } }

    public static DateTime timeOfNextDay()
    {
        return Now.Date.AddDays(1);
    }

    public static void print()
    {
        Dbg.logFormat("MyTime.print()   now {0:yyyy-MM-dd HH:mm:ss.fff}", Now);
    }
}
