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
}
