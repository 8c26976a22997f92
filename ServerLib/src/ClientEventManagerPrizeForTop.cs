using System;

/// <summary>
/// Events of the viewer's prizes for tops.
/// </summary>
public static class ClientEventManagerPrizeForTop
{
    public static Action onPrizeForTopAllPrizeInfo;
    public static Action<OnePrizeForTop> onPrizeForTopNewPrize;
    public static Action onPrizeForTopPrizeGot;
}
