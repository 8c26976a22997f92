/*
 * Shows a task mission that needs a given number of one rune, together with the viewer's count of
 * that rune and the awards, and takes the task from accepting to collecting prizes. init fills the
 * view and calls setTaskState, which shows one of three buttons based on the mission model and
 * opens the task at once if the requirements are already met. Opening the task and claiming the
 * awards both go through MissionModel and finish in one-shot event handlers that unsubscribe
 * themselves. When the awards include a shop item, the award dialog waits for the new-item event
 * so that the receiving unit's barrack item id is first stored on each shop-item award.
 */
using System;
using UnityEngine;

public class DlgTaskMission : DlgBase {

	public ButtonScript bs_get_prises;
	RuneItemUI need_rune_item;
	tk2dTextMesh tm_need_rune_name;
	tk2dTextMesh tm_need_rune_rank;
	tk2dTextMesh tm_need_title;
	tk2dTextMesh tm_has_title;
	tk2dTextMesh tm_need_count;
	tk2dTextMesh tm_has_count;
	tk2dTextMesh tm_award_title;
	tk2dTextMesh tm_state_task;

	tk2dUIScrollableArea scroll;
	GridLayout gl_award;

	MissionId mission_id;
	TaskMissionDoneInfo m_state;

	protected override void Awake() {
		Transform t_content = transform.Find("ContentDlg");
		need_rune_item = t_content.Find("ContentDesc/ContentNeededRune").GetComponentInChildren<RuneItemUI>();
		tm_need_rune_name = t_content.Find("ContentDesc/ContentNeededRune/NeedRuneName").GetComponent<tk2dTextMesh>();
		tm_need_rune_rank = t_content.Find("ContentDesc/ContentNeededRune/NeedRuneRank").GetComponent<tk2dTextMesh>();
		tm_need_title = t_content.Find("ContentDesc/ContentFoundRune/NeedRuneTitle").GetComponent<tk2dTextMesh>();
		tm_has_title = t_content.Find("ContentDesc/ContentFoundRune/HasRuneTitle").GetComponent<tk2dTextMesh>();
		tm_need_count = t_content.Find("ContentDesc/ContentFoundRune/NeedRuneCount").GetComponent<tk2dTextMesh>();
		tm_has_count = t_content.Find("ContentDesc/ContentFoundRune/HasRuneCount").GetComponent<tk2dTextMesh>();
		tm_award_title = t_content.Find("ContentAward/TextTitleAward").GetComponent<tk2dTextMesh>();
		tm_state_task = t_content.Find("StateTaskTM").GetComponent<tk2dTextMesh>();
		scroll = t_content.Find("ContentAward/ScrollRect").GetComponent<tk2dUIScrollableArea>();
		// The grid lives in the scroll's content container; drawAwards lays out the award items in
		// it.
		gl_award = scroll.contentContainer.GetComponent<GridLayout>();
	
		btn_ok.action_click += onClickGetTask;
		btn_cancel.action_click += closeDlg;
		base.Awake();	
	}

	public void init(TaskMissionDoneInfo m_state){
		this.m_state = m_state;

		mission_id = m_state.getMissionId();

		Dbg.logFormat("DlgTaskMission.init( map_id {0}, mission_id {1} )", 
				mission_id.map_id, mission_id.mission_id);

		setTitle(MissionNames.getMissionName(mission_id));
		setSubtitle(MissionNames.getMissionDescr(mission_id));

		RuneItem rune_item = GlobalCache.getRuneItem(m_state.neededRuneItemId);
		int needed_count = m_state.neededCount;
		int has_runes_cnt = GlobalCache.p_viewer.getRunesCnt(rune_item.rune_item_id);

		need_rune_item.initRuneItem(rune_item);
		
		RuneInfoStrings rune_info = ShopRuneInfoStrings.getRuneItemInfo(rune_item.rune_item_id);
		tk2dTextMeshExpands.scaledOneLineText(tm_need_rune_name, rune_info.name);
		tm_need_rune_rank.text = rune_info.rank;
		// The owned count uses the same markup as the needed count when the viewer has enough, and
		// different markup otherwise. For example, need 5 and have 3 gives "^7x3^0".
		tm_need_count.text = String.Format( "^1{0}^0", String.Format("x{0}", needed_count) );
		tm_has_count.text = String.Format(
			(has_runes_cnt >= needed_count) ? "^1{0}^0" : "^7{0}^0", 
			String.Format("x{0}", has_runes_cnt)
		);

		drawAwards();
		setTaskState();
		// The handler is added on each init and removed in OnDisable and after a successful claim.
		bs_get_prises.action_click += onClickGetPrizes;
	}

	void OnDisable() {
		bs_get_prises.action_click -= onClickGetPrizes;
	}

