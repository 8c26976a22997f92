/*
 * Shows a pre-battle screen that compares the viewer's brigade with a mission's enemy team,
 * filling the avatar slots, both team power totals, the mission stars and a passing label.
 * initPrepareBattle stores the mission state and its id, fills the view, and then reInit rebuilds
 * both teams and sets whether the battle button can be used. Once initialize_dlg is set, OnEnable
 * repeats reInit on later showings. While the brigade lacks energy, a coroutine rebuilds the teams
 * after each restore interval until energy returns. OK starts the fight through
 * BattleMissionEntrance, and cancel leaves for the brigade scene.
 */
using UnityEngine;
using System;
using System.Collections;

public class DlgPrepareBattle : DlgBase {
	MissionStarUI mission_star_ui;
	tk2dTextMesh txt_passing_cnt;
	tk2dTextMesh txt_team_name_0;
	tk2dTextMesh txt_team_name_1;
	PowerStatsUI power_stats_0;
	PowerStatsUI power_stats_1;

	AvaContentPrepareBattle[] ava_content_team_0;
	AvaContentPrepareBattle[] ava_content_team_1;

	BattleMissionEntrance battle_mission_entrance;

	MissionId mission_id;

	/// <summary>
	/// Mission state from initPrepareBattle; initTeam1 reads its fightMission units and
	/// unitsTotalPower.
	/// </summary>
	FightMissionDoneInfo m_state;

	/// <summary>
	/// Handle kept so OnDisable can stop the energy coroutine; it is null when none is running.
	/// </summary>
	Coroutine energy_coroutine;
	/// <summary>
	/// Set by initPrepareBattle and cleared by closeDlg. OnEnable calls reInit only while this is
	/// true, because reInit needs m_state and mission_id to be set.
	/// </summary>
	bool initialize_dlg = false;
    #region Init

    protected override void Awake() {

		mission_star_ui = GetComponentInChildren<MissionStarUI>();

		Transform t_content = transform.Find("ContentDlg");
		txt_passing_cnt = t_content.Find("TextPassingCount").GetComponent<tk2dTextMesh>();
		txt_team_name_0 = t_content.Find("ContentTeams/ContentTeam0/TextTeamName").GetComponent<tk2dTextMesh>();
		txt_team_name_1 = t_content.Find("ContentTeams/ContentTeam1/TextTeamName").GetComponent<tk2dTextMesh>();
		power_stats_0 = t_content.Find("ContentTeams/ContentTeam0/PowerTeam").GetComponent<PowerStatsUI>();
		power_stats_1 = t_content.Find("ContentTeams/ContentTeam1/PowerTeam").GetComponent<PowerStatsUI>();
		// Both arrays are indexed by unit position in initTeam0 and initTeam1, so the order of the
		// avatar children under each team object decides which slot a position fills.
		ava_content_team_0 = t_content.Find("ContentTeams/ContentTeam0").GetComponentsInChildren<AvaContentPrepareBattle>();
		ava_content_team_1 = t_content.Find("ContentTeams/ContentTeam1").GetComponentsInChildren<AvaContentPrepareBattle>();

		// Runs once after both slot arrays are filled, and turns each avatar to face according to
		// its team side.
		rotateAvas();

		battle_mission_entrance = GetComponent<BattleMissionEntrance>();
		#region Buttons

		btn_ok.action_click+= onClickBtnBattle;
		btn_ok.onDownUIItem  += onDownUIItemBtnOk;
		btn_cancel.action_click+= onClickBtnBrigade;

        #endregion Buttons
        sound_dlg_close = SoundUIId.NO_SOUND_ID;
		// When skill points change from zero, team 0 is redrawn without the free-slots tip.
		SkyViewEventManager.onChangeSkillPointsFromZero += onChangeSkillPointsFromZero;
		base.Awake();
	}

