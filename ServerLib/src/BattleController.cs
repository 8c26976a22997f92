/*
 * Drives the battle screen from battle events, with Awake subscribing every handler. The
 * processor-info event switches to the battle scene, draws the units and reports readiness. Each
 * can-attack event shows whose turn it is and that unit's skills, and each state event redraws the
 * units and acknowledges the hit. Taps send a skill or a hit. The finish event shows damage stats
 * and closes the battle connection, and the main result opens a dialog chosen by battle type.
 * onSubmitBattleFinished clears CurState.cur_battle_processor and returns to the earlier scene.
 */
using UnityEngine;

/// <summary>
/// Plays a battle the battle server describes: shows its place and units, sends the viewer's hits
/// and skills on the units tapped, answers each hit as shown, and opens the result's dialog.
/// </summary>
public class BattleController : SingletonMonoBehaviour<BattleController>, IStateBehaviour
{
    /// <summary>
    /// The scene to return to after the battle; it starts as the main menu and changes only when a
    /// battle begins outside the battle scene.
    /// </summary>
    SceneLocationId back_location = SceneLocationId.LOC_MAINMENU;

    void Awake()
    {
        ClientEventManagerBattle.onBattleProcessorInfo += onBattleProcessorInfo;
        // Both the all-ready and the can-attack events run the same handler.
        ClientEventManagerBattle.onAllPlayersReady += onBattleCanAttack;
        ClientEventManagerBattle.onBattleCanAttack += onBattleCanAttack;
        ClientEventManagerBattle.onBattleRoundNum += () => Managers.battlePanel().state.setTextStateSub(false, true);
        ClientEventManagerBattle.onBattleState += onBattleState;
        ClientEventManagerBattle.onBattleAutobattleFlag += () => Managers.battlePanel().state.setTextStateMain(CurState.autobattle_mode);
        ClientEventManagerBattle.onBattleFinished += onBattleFinished;
        ClientEventManagerBattle.onBattleMainResult += onBattleMainResult;
    }

    void onBattleProcessorInfo()
    {
        BattleProcessor processor = CurState.cur_battle_processor;
        // A battle started while already in the battle scene keeps the earlier back_location, so
        // the way back never points at the battle itself.
        if (Managers.scnManager().cur_location != SceneLocationId.LOC_BATTLE)
            back_location = Managers.scnManager().cur_location;
        Managers.scnManager().setViewScene(SceneLocationId.LOC_BATTLE, back_location);
        Managers.blockedGUI().unblockLoading();
        Managers.battlePanel().stats.setNotActive();
        Managers.battlePanel().state.setTextStateMain(CurState.autobattle_mode);
        showUnits();
        ServerBattle.sendClientIsReadyForBattle(processor.battle_id);
    }

    void onBattleCanAttack(byte cur_unit_idx)
    {
        // The byte argument is unused; the current unit is read from the processor's cur_unit_idx
        // instead.
        BattleUnit cur_unit = CurState.cur_battle_processor.curUnit;
        Managers.battlePanel().state.setTextStateMain(cur_unit.teamIdx);
        Managers.battlePanel().skills.showSkills(cur_unit);
        Managers.battlePanel().state.setTextStateSub(false, true);
    }

    void onBattleState(ushort hit_idx)
    {
        showUnits();
        // The hit is acknowledged only after the units are redrawn with the new state.
        ServerBattle.hitAnimationEnded(hit_idx);
    }

    void showUnits()
    {
        Transform units = Managers.battlePanel().transform.Find("Units");
        BattleUnitsHolder uhs = CurState.cur_battle_processor.units_order;
        // Slots past the battle's unit count are hidden, and units past the slot count get no
        // slot.
        for (int i = 0; i < units.childCount; i++)
        {
            units.GetChild(i).gameObject.SetActive(i < uhs.Count);
            if (i < uhs.Count)
                units.GetChild(i).Find("TextState").GetComponent<tk2dTextMesh>().text = string.Format(DialogsS.BATTLE_UNIT_STATE,
                    uhs[i].barrackItemId, uhs[i].curHealth, uhs[i].maxHealth, uhs[i].curMana, uhs[i].maxMana);
        }
    }

