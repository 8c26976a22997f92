using System;
using System.Collections.Generic;

/// <summary>
/// Events of the main server's data; raised through ClientEventManagerBase.invoke on the main thread.
/// </summary>
public static class ClientEventManagerMain
{
    public static Action<ushort> onOutCommand;
    public static Action<List<ServerInfo>> onServerInfosReceived;
    public static Action<BigUid> onPrimaryViewerInfo;
    public static Action<string> onNetworkError;
    public static Action<HumanPerson> onFullViewerInfo;
    public static Action onViewerLevel;
    public static Action<LevelBase, short, short> onNewLevel;
    public static Action onBonusPointsReceived;
    public static Action<string, ushort> onPlayerName;

    // The viewer's money.
    public static Action<MoneyInfo> onViewerMoney = delegate { };

    public static Action onPersonTicketsInfo;
}
