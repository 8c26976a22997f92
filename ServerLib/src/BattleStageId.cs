/// <summary>
/// Byte stage numbers, with NONE at 0, so the four real stages run 1 to 4.
/// </summary>
public enum BattleStageId : byte
{
    BATTLE_STAGE_NONE,
    BATTLE_STAGE_FIRST,
    BATTLE_STAGE_SECOND,
    BATTLE_STAGE_THIRD,
    BATTLE_STAGE_FOURTH
}
