/// <summary>
/// A shop item award: the hero that gets it.
/// </summary>
public class TaskAwardShopItem : TaskAwardBase
{
    public BarrackItemId goal_barrack_item_id;
}
