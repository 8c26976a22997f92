using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of tasks: the done ones first, then those to do, each at its next level.
/// </summary>
public class TasksContent : MonoBehaviour
{
    public void init(List<AwardInfoForOrder> done_tasks, List<AwardInfoForOrder> todo_tasks)
    {
        GridLayout grid = GetComponent<GridLayout>();
        this.myDespawnItems(grid);
        foreach (AwardInfoForOrder ai in done_tasks)
            spawnTask(grid, ai);
        foreach (AwardInfoForOrder ai in todo_tasks)
            spawnTask(grid, ai);
        grid.updatePos();
    }

    void spawnTask(GridLayout grid, AwardInfoForOrder ai)
    {
        this.mySpawnItem(ItemsUIIds.TASK_ITEM, grid.transform, "DLGLayer0").GetComponent<TaskItemUI>().init(ai.award_id, ai.smallestDoneLevelButNotGot());
    }
}
