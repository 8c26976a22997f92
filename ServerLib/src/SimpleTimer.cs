/*
 * Static stopwatch helpers that time code and log the elapsed milliseconds through a format
 * string. The parameterless pair shares one stopwatch and one message, so a second start before a
 * stop restarts the same timing. The id-keyed pair keeps a separate stopwatch and message per id,
 * created on first start and reused afterwards. Each stop logs as a normal or warning message and
 * returns the elapsed time.
 */
using System.Collections.Generic;
using System.Diagnostics;

public class SimpleTimer
{
	private static string msg = "{0} ms";

	private static Stopwatch stopwatch = new Stopwatch();

	private static Dictionary<int, string> ids_msgs = new Dictionary<int, string>();

	private static Dictionary<int, Stopwatch> ids_timers = new Dictionary<int, Stopwatch>();

	public static void startTimer(string message = "{0} ms")
	{
		SimpleTimer.msg = message;
		SimpleTimer.stopwatch.Reset();
		SimpleTimer.stopwatch.Start();
	}

	public static long stopTimer(bool use_warning_log = false)
	{
		SimpleTimer.stopwatch.Stop();
		if (use_warning_log)
		{
			Dbg.logWarning(SimpleTimer.msg, SimpleTimer.stopwatch.ElapsedMilliseconds);
		}
		else
		{
			Dbg.logFormat(SimpleTimer.msg, SimpleTimer.stopwatch.ElapsedMilliseconds);
		}
		return SimpleTimer.stopwatch.ElapsedMilliseconds;
	}

	public static void startTimer(int id, string message = "id{1} {0} ms")
	{
		if (!SimpleTimer.ids_timers.ContainsKey(id))
		{
			SimpleTimer.ids_timers.Add(id, new Stopwatch());
		}
		// Reset comes before Start so a reused id times from zero instead of adding to its earlier
		// run.
		SimpleTimer.ids_timers[id].Reset();
		SimpleTimer.ids_timers[id].Start();
		// The stop call fills {0} with elapsed ms and {1} with the id, so with the default format
		// id 3 after 12 ms reads "id3 12 ms".
		SimpleTimer.ids_msgs[id] = message;
	}

	public static long stopTimer(int id, bool use_warning_log = false)
	{
		if (!SimpleTimer.ids_timers.ContainsKey(id))
		{
			Dbg.logWarning("Timer id {0} not exist", id);
			// Stopping an id that was never started logs a warning and returns -1 instead of a
			// time.
			return -1L;
		}
		Stopwatch stopwatch = SimpleTimer.ids_timers[id];
		stopwatch.Stop();
		if (use_warning_log)
		{
			Dbg.logWarning(SimpleTimer.ids_msgs[id], stopwatch.ElapsedMilliseconds, id);
		}
		else
		{
			Dbg.logFormat(SimpleTimer.ids_msgs[id], stopwatch.ElapsedMilliseconds, id);
		}
		return stopwatch.ElapsedMilliseconds;
	}
}