	void drawAwards() {
		foreach (TaskAwardBase award in m_state.taskAwards) {
			// One award item is spawned into the grid per award; closeDlg despawns them. The grid
			// then recomputes item positions and the scroll length.
			Transform item_tr = spawnItem(ItemsUIIds.AWARD_BASE_ITEM, gl_award.transform).transform;

			AwardBaseUI award_ui = item_tr.GetComponent<AwardBaseUI>();
			award_ui.initAward(award);
		}
		gl_award.updatePosAndContentLength(scroll);
	}

	void setTaskState() {
		// All three buttons are hidden first, so each state shows only the one it enables.
		btn_ok.gameObject.SetActive(false);
		btn_cancel.gameObject.SetActive(false);
		bs_get_prises.gameObject.SetActive(false);
		if (MissionModel.canOpenTaskMission(mission_id.map_id, mission_id.mission_id)) {
			btn_ok.gameObject.SetActive(true);
			tm_state_task.text = DialogsS.DLG_TASK_MISSION_TM_STATE_GET_THE_TASK;
			// If the requirements are already met, the task is requested at once.
			// onTaskMissionOpened then calls setTaskState again, which takes whichever branch the
			// updated model state selects.
			if (MissionModel.hasViewerTaskRequirements(mission_id.map_id, mission_id.mission_id)) {
				onClickGetTask();
			}
		} else {
			if (MissionModel.canGetTaskMissionAward(mission_id.map_id, mission_id.mission_id)) {
				bs_get_prises.gameObject.SetActive(true);
				tm_state_task.text = DialogsS.DLG_TASK_MISSION_TM_STATE_MISSION_DONE;
			} else {
				btn_cancel.gameObject.SetActive(true);
				tm_state_task.text = DialogsS.DLG_TASK_MISSION_TM_MAKING_TASK;
			}
		}
	}

	void onClickGetTask() {
		// Subscribes before sending the request; the handler removes itself on the first event.
		ClientEventManagerMissions.onTaskMissionOpened += onTaskMissionOpened;
		MissionModel.openTaskMission(mission_id);
	}

	void onTaskMissionOpened(MissionId mission_id) {
		ClientEventManagerMissions.onTaskMissionOpened -= onTaskMissionOpened;
		setTaskState();
	}
	
	void onClickGetPrizes() {
		// Subscribes only when the award request returns true. Removing the click handler stops a
		// second claim from the same dialog.
		if (MissionModel.getTaskMissionAward(mission_id)) {
			ClientEventManagerMissions.onTaskMissionAwardGot += onTaskMissionAwardGot;
			if (m_state.hasShopItemAward)
				ClientEventManagerInventory.onNewUserItem += onNewUserItemOnUnit;
			bs_get_prises.action_click -= onClickGetPrizes;
		}
	}

	void onTaskMissionAwardGot(MissionId mission_id) {
		ClientEventManagerMissions.onTaskMissionAwardGot -= onTaskMissionAwardGot;
		// With a shop-item award, closing the dialog is left to onNewUserItemOnUnit.
		if (m_state.hasShopItemAward) {
			return;
		}
		closeDlg();
		Managers.dlgManager().addDlgAwardTaskMission(m_state);
	}

	void onNewUserItemOnUnit(UserItem user_item, UnitHero unit_hero) {
		// Both award handlers are removed, so this path runs once.
		ClientEventManagerMissions.onTaskMissionAwardGot -= onTaskMissionAwardGot;
		ClientEventManagerInventory.onNewUserItem -= onNewUserItemOnUnit;

		foreach (TaskAwardBase award in m_state.taskAwards) {
			// Each shop-item award gets the barrack item id of the unit that received the new
			// item.
			if (award.task_award_type == TaskAwardType.TAT_SHOPITEM) {
				(award as TaskAwardShopItem).goal_barrack_item_id = unit_hero.barrackItemId;
			}
		}

		closeDlg();
		Managers.dlgManager().addDlgAwardTaskMission(m_state);
	}

	public override void closeDlg() {
		// Award items are despawned from the grid before the base close.
		despawnItems(gl_award);
		base.closeDlg();
	}

	protected override void onChangeLanguage() {
		tm_need_title.text = DialogsS.DLG_TASK_MISSION_NEED_RUNE;
		tm_has_title.text = DialogsS.DLG_TASK_MISSION_HAS_RUNE;
		tm_award_title.text = DialogsS.DLG_TASK_MISSION_AWARDS;
		btn_ok.setName(BaseS.OK);
		btn_cancel.setName(DialogsS.DLG_TASK_MISSION_BTN_CLOSE);
		bs_get_prises.setName(BaseS.TAKE);
	}
}
