/*
 * Formats durations and hours of day as text. The timer helpers give zero-padded "mm : ss" or "hh
 * : mm : ss" strings. The text helpers build a duration from the largest unit reached down to
 * seconds, using unit words that CommonUIFuncs picks from the count. getTimeHours uses a 24-hour
 * clock for Russian and a 12-hour am/pm clock otherwise.
 */
using System;

public static class TimeStringFormatFactory
{
	public static string getMinutesTimer(TimeSpan ts)
	{
		return TimeStringFormatFactory.getMinutesTimer(ts, "{0:00} : {1:00}");
	}

	public static string getMinutesTimer(TimeSpan ts, string format)
	{
		// Only minutes and seconds are printed, so an hour or more is logged as an error and left
		// out of the text, e.g. 1:05:07 gives "05 : 07".
		if (ts.Hours > 0)
		{
			Dbg.logErr("Use getHoursTimer func, ts.Hours {0} > 0 !", ts.Hours);
		}
		return string.Format(format, ts.Minutes, ts.Seconds);
	}

	public static string getMinutesTimer(double total_seconds)
	{
		return TimeStringFormatFactory.getMinutesTimer(TimeSpan.FromSeconds(total_seconds));
	}

	public static string getMinutesTimer(double total_seconds, string format)
	{
		return TimeStringFormatFactory.getMinutesTimer(TimeSpan.FromSeconds(total_seconds), format);
	}

	public static string getHoursTimer(double time_in_seconds)
	{
		return TimeStringFormatFactory.getHoursTimer(TimeSpan.FromSeconds(time_in_seconds));
	}

	public static string getHoursTimer(TimeSpan ts)
	{
		// TotalHours is truncated, so hours past 24 keep counting instead of wrapping, e.g. 26 h 3
		// min 9 s gives "26 : 03 : 09".
		return string.Format("{0:00} : {1:00} : {2:00}", (int)ts.TotalHours, ts.Minutes, ts.Seconds);
	}

	public static string timeFromDeciseconds(ulong total_deciseconds)
	{
		// One decisecond is a tenth of a second, so 125 becomes 12.5 s and shows as 12 seconds.
		return TimeStringFormatFactory.getTextFormatTime(TimeSpan.FromSeconds(total_deciseconds * 0.1));
	}

	public static string timeFromSeconds(double total_seconds)
	{
		return TimeStringFormatFactory.getTextFormatTime(TimeSpan.FromSeconds(total_seconds));
	}

	/// <summary>
	/// Builds from seconds upward, putting each larger unit in front, and stops at the first unit
	/// the total does not reach; a unit that is 0 inside a larger total is skipped. Anything under
	/// one second gives empty text. Example: 1 h 0 min 5 s gives the hours text, then the seconds
	/// text, followed by a trailing space.
	/// </summary>
	private static string getTextFormatTime(TimeSpan ts)
	{
		string text = string.Empty;
		if (ts.TotalSeconds < 1.0)
		{
			return text;
		}
		if (ts.Seconds >= 1)
		{
			text = string.Format("{0} {1}", TimeStringFormatFactory.getSeconds(ts.Seconds), text);
		}
		if (ts.TotalMinutes < 1.0)
		{
			return text;
		}
		if (ts.Minutes >= 1)
		{
			text = string.Format("{0} {1}", TimeStringFormatFactory.getMinutes(ts.Minutes), text);
		}
		if (ts.TotalHours < 1.0)
		{
			return text;
		}
		if (ts.Hours >= 1)
		{
			text = string.Format("{0} {1}", TimeStringFormatFactory.getHours(ts.Hours), text);
		}
		if (ts.TotalDays < 1.0)
		{
			return text;
		}
		if (ts.Days >= 1)
		{
			text = string.Format("{0} {1}", TimeStringFormatFactory.getDays(ts.Days), text);
		}
		return text;
	}

	public static string getDays(double cnt)
	{
		return TimeStringFormatFactory.getTimeFormat(cnt, CommonUIFuncs.daysTxt);
	}

	public static string getHours(double cnt)
	{
		return TimeStringFormatFactory.getTimeFormat(cnt, CommonUIFuncs.hoursTxt);
	}

	public static string getMinutes(double cnt)
	{
		return TimeStringFormatFactory.getTimeFormat(cnt, CommonUIFuncs.minutesTxt);
	}

	public static string getSeconds(double cnt)
	{
		return TimeStringFormatFactory.getTimeFormat(cnt, CommonUIFuncs.secondsTxt);
	}

	private static string getTimeFormat(double cnt, Func<int, string> func)
	{
		// Prints the count, then the unit word chosen for the count cut to an int.
		return string.Format("{0} {1}", cnt, func((int)cnt));
	}

	public static string getTimeHours(byte hour)
	{
		if (LocalSave.language != LanguageCode.RU)
		{
			return TimeStringFormatFactory.getTime12HoursFormat(hour);
		}
		return TimeStringFormatFactory.getTime24HoursFormat(hour);
	}

	private static string getTime12HoursFormat(byte hour)
	{
		string result;
		// 0 shows as 12 am and 12 as 12 pm; 13 to 23 map to 1 to 11 pm.
		if (hour < 12)
		{
			result = string.Format("{0} am", hour == 0 ? 12 : hour);
		}
		else
		{
			result = string.Format("{0} pm", hour == 12 ? 12 : hour - 12);
		}
		return result;
	}

	private static string getTime24HoursFormat(byte hour)
	{
		// No zero padding, so 9 gives "9:00".
		return string.Format("{0}:00", hour);
	}
}
