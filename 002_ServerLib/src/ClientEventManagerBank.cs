using System;

/// <summary>
/// Events of the viewer's purchases and subscriptions.
/// </summary>
public static class ClientEventManagerBank
{
    public static Action onSubscriptions;
    public static Action<int, int, short> onSubscriptionsBonusesInfo;
}
