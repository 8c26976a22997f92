/*
 * Lets the viewer choose how many times to raid a mission with raid tickets, then launches the
 * raids. The count is stored through raidsCount, which forces it to 1 below the required VIP level
 * and updates its label. updateContent caps the count at maxRaidsCount and sets the interactivity
 * of every button from tickets, VIP level and count. The view refreshes on Start, on init, on
 * enable after Start, and on each tickets-info event while enabled. Launching subscribes to battle
 * results, and each result lowers the count; the result that arrives at count 1 unblocks the
 * client and opens the victory dialog.
 */
using UnityEngine;
using System;
using System.Linq;

public class DlgPrepareRaidBattle : DlgBase {
	/// <summary>
	/// Count set by the first quick button; the second quick button uses maxRaidsCount instead.
	/// </summary>
	const byte BTN_DO_RAIDS_1_CNT = 10;
	/// <summary>
	/// Upper limit on raids per launch, whatever the ticket count.
	/// </summary>
	const byte RAIDS_MAX_CNT = 20;
	/// <summary>
	/// VIP level needed for any count above 1 and for the count and quick buttons to be usable.
	/// </summary>
	const byte VIP_LEVEL_FOR_COUNT_CHANGE = 2;

	const string STRING_MAX = "MAX";

	int raids_count = 1;

	ButtonScript btn_add_raids_count;
	ButtonScript btn_minus_raids_count;
	ButtonScript btn_do_raids_1;
	ButtonScript btn_do_raids_2;
	tk2dTextMesh txt_raid_tickets_cnt_title;
	tk2dTextMesh txt_raids_cnt;
	tk2dTextMesh txt_raids_cnt_title;
	tk2dTextMesh txt_raid_description;

	MissionId mission_id;
	FightMissionDoneInfo m_state;

	TicketAvaCountUI ticket_ava_count_ui;
	/// <summary>
	/// Set in Start. The first OnEnable runs before Start, so OnEnable calls updateContent only
	/// after Start has done the first update.
	/// </summary>
	bool is_started = false;
    #region Init

    protected override void Awake() {
		
		Transform t_content = transform.Find( "ContentDlg" );
		btn_add_raids_count = t_content.Find("CountContent/CountSelector/BtnAddRaidsCount").GetComponent<ButtonScript>();
		btn_minus_raids_count = t_content.Find("CountContent/CountSelector/BtnMinusRaidsCount").GetComponent<ButtonScript>();
		btn_do_raids_1 = t_content.Find("CountContent/BtnDoRaids1").GetComponent<ButtonScript>();
		btn_do_raids_2 = t_content.Find("CountContent/BtnDoRaids2").GetComponent<ButtonScript>();
		txt_raid_tickets_cnt_title = t_content.Find("TextRaidTicketsCountTitile").GetComponent<tk2dTextMesh>();
		ticket_ava_count_ui = GetComponentInChildren<TicketAvaCountUI>();
		txt_raids_cnt = t_content.Find("CountContent/CountSelector/TextRaidsCount").GetComponent<tk2dTextMesh>();
		txt_raids_cnt_title = t_content.Find("CountContent/CountSelector/TextRaidsCountTitle").GetComponent<tk2dTextMesh>();
		txt_raid_description = t_content.Find("RaidDescriptionContent/DescriptionText").GetComponent<tk2dTextMesh>();

		btn_ok.action_click += onClickBtnBattle;
		btn_ok.onDownUIItem += onDownUIItemBtnOk;
		btn_add_raids_count.action_click += onClickBtnAddRaidsCount;
		btn_add_raids_count.onDownUIItem += onDownUIItemBtnRaidsCount;
		btn_minus_raids_count.action_click += onClickBtnMinusRaidsCount;
		btn_minus_raids_count.onDownUIItem += onDownUIItemBtnRaidsCount;
		btn_do_raids_1.action_click += () => setRaidCountTo(BTN_DO_RAIDS_1_CNT);
		btn_cancel.action_click += () => Managers.dlgManager().addDlgHelpItems(HelpChapterId.RESOURCES, HelpItemId.HELP_ITEM_4);
		btn_do_raids_1.onDownUIItem += onDownUIItemBtnDoRaids;
		btn_do_raids_2.action_click += () => setRaidCountTo(maxRaidsCount);
		btn_do_raids_2.onDownUIItem += onDownUIItemBtnDoRaids;
        sound_dlg_close = SoundUIId.NO_SOUND_ID;

		base.Awake();
	}

