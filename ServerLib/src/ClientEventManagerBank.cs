using System;

/// <summary>
/// Events of the viewer's purchases and subscriptions.
/// </summary>
public static class ClientEventManagerBank
{
    public static Action onSubscriptions;
    public static Action<int, int, short> onSubscriptionsBonusesInfo;

    // The offers and the viewer's VIP and chests changed.
    public static Action onOffers;
    public static Action onChestPrizeInfo;
}
