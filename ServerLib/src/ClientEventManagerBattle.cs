using System;

/// <summary>
/// Events of the battle server's data and of a battle's result; raised on the main thread.
/// </summary>
public static class ClientEventManagerBattle
{
    public static Action onBattleProcessorInfo;
    public static Action<byte> onAllPlayersReady;
    public static Action<byte> onBattleCanAttack;
    public static Action onBattleRoundNum;
    public static Action<ushort> onBattleState;
    public static Action onBattleAutobattleFlag;
    public static Action onBattleFinished;
    public static Action onBattleMainResult;
}