	public void initPrepareRaidBattle(FightMissionDoneInfo m_state) {
		this.m_state = m_state;

		mission_id = m_state.getMissionId();

		Dbg.logFormat("DlgPrepareRaidBattle.initPrepareRaidBattle( map_id {0}, mission_id {1} )"
						, mission_id.map_id, mission_id.mission_id
					);

		updateContent();
    }
    #endregion Init

    void Start()
    {
		is_started = true;
		updateContent();
	}

	void OnEnable(){
		// A count of 1 or less is reset to 1. For example, 0 is left behind after the last raid
		// result is handled.
		if(!canDecrementRaidsCount)
			raidsCount = 1;
		// Subscribed only while enabled; OnDisable removes it.
		ClientEventManagerMain.onPersonTicketsInfo += updateContent;
		if(is_started)
			updateContent();
	}
	
	void OnDisable() {
		ClientEventManagerMain.onPersonTicketsInfo -= updateContent;
		Managers.tipManager().closeStaticTip();
	}
	
	void updateContent(){
		// mission_id is null until initPrepareBattle-style init runs, and Start or OnEnable may
		// call this first.
		if(mission_id != null)
			setTitle(MissionNames.getMissionName(mission_id));
		// Caps the count after the tickets change, before the buttons are set from it. Example:
		// count 15 with 8 tickets becomes 8.
		raidsCount = Math.Min(raidsCount, maxRaidsCount);
		btn_ok.setInteractive(hasEnoughRaidTickets);
		btn_add_raids_count.setInteractive(hasVipForCountChange && canIncrementRaidsCount);
		btn_minus_raids_count.setInteractive(hasVipForCountChange && canDecrementRaidsCount);
		btn_do_raids_1.setInteractive(isBtnInteractive(BTN_DO_RAIDS_1_CNT));
		btn_do_raids_2.setInteractive(isBtnInteractive(maxRaidsCount));
		ticket_ava_count_ui.setRaidTickets();
	}

	int maxRaidsCount {
		// Tickets capped at 20, but never below 1. For example, 35 tickets give 20, 8 give 8, and
		// 0 give 1, so the count stays at least 1 even with no tickets.
		get { return Math.Max(1, Math.Min(currentRaidTickets, RAIDS_MAX_CNT)); }
	}

	bool hasVipForCountChange {
		get { return GlobalCache.p_viewer.vip_info.vip_level >= VIP_LEVEL_FOR_COUNT_CHANGE; }
	}

	bool canIncrementRaidsCount {
		// Both limits must hold. For example, with 12 tickets the count can rise to 12; with 40
		// tickets it can rise to 20.
		get { return (raidsCount < currentRaidTickets) && (raidsCount < RAIDS_MAX_CNT); }
	}

	bool canDecrementRaidsCount {
		get { return raidsCount > 1; }
	}

	int raidsCount {
		get { return raids_count; }
		// Without the VIP level any value written becomes 1. The label is zero-padded to two
		// digits, so 7 shows as "07".
		set {
			raids_count = value;
			if(!hasVipForCountChange)
				raids_count = 1;
			txt_raids_cnt.text = String.Format("{0:00}", raidsCount);
		}
	}

	int currentRaidTickets {
		get { return GlobalCache.p_viewer.person_tickets_info.raid_tickets; }
	}

	bool hasEnoughRaidTickets {
		// For example, a count of 1 with 0 tickets gives false, which disables OK in
		// updateContent.
		get { return raidsCount <= currentRaidTickets; }
	}

	void setRaidCountTo(int raids_count){
		// A count larger than the tickets is ignored, and the current count is kept.
		if (currentRaidTickets < raids_count)
			return;
		raidsCount = raids_count;
		updateContent();
	}

	/// <summary>
	/// Needs the VIP level, a positive count and enough tickets. For example, with 8 tickets the
	/// 10-raid button is off and the max button (8) is on.
	/// </summary>
	bool isBtnInteractive(int raids_count) {
		if(!hasVipForCountChange)
			return false;
		if (raids_count <= 0)
			return false;
		return (currentRaidTickets >= raids_count);
	}
    #region Handler
    /// <summary>
    /// Results arrive one per raid. While more than one remains, the count is only lowered. At 1,
    /// the client is unblocked, both handlers are removed and the victory dialog shows the last
    /// stored raid result. The decrement then leaves 0, which OnEnable later resets to 1.
    /// </summary>
    void onBattleMainResult(){
		if(raidsCount == 1){
			Managers.blockedGUI().unblockClient();
			desubscribe();
			Managers.dlgManager().addDlgVictoryRaid(CurState.last_raid_result, CurState.last_raid_awards);
		} 
		--raidsCount;
	}

