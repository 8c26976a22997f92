/// <summary>
/// An item the viewer has (NEW_USER_ITEM).
/// </summary>
public class UserItem
{
}
