/*
 * Tracks free offline-arena attempts as a used count and the time of the last use, both read from
 * a binary stream. Remaining chances (out of 5) and a 300-second cooldown are derived from these
 * two fields. Both of those queries first call checkForReset, which zeroes the fields once a day
 * has elapsed, the date has changed, or the clock has entered the next of the 0, 6, 12 and 18
 * o'clock slots since the last use. So reading chances or the cooldown can change state.
 * nextFreeDateTime separately yields the next slot boundary for countdowns.
 */
using System;

public class ArenaOfflineFreeInfo
{
    public byte   arena_offline_free_cnt;
    public ulong  arena_offline_free_time;

    public ArenaOfflineFreeInfo()
    {
    }
    public void fromBytes(MyBinaryReader bytes)
    {
        arena_offline_free_cnt  = bytes.ReadByte();
        arena_offline_free_time = bytes.ReadUInt64();

        Dbg.logFormat("ArenaOfflineFreeInfo.fromBytes()  arena_offline_free_cnt {0}  arena_offline_free_time {1}",
            arena_offline_free_cnt, arena_offline_free_time);
    }
    public byte freeChances()
    {
        checkForReset();

        // Example: 2 used gives 3 left; the count is read only after any reset has run.
        return (byte)(5 - arena_offline_free_cnt);
    }
    public bool noFreeChances()
    {
        return freeChances() == 0;
    }
    public float secondsToFreeArenaOffline()
    {
        checkForReset();

        // Times are in tenths of a second, so 300*10 means 300 seconds after the last free battle;
        // once past it the wait is 0, otherwise MyTime reports the seconds left.
        if(arena_offline_free_time + 300*10 < MyTime.curTime)
        {
            return 0;
        }

        return MyTime.secondsFromCurTimeToNextCurTime(arena_offline_free_time + 300*10);
    }
    public bool isFreeAvailable()
    {
        if (noFreeChances())
            return false;

        return canFreeArenaOffline();
    }
    public bool canFreeArenaOffline()
    {
        return secondsToFreeArenaOffline() <= 0;
    }

    public float secondsToNextFreeHourTime()
    {
        return (float)MyTime.timeToNext_DateTime(nextFreeDateTime()).TotalSeconds;
    }

    public byte nextFreeHourTime()
    {
        return (byte)nextFreeDateTime().Hour;
    }

    DateTime nextFreeDateTime()
    {
        // Takes the first of 6, 12 and 18 o'clock that has not yet passed; after 18 it falls back
        // to 6.
        if (!MyTime.hasHourOfDayPassed(6))
            return MyTime.timeOfNext_HourOfDay(6);

        if (!MyTime.hasHourOfDayPassed(12))
            return MyTime.timeOfNext_HourOfDay(12);

        if (!MyTime.hasHourOfDayPassed(18))
            return MyTime.timeOfNext_HourOfDay(18);

        // либо после 24
        return MyTime.timeOfNext_HourOfDay(6);
    }

    void reset()
    {
        Dbg.log(" ArenaOfflineFreeInfo.reset() ", true);
        // Logged before zeroing because logForReset reads the old time.
        logForReset();

        arena_offline_free_cnt  = 0;
        arena_offline_free_time = 0;
    }

    void logForReset()
    {
        ulong curTime = MyTime.curTime;
        ulong dtTime = curTime - arena_offline_free_time;
        DateTime nowTime = MyTime.Now;
        DateTime middleTime = nowTime.AddSeconds(-(int)(dtTime/10));
        int hour_of_last_free_arena = middleTime.Hour;
        int cur_hour = nowTime.Hour;

        Dbg.logFormat("hour_of_last_free_arena {0}  cur_hour {1}  dt {2}  arena_offline_free_cnt {3}  arena_offline_free_time {4}",
            hour_of_last_free_arena, cur_hour, dtTime, arena_offline_free_cnt, arena_offline_free_time);
    }

    void checkForReset()
    {
        // если не атаковали ~24 часа, то сброс
        ulong curTime = MyTime.curTime;
        ulong dtTime = curTime - arena_offline_free_time;
        // 24*3600*10 tenths is 24 hours; a stored time ahead of now makes the unsigned difference
        // wrap to a huge value, which also resets.
        if (dtTime >= 24*3600*10)
        {
            reset ();
            return;
        }

        DateTime nowTime = MyTime.Now;
        // Subtracting the elapsed seconds from now gives the wall-clock moment of the last free
        // battle, e.g. 36000 tenths back from 13:20 is 12:20.
        DateTime middleTime = nowTime.AddSeconds(-(int)(dtTime/10));
        int hour_of_last_free_arena = middleTime.Hour;
        int cur_hour = nowTime.Hour;

        // если часы в этом дне сбросили на 00:00, то make reset
        if (nowTime.Date > middleTime.Date)
        {
            reset();
            return;
        }

        const int LOW_LEVEL = 6;
        const int MIDDLE_LEVEL = 12;
        const int HIGH_LEVEL = 18;
        const int END = 24;

        // Slots are 0–6, 6–12, 12–18 and 18–24; a reset happens once the current hour reaches the
        // next boundary, e.g. last use at 7:30 and now 12:10 resets in the second branch.
        if (hour_of_last_free_arena < LOW_LEVEL) // hour_of_last_free_arena -- это результат предыдущей битвы
        {
            if (cur_hour >= LOW_LEVEL) // если после предыдущей битвы наступил следующий цикл на арене, то сбросить данные
            {
                reset ();
                return;
            }
        }
        else if (hour_of_last_free_arena < MIDDLE_LEVEL)
        {
            if (cur_hour >= MIDDLE_LEVEL)
            {
                reset ();
                return;
            }
        }
        else if (hour_of_last_free_arena < HIGH_LEVEL)
        {
            if (cur_hour >= HIGH_LEVEL)
            {
                reset ();
                return;
            }
        }
        else if (hour_of_last_free_arena <= END)
        {
            if (cur_hour < hour_of_last_free_arena && cur_hour >= LOW_LEVEL)
            {
                reset ();
                return;
            }
        }
    }
}
