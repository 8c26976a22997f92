/*
 * Keeps a fixed set of award ids and builds one AwardInfoForOrder per id. It splits these entries
 * into done and to-do lists on request and passes level updates on to the matching entries. init
 * must run before any other method, because tasks stays null until then.
 */
using System.Collections.Generic;

/// <summary>
/// The tasks of one list in their order with their levels done and got: done ones, and those to do.
/// </summary>
public class TasksOrder
{
    readonly AwardId[] award_ids;
    List<AwardInfoForOrder> tasks;

    protected TasksOrder(params AwardId[] award_ids) { this.award_ids = award_ids; }

    public void init()
    {
        tasks = new List<AwardInfoForOrder>();
        foreach (AwardId award_id in award_ids)
            tasks.Add(new AwardInfoForOrder(award_id));
    }

    public bool hasDoneTasks() { return tasks.Exists(t => t.isAwardDone); }
    public List<AwardInfoForOrder> doneTasks() { return tasks.FindAll(t => t.isAwardDone); }
    /// <summary>
    /// A task that is not done but is finished appears in neither list.
    /// </summary>
    public List<AwardInfoForOrder> todoTasks() { return tasks.FindAll(t => !t.isAwardDone && !t.isAwardFinished); }

    public void updateAwardInfoLevelDone(AwardId award_id, byte award_level_done)
    {
        // FindAll gives every entry with this id, so an id listed twice gets the update on both
        // entries.
        foreach (AwardInfoForOrder t in tasks.FindAll(t => t.award_id == award_id))
            t.updateAwardInfoLevelDone(award_level_done);
    }

    public void updateAwardInfoLevelGot(AwardId award_id, byte award_level_got)
    {
        foreach (AwardInfoForOrder t in tasks.FindAll(t => t.award_id == award_id))
            t.updateAwardInfoLevelGot(award_level_got);
    }
}