	/// <summary>
	/// Must be called before the dialog is shown again; reInit reads m_state.fightMission and
	/// mission_id.
	/// </summary>
	public void initPrepareBattle(FightMissionDoneInfo m_state) {

		this.m_state = m_state;

		mission_id = m_state.getMissionId();

		Dbg.logFormat("DlgPrepareBattle.initPrepareBattle( map_id {0}, mission_id {1} )"
						, mission_id.map_id, mission_id.mission_id
					);

		setTitle(MissionNames.getMissionName(mission_id));
		var is_visible_stars = MissionModel.hasMissionStars(mission_id);
		mission_star_ui.gameObject.SetActive(is_visible_stars);
		if (is_visible_stars) {
			mission_star_ui.setStars(m_state.view_stars, true);
		}
		// The label is hidden first and shown, in gray, only for little missions, so a label from
		// an earlier mission does not remain.
		txt_passing_cnt.gameObject.SetActive(false);
		if (m_state.fightMission.isLittleMission) {
			txt_passing_cnt.gameObject.SetActive(true);
			txt_passing_cnt.text = DialogsS.DLG_PREPARE_BATTLE_PASSING_LABEL;
			txt_passing_cnt.color = Color.gray;
		}
		reInit();
		initialize_dlg = true;
	}
    #endregion Init
    public byte getMissionId { get { return mission_id.mission_id; } }

	/// <summary>
	/// Rebuilds both teams, then enables OK only if the mission model says the fight can start. The
	/// energy coroutine passes false so the tooltip is not added again on each tick.
	/// </summary>
	void reInit(bool show_has_free_slots_tip = true) {
		initTeam0(show_has_free_slots_tip);
		initTeam1();
		btn_ok.setInteractive(MissionModel.canStartFightMission(mission_id.map_id, mission_id.mission_id));
	}

	void initTeam0(bool show_has_free_slots_tip = true) {
		var viewer_units = GlobalCache.p_viewer.units;
		var team_0_total_power = 0UL;
		// Every slot is cleared first, so slots that no brigade unit fills stay inactive.
		Array.ForEach(ava_content_team_0, x => x.setNotActive());

		var has_needed_level = GlobalCache.p_viewer.hasNeededLevel(7);
		for(int idx = 0, units_count = viewer_units.Count; idx < units_count; idx++) {
			UnitHero unit = viewer_units[idx];
			if((unit == null) || (unit.inBrigade == false))
				continue;

			// The tip is shown at most once per call. The flag is cleared at the first brigade
			// unit that has a free item slot or can buy one, and the tip is anchored at the cancel
			// (brigade) button.
			if (show_has_free_slots_tip && has_needed_level) {
				var has_slots = unit.items_holder.hasFreeSlots;
				var can_buy_slot = UnitsModel.canBuyInventorySlot(unit);
				if (has_slots || can_buy_slot) {
					show_has_free_slots_tip = false;
					Managers.tipManager().AddTooltipInfoStatic(DialogsS.DLG_PREPARE_BATTLE_FREE_SLOTS, btn_cancel.transform.position);
				}
			}

			// posInBrigade indexes the slot array directly, so it must lie within the bounds of
			// ava_content_team_0.
			sbyte pos_in_brigade = (sbyte)unit.basic_data.posInBrigade;
			ava_content_team_0[pos_in_brigade].initUnitHero(unit);
			// Only brigade units count toward the total, which is summed as an unsigned long.
			team_0_total_power += unit.totalPower;
		}
		power_stats_0.initPowerStats(DialogsS.DLG_PREPARE_BATTLE_TEAM_POWER_TITLE, string.Format("{0}", team_0_total_power));
	}

