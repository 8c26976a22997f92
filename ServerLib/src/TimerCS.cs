/*
 * Wall-clock stopwatch built on DateTime.Now. Start and stop each record a time, and the elapsed
 * getters measure from start to now while running, or from start to stop after stopping.
 */
using System;

public class TimerCS
{
	private DateTime start_time;

	private DateTime stop_time;

	private bool running;

	public void StartTimer()
	{
		// Restarting overwrites the start time, so nothing accumulates across runs; before any
		// start both times are default, so elapsed is 0.
		this.start_time = DateTime.Now;
		this.running = true;
	}

	public void StopTimer()
	{
		this.stop_time = DateTime.Now;
		this.running = false;
	}

	public double GetElapsedTime()
	{
		TimeSpan timeSpan;
		if (this.running)
		{
			timeSpan = DateTime.Now - this.start_time;
		}
		else
		{
			timeSpan = this.stop_time - this.start_time;
		}
		return timeSpan.TotalMilliseconds;
	}

	public double GetElapsedTimeSecs()
	{
		TimeSpan timeSpan;
		if (this.running)
		{
			timeSpan = DateTime.Now - this.start_time;
		}
		else
		{
			timeSpan = this.stop_time - this.start_time;
		}
		return timeSpan.TotalSeconds;
	}
}
