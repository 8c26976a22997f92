/*
 * Shows the prize dialog after boss wins and lets the player claim the crystal award.
 * initBossPrize must run before the dialog is shown: it stores the win count, fills the texts and
 * lays out the buttons. A claim subscribes to the bosses-info event, sends the request and plays a
 * crystal animation, and the reply closes the dialog shortly after. The pending-request flag is
 * shared by the claim and cancel handlers, and every closeDlg call reports the battle submission
 * as finished and drops the event subscription.
 */
using UnityEngine; 
using System;


public class DlgBossPrize : DlgBase {
	tk2dTextMesh txt_wins_count;
	tk2dTextMesh txt_get_prize_descr;
	GameObject crystal_sprite;
	byte bosses_won_count;
	/// <summary>
	/// Set when a claim request goes out, and cleared when the send fails or on the next
	/// initBossPrize; closing while it is set logs an error.
	/// </summary>
	bool test_click_on_get_boss_prize = false;
	
	override protected void Awake() {
		txt_wins_count = transform.Find("ContentDlg/ContentWinsCount/TextWinsCount").GetComponent<tk2dTextMesh>();
		txt_get_prize_descr = transform.Find("ContentDlg/ContentWinsCount/TextGetPrizeDescr").GetComponent<tk2dTextMesh>();
		crystal_sprite = transform.Find("ContentDlg/ButtonOk/CrystalSprite").gameObject;
		setClosePosition(Vector3.zero);
		btn_cancel.action_click += onClickCloseDlg;
		btn_ok.action_click += onClickGetPrize;
		base.Awake();
	}
	
	public void initBossPrize(byte bosses_won_count) {
		this.bosses_won_count = bosses_won_count;
		// Re-enabled here because a sent claim leaves the button disabled.
		btn_ok.setInteractive(true);
		txt_wins_count.text = String.Format(DialogsS.DLG_BOSS_PRIZE_YOU_HAVE_NUM_WINS, bosses_won_count,
		                                    BossCrusadeStrings.getAwardString(bosses_won_count));
	    txt_subtitle.text = BossDescrFactory.getPriceDescr();
		test_click_on_get_boss_prize = false;
        bool is_prize_boss = BossesModel.isPrizeBoss(bosses_won_count);
		bool is_prize_get_delay = GlobalCache.p_viewer.bosses.isPrizeGotDelay();
		if (!is_prize_boss) {
			txt_get_prize_descr.text = DialogsS.DLG_BOSS_PRIZE_TO_GET_PRIZE;
		} else if (is_prize_get_delay) {
            tk2dTextMeshExpands.textWith2Colors(txt_get_prize_descr, DialogsS.DLG_BOSS_PRIZE_YOU_HAVE_GOT_AWARD,
                                     TextGradient.RED, TimeStringFormatFactory.timeFromDeciseconds(36000));	
		} else {
            tk2dTextMeshExpands.textWith2Colors(txt_get_prize_descr, DialogsS.DLG_BOSS_PRIZE_COUNTER_WILL_BE_RESETED,
                                     TextGradient.RED, TimeStringFormatFactory.timeFromDeciseconds(36000));	
		}
		// A prize can be taken only from a prize boss with no delay running. OK then shows the
		// award; it is centred alone on the last mission and is otherwise paired with a decline
		// button. In every other case only the cancel button shows, centred.
		if (is_prize_boss && !is_prize_get_delay) {
			int award_value = BossesModel.getAwardValue(bosses_won_count);
			btn_ok.gameObject.SetActive(true);
			btn_ok.setName(String.Format(DialogsS.DLG_BOSS_PRIZE_GET_AWARD, award_value, 
			                             CommonUIFuncs.crystalsTxt(award_value)));
            if (BossesModel.isLastMission(bosses_won_count)) {
                btn_ok.moveInsideAnchorX(0);
                btn_cancel.gameObject.SetActive(false);
            } else {
                btn_ok.moveInsideAnchorX(-200);
                btn_cancel.gameObject.SetActive(true);
                btn_cancel.moveInsideAnchorX(200);
                btn_cancel.setName(DialogsS.DLG_BOSS_PRIZE_NO_FIGHT_WITH_BOSS_AGAIN);
            }
		} else {
			btn_ok.gameObject.SetActive(false);
			btn_cancel.gameObject.SetActive(true);
			btn_cancel.moveInsideAnchorX(0);
			btn_cancel.setName(DialogsS.DLG_BOSS_PRIZE_FIGHT_WITH_BOSS_AGAIN);
		}
	}

	void onClickGetPrize() {
		if (!BossesModel.canGetBossPrize()) {
	        Dbg.logErr("DlgBossPrize.onClickGetPrize()   You cannot get prize bosses_won_count {0}",
                        GlobalCache.p_viewer.bosses.bosses_won_count);
			closeDlg();
			return;
		}
        // Subscribed before the request is sent so that the reply can't arrive unheard; the
        // subscription is undone if the send fails.
        ClientEventManagerBosses.onBossesInfo += onBossesInfo;
		test_click_on_get_boss_prize = true;
		if (!BossesModel.bossesPrizeRequest()) {
			ClientEventManagerBosses.onBossesInfo -= onBossesInfo;
            test_click_on_get_boss_prize = false;
			return;
		}
		// Disabled so that a second click can't send another request while the first is pending.
		btn_ok.setInteractive(false);
		animateGetPrize();
		Dbg.log("DlgBossPrize.onClickGetPrize()", true);
	}

	/// <summary>
	/// Runs when bosses info arrives after a claim. On an inactive dialog it only logs, because
	/// Unity can't start a coroutine on an inactive object.
	/// </summary>
	void onBossesInfo() {
		if (!gameObject.activeInHierarchy) {
			Dbg.logErr("DlgBossPrize.onBossesInfo()   call in disable dlg!");
			return;
		}
		Dbg.logFormat("DlgBossPrize.onBossesInfo()   onBossesInfo()  MyTime{0}", MyTime.curTime);
		StartCoroutine(TweenUI.waitAndDo(0.2f, closeDlg));
	}

    void animateGetPrize() {
        TweenUIResources tween_resources = TweenUIResourcesManagerUI.getFreeTweenResources();
        tween_resources.setSetting(crystal_sprite, 0.5f, 0.1f, 0.3f, -2, 0.5f, 1.1f);
        tween_resources.tweenCrystal(BossesModel.getAwardValue(bosses_won_count), Managers.upPanel().getCrystalPos(),
                        Managers.upPanel().tuneCrystal);
    }

	void onClickCloseDlg() {
		if (test_click_on_get_boss_prize) {
			Dbg.logErr("DlgBossPrize.onClickCloseDlg()  test_click_on_get_boss_prize is true, there is closeDlg problem!  {0}",
	                    MyTime.curTime);
		}
		closeDlg();
	}

	public override void closeDlg() {
		Managers.battleController().onSubmitBattleFinished();
        // Unsubscribing here covers every way out, including a close that comes before the reply.
        ClientEventManagerBosses.onBossesInfo -= onBossesInfo;
		base.closeDlg();
	}

	protected override void onChangeLanguage() {
		setTitle(DialogsS.DLG_BOSS_PRIZE_TITLE);
	}
}
