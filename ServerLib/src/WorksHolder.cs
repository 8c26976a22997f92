/*
 * Keeps the workshop's works and answers done and pending queries against MyTime.curTime. addWork
 * replaces any work with the same work_id, so a resent work updates its entry instead of adding a
 * second one.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The viewer's works in the workshop and the number of its open slots.
/// </summary>
public class WorksHolder
{
    public byte workshop_slots;
    public List<Work> works = new List<Work>();

    public Work addWork(MyBinaryReader bytes)
    {
        Work work = new Work();
        work.fromBytes(bytes);
        works.RemoveAll(w => w.work_id == work.work_id);
        works.Add(work);
        return work;
    }

    public Work getWork(int work_id)
    {
        return works.Find(w => w.work_id == work_id);
    }

    public List<Work> getWorksIsDone()
    {
        return works.Where(w => w.isDone).ToList();
    }

    public List<Work> todoWorksSortedByTime()
    {
        return works.Where(w => !w.isDone).OrderBy(w => w.done_time).ToList();
    }

    public bool hasDoneWorks()
    {
        return works.Any(w => w.isDone);
    }

    public bool hasFreeWorkshopSlots()
    {
        // Counts every held work, done ones too, so a done work still fills a slot until it leaves
        // the list.
        return works.Count < workshop_slots;
    }
}