	void initTeam1(){
		var mission_units = m_state.fightMission.units;
		Array.ForEach(ava_content_team_1, x => x.setNotActive());
		for(int idx = 0, units_count = mission_units.Count; idx < units_count; idx++) {
			MissionUnit unit = mission_units[idx];
			if(unit == null)
				continue;
			// unitPos must likewise lie within the bounds of ava_content_team_1.
			sbyte pos_in_team = (sbyte)unit.unitPos;
			ava_content_team_1[pos_in_team].initMissionUnit(unit);
		}
		// The enemy total is taken from m_state rather than summed over the slots.
		power_stats_1.initPowerStats(DialogsS.DLG_PREPARE_BATTLE_TEAM_POWER_TITLE,
				string.Format("{0}", m_state.unitsTotalPower));
	}
    #region Handler
    void onClickBtnBrigade() {
		// All dialogs are hidden, the brigade panel is told which mission it came from, and the
		// view switches to the brigade scene with LOC_MISSIONS as the second location.
		Managers.dlgManager().hideAllDlg();
		Managers.brigadePanel().setFromMissionBattle(mission_id.map_id, mission_id.mission_id);
		Managers.scnManager().setViewScene(SceneLocationId.LOC_BRIGADE, SceneLocationId.LOC_MISSIONS);
	}

	void onDownUIItemBtnOk(tk2dUIItem uiitem) {
		// Pressing OK hands the button to BattleMissionEntrance, which decides whether to explain
		// why the fight cannot start.
		battle_mission_entrance.showWhyCantStartBattle(mission_id.map_id, uiitem);
	}

	void onClickBtnBattle() {
		battle_mission_entrance.startFightMission(mission_id.map_id, mission_id.mission_id);
	}
	#endregion Handler
    void tuneEnergyInfos() {
		Array.ForEach(ava_content_team_0, x => x.tuneEnergyInfo());			
	}

	void OnEnable() {
		// On later showings the teams are rebuilt, so changes made to the brigade elsewhere
		// appear.
		if (initialize_dlg) {
			reInit();
		}
		// The energy coroutine starts only when the brigade units have no energy.
		if (!UnitsModel.hasBrigadeUnitsEnergy()) {
			energy_coroutine = StartCoroutine(energyRoutine());
		}
	}
	
	void OnDisable() {
        // Stopping and nulling the coroutine keeps it from running while the dialog is hidden.
        // Closing the static tip removes the free-slots tooltip.
        if (energy_coroutine != null)
        {
			StopCoroutine(energy_coroutine);
            energy_coroutine = null;
        }
        Managers.tipManager().closeStaticTip();
	}

	public override void closeDlg() {
		base.closeDlg();
		// After a close, OnEnable skips reInit until initPrepareBattle runs again.
		initialize_dlg = false;
		Managers.tipManager().closeStaticTip(); 
	}

	void onChangeSkillPointsFromZero() {
		initTeam0(false);
	}
    #region Other
    /// <summary>
    /// Waits one restore interval, checks the brigade's energy again and rebuilds both teams
    /// without the tip. The loop also rebuilds on the pass where energy is found, then exits and
    /// plays the energy sound.
    /// </summary>
    IEnumerator energyRoutine()
    {
		bool no_brigade_energy = true;
		while(no_brigade_energy) {
			yield return new WaitForSeconds(UnitsModel.secondsToRestoreMissionBattleEnergy());
			no_brigade_energy = !UnitsModel.hasBrigadeUnitsEnergy();
			reInit(false);
		}
		Managers.audioManager().playUI(SoundUIId.UI_ENERGY);
	}

	void rotateAvas() {
		Array.ForEach(ava_content_team_0, x => x.rotateFromTeamIdx(TeamIdx.TEAM_IDX_FIRST));
		Array.ForEach(ava_content_team_1, x => x.rotateFromTeamIdx(TeamIdx.TEAM_IDX_SECOND));
	}

	protected override void onChangeLanguage() {
		// Sets the button labels and the two team names from the localized strings.
		btn_ok.setName(BaseS.TO_BATTLE);
		btn_cancel.setName(DialogsS.DLG_PREPARE_BATTLE_BTN_BRIGADE);
		txt_team_name_0.text = BaseS.YOURSQUAD;
		txt_team_name_1.text = BaseS.OPPONENT;
	}
    #endregion Other
}
