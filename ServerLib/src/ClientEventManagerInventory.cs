using System;

/// <summary>
/// Events of the viewer's items.
/// </summary>
public static class ClientEventManagerInventory
{
    public static Action<UserItem, UnitHero> onNewUserItem;
}