    /// <summary>
    /// A tap on a unit: the chosen skill on it, else a hit.
    /// </summary>
    public void onUnitClick(byte unit_idx)
    {
        // unit_idx indexes units_order directly, the same order showUnits gives the slots.
        onDown(CurState.cur_battle_processor.units_order[unit_idx], Managers.battlePanel().skills.selected_skill);
    }

    public bool onDown(BattleUnit unit, BattleSkillBase battle_skill)
    {
        BattleUnit cur_unit = CurState.cur_battle_processor.curUnit;
        // With a skill chosen but an invalid target, nothing is sent and false is returned; it
        // does not fall back to a plain hit.
        if (battle_skill != null && unit.canBeMagicTarget(cur_unit, battle_skill))
        {
            Managers.battlePanel().skills.selected_skill = null;
            Managers.battlePanel().state.setTextStateSub(false, true);
            return ServerBattle.useSkill(unit.idxInUnitsOrder, battle_skill.skill_item_id);
        }
        if (battle_skill == null && unit.canBeTarget(cur_unit))
            return ServerBattle.makeHit(unit.idxInUnitsOrder);
        return false;
    }

    /// <summary>
    /// The statistics of the viewer's team against the most any unit made and received.
    /// </summary>
    void onBattleFinished()
    {
        int made = 0, received = 0, max_made = 0, max_received = 0;
        BattleUnitsHolder uhs = CurState.cur_battle_processor.units_order;
        for (int i = 0; i < uhs.Count; i++)
        {
            UnitAfterBattleStatistics stats = uhs[i].afterBattleStatistics;
            // made and received count only the viewer's team.
            if (BattleModel.isInViewerTeam(uhs[i].teamIdx)) { made += stats.damage_made; received += stats.damage_received; }
            // max_made and max_received add up every unit of both teams: a viewer unit dealing 30
            // and an enemy dealing 50 give made 30 against max_made 80.
            max_made += stats.damage_made;
            max_received += stats.damage_received;
        }
        Managers.battlePanel().stats.showStats(made, received, max_made, max_received);
        QSockFactory.disconnect(ServerConst.ServerKind.BATTLE);
    }

    void onBattleMainResult()
    {
        // Does nothing when no battle is current, for example after onSubmitBattleFinished has
        // cleared it.
        if (CurState.cur_battle_processor == null)
            return;
        switch (CurState.cur_battle_base.battle_type)
        {
            case BattleType.CRUSADE_BATTLE:
                Managers.dlgManager().addDlgVictoryCrusade(CurState.battle_result);
                break;
            case BattleType.BOSS_BATTLE:
                Managers.dlgManager().addDlgBossPrize(GlobalCache.p_viewer.bosses.bosses_won_count);
                break;
            // Every battle type other than crusade and boss opens the mission victory dialog.
            default:
                Managers.dlgManager().addDlgVictoryMission(CurState.battle_result);
                break;
        }
    }

    public void initBattleSpeed(float battle_speed)
    {
        // This scales all Unity time, not only the battle's; onSubmitBattleFinished sets it back
        // to 1.
        Time.timeScale = battle_speed;
    }

    /// <summary>
    /// The result was seen: back to where the battle began; a crusade with no living hero in its
    /// brigade, or with all its missions won, has ended.
    /// </summary>
    public void onSubmitBattleFinished()
    {
        if (CurState.cur_battle_processor == null)
            return;
        bool was_crusade = CurState.cur_battle_base.battle_type == BattleType.CRUSADE_BATTLE;
        CurState.cur_battle_processor = null;
        Time.timeScale = 1f;
        Managers.scnManager().setViewScene(back_location, SceneLocationId.LOC_MAINMENU);
        // With heroes alive and a last mission id of 10, the crusade still ends, and the dialog
        // gets false; with no living hero, it gets true.
        if (was_crusade && (!CrusadeModel.hasAnyAliveUhInBrigade() || CrusadeModel.lastCrusadeMissionId() >= 10))
            Managers.dlgManager().addDlgCrusadeEnd(!CrusadeModel.hasAnyAliveUhInBrigade());
    }
}
