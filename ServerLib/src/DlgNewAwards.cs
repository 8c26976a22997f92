/*
 * Lists newly earned awards as task items spawned into a grid and lets the player claim them all
 * at once. Both OK and cancel claim. The dialog closes one second after a successful claim, or
 * once every listed award has been reported as got, and it despawns its items on close.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgNewAwards : DlgBase {
    List<AwardIdAndLevel> new_awards;

    GridLayout gl_award;

    protected override void Awake() {
        btn_ok.action_click += onGetAllAwards;
        btn_cancel.action_click += onGetAllAwards;

        gl_award = GetComponentInChildren<GridLayout>();

        base.Awake();
    }

    public void init(List<AwardIdAndLevel> new_awards) {
        Dbg.logFormat("DlgNewAwards.init()   new_awards.Length {0}", new_awards.Count);

        this.new_awards = new_awards;

        TaskItemUI task_item;
        for (int i = 0; i < new_awards.Count; ++i) {
            task_item = spawnItem(ItemsUIIds.TASK_ITEM, gl_award.transform).GetComponent<TaskItemUI>();
            task_item.init(new_awards[i].award_id, new_awards[i].level);
        }

        gl_award.updatePos();
    }

    void onGetAllAwards() {
        // Drops awards that cannot be claimed now, so both the request and the later got-event
        // matching work only on claimable entries.
        new_awards = AwardsModel.filterAwardsByCanGet(new_awards);

        if (AwardsModel.getAwards(new_awards.ToArray())) {
            Managers.audioManager().playUI(SoundUIId.CLICK_02);
            new_awards.Clear();
        }

        StartCoroutine(TweenUI.waitAndDo(1f, closeDlg));
    }

    void onAwardsGot(AwardId award_id, byte award_level, int unit_user_id) {
        // Removes the entry matching both id and level; when none are left, a close is scheduled
        // one second later.
        new_awards.Remove(new_awards.Find((award) => (award.award_id == award_id) && (award.level == award_level)));
        if (new_awards.Count <= 0) {
            StartCoroutine(TweenUI.waitAndDo(1f, closeDlg));
        }
    }

    void OnEnable() {
        // The handler is attached only while the dialog is enabled, so got-events that arrive
        // while it is hidden are ignored.
        ClientEventManagerAwards.onAwardsGot += onAwardsGot;
    }

    void OnDisable() {
        ClientEventManagerAwards.onAwardsGot -= onAwardsGot;
    }

    protected override void onChangeLanguage() {
        setTitle(DialogsS.DLG_NEW_AWARDS_TITLE);
        btn_ok.setName(DialogsS.DLG_NEW_AWARDS_BTN_OK);
    }

    public override void closeDlg() {
        // Items are despawned from the grid before closing, so the next init starts from an empty
        // grid instead of adding to the old items.
        MonoBehaviourExpands.myDespawnItems(this, gl_award);
        base.closeDlg();
    }
}