	/// <summary>
	/// Also bound to breakConnection, so a lost connection removes both handlers.
	/// </summary>
	void desubscribe(){
		ClientEventManagerBattle.onBattleMainResult -= onBattleMainResult;
		ClientEventManagerConnect.breakConnection -= desubscribe;
	}
	
	void onClickBtnAddRaidsCount() {
		if (!canIncrementRaidsCount) return;
		++raidsCount;
		updateContent();
	}

	void onClickBtnBattle() {
		// Input is blocked, dialogs are closed and camera movement is locked. Both handlers are
		// subscribed before the request is sent, so no result arrives unhandled. The byte cast is
		// safe because the count stays between 1 and 20.
		Managers.blockedGUI().blockClient();
		Managers.dlgManager().CloseAllDlg();
		Managers.mainCameraManager().setBlockMove(true, false);
		ClientEventManagerBattle.onBattleMainResult += onBattleMainResult;
		ClientEventManagerConnect.breakConnection += desubscribe;
		MissionModel.raidMissionBattle(m_state.fightMission.mapId, m_state.fightMission.missionId, (byte)raidsCount);
    }

	void onClickBtnMinusRaidsCount() {
		if (!canDecrementRaidsCount) return;
		--raidsCount;
		updateContent();
	}

	/// <summary>
	/// Press handlers only give hints, either the need-VIP dialog or a missing-tickets tooltip; the
	/// count change happens in the click actions.
	/// </summary>
	void onDownUIItemBtnDoRaids(tk2dUIItem uiitem) {
		if(!hasVipForCountChange) {
			Managers.dlgManager().AddDlgNeedVip(VIP_LEVEL_FOR_COUNT_CHANGE, DialogsS.DLG_PREPARE_RAID_BATTLE_RAIDS_COUNT_MISSING_VIP, DlgNeedMoney.VipDlgId.DEFAULT);
			return;
		}
		// The pressed button is identified by its uiItem; any button that is not the first is
		// treated as the max button.
		int raids_count = uiitem == btn_do_raids_1.uiItem ? BTN_DO_RAIDS_1_CNT : maxRaidsCount;
		if (raids_count <= 0 || currentRaidTickets < raids_count) {
			Managers.tipManager().AddTooltipInfo(DialogsS.DLG_PREPARE_RAID_BATTLE_RAIDS_COUNT_MISSING_TICKETS, uiitem);
			return;
		}
	}

	void onDownUIItemBtnOk(tk2dUIItem uiitem) {
		if (!hasEnoughRaidTickets) {
			Managers.tipManager().AddTooltipInfo(DialogsS.DLG_PREPARE_RAID_BATTLE_RAIDS_COUNT_MISSING_TICKETS, uiitem);
			return;
		}
	}

	void onDownUIItemBtnRaidsCount(tk2dUIItem uiitem) {
		if(!hasVipForCountChange) {
			Managers.dlgManager().AddDlgNeedVip(VIP_LEVEL_FOR_COUNT_CHANGE, DialogsS.DLG_PREPARE_RAID_BATTLE_RAIDS_COUNT_MISSING_VIP, DlgNeedMoney.VipDlgId.DEFAULT);
			return;
		}
	}
	#endregion Handler
	public override void closeDlg() {
		base.closeDlg();
		// Also closes any static tip left open by the dialog.
		Managers.tipManager().closeStaticTip();
	}

	protected override void onChangeLanguage() {
		btn_ok.setName(BaseS.TO_BATTLE);
		setSubtitle(DialogsS.DLG_PREPARE_RAID_BATTLE_RAIDS_SUBTITLE);
		// The max button's label is a fixed string, not a localized one.
		btn_do_raids_2.setName( STRING_MAX );
		txt_raids_cnt_title.text = DialogsS.DLG_PREPARE_RAID_BATTLE_RAIDS_COUNT_TITLE;
		txt_raid_description.text = DialogsS.DLG_PREPARE_RAID_BATTLE_RAIDS_DESCRIPTION;
		txt_raid_tickets_cnt_title.text = DialogsS.DLG_PREPARE_RAID_BATTLE_RAID_TICKETS;
	}
}
