/*
 * Shows up to three rewards for one task award level and claims them on OK. Init fills three fixed
 * slots, hides the empty ones and lays out the visible ones. A click disables the button,
 * subscribes to the got-event and requests the award, with a ten-second fallback close. When the
 * event arrives, each visible slot animates its resources and the dialog closes after the longest
 * animation. closeDlg unsubscribes and hides the avatar, and disabling resets the avatar's scale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DlgTaskAwards : DlgBase {
    Transform go_award_0;
    Transform go_award_1;
    Transform go_award_2;

    AwardItemUI award_item_0;
    AwardItemUI award_item_1;
    AwardItemUI award_item_2;

    AwardId award_id;
    AvaContentBase ava_content;

    const int TWEEN_AVA_IDX = 0;
    const float WAIT_BEFORE_CLOSE = 0.5f;
    float wait_time = 0f;

    /// <summary>
    /// Slot layouts: one reward sits at the base spot; two sit side by side on the slot 1 and slot
    /// 2 "up" offsets; three form a triangle, with slot 0 above and slots 1 and 2 below.
    /// </summary>
    Vector3 pos_award_0_up = new Vector3(0f, 65f, -1f);
    Vector3 pos_award_0_base = new Vector3(0f, 0f, -1f);
    Vector3 pos_award_1_down = new Vector3(-160f, -45f, 0f);
    Vector3 pos_award_2_down = new Vector3(160f, -45f, 0f);

    Vector3 pos_award_1_up = new Vector3(-120f, 5f, 0f);
    Vector3 pos_award_2_up = new Vector3(120f, 5f, 0f);

    IEnumerator ava_tune_corutine = null;

    bool show_award_0 = true;
    bool show_award_1 = true;
    bool show_award_2 = true;

    /// <summary>
    /// Stays byte.MaxValue until initTaskAwards sets the level to claim.
    /// </summary>
    byte award_level = byte.MaxValue;

    const float AVA_SCALE_NORMAL = 0.5f;
    const float AVA_SCALE_BIG = 0.65f;
    const float AVA_TIME_TO_NEW = 0.08f;
    const float AVA_TIME_TO_BACK = 0.025f;

    protected override void Awake() {
        txt_title.textureGradient = GlobTextureGradient.row;

        ava_content = transform.Find("ContentDlg/AvaContentBase").gameObject.GetComponent<AvaContentBase>();
        ava_content.init(true, true);
        go_award_0 = transform.Find("ContentDlg/PosAward0");
        go_award_1 = transform.Find("ContentDlg/PosAward1");
        go_award_2 = transform.Find("ContentDlg/PosAward2");

        award_item_0 = go_award_0.GetComponentInChildren<AwardItemUI>();
        award_item_1 = go_award_1.GetComponentInChildren<AwardItemUI>();
        award_item_2 = go_award_2.GetComponentInChildren<AwardItemUI>();

        setClosePosition(Vector3.zero);

        btn_ok.action_click += onClick;

        base.Awake();
    }

    public void initTaskAwards(AwardId award_id, byte award_level, AwardStaticInfo asi) {
        this.award_id = award_id;
        this.award_level = award_level;

        show_award_0 = setAward(award_item_0, go_award_0.gameObject, asi.getTaskAward(0));
        show_award_1 = setAward(award_item_1, go_award_1.gameObject, asi.getTaskAward(1));
        show_award_2 = setAward(award_item_2, go_award_2.gameObject, asi.getTaskAward(2));

        resetAwardsPositions();

        ava_content.gameObject.SetActive(false);
        btn_ok.setInteractive(true);
    }



    /// <summary>
    /// Returns whether the slot is shown, and a null reward hides it; the result is kept in the
    /// show flags that layout and animation read.
    /// </summary>
    bool setAward(AwardItemUI award_item, GameObject go_award, TaskAwardBase task_award_base) {
        if (task_award_base == null) {
            go_award.SetActive(false);
            return false;
        }

        go_award.SetActive(true);
        award_item.initAwardItem(task_award_base);
        return true;
    }

    /// <summary>
    /// A hidden slot 1 is treated as a single reward, and slot 2 is not checked. A hidden slot 2
    /// puts slots 0 and 1 side by side.
    /// </summary>
    void resetAwardsPositions() {
        if (!show_award_1) {
            go_award_0.localPosition = pos_award_0_base;
            return;
        }

        if (!show_award_2) {
            go_award_0.localPosition = pos_award_1_up;
            go_award_1.localPosition = pos_award_2_up;
            return;
        }

        go_award_0.localPosition = pos_award_0_up;
        go_award_1.localPosition = pos_award_1_down;
        go_award_2.localPosition = pos_award_2_down;
    }

    void onClick() {
        btn_ok.setInteractive(false);
        // The handler is attached per click and removed by onAwardsGot or closeDlg, so it runs for
        // at most one got-event per click.
        ClientEventManagerAwards.onAwardsGot += onAwardsGot;
        AwardsModel.getAward(award_id, award_level);
        // Fallback close that runs if no got-event arrives within ten seconds.
        StartCoroutine(TweenUI.waitAndDo(10f, closeDlg));
    }

    /// <summary>
    /// Handles the first got-event after the click, whatever its award id and level.
    /// </summary>
    void onAwardsGot(AwardId award_id, byte award_level, int unit_user_id) {
        ClientEventManagerAwards.onAwardsGot -= onAwardsGot;

        // wait_time is reset here, then raised to the longest duration returned by the visible
        // slots. For example, durations 0.8 and 1.2 close the dialog after 1.2 seconds, and all
        // durations below 0.5 give 0.5.
        wait_time = 0f;
        tweenResources(show_award_0, award_item_0, unit_user_id);
        tweenResources(show_award_1, award_item_1, unit_user_id);
        tweenResources(show_award_2, award_item_2, unit_user_id);

        // The dialog closes once the longest reward animation has ended, and not before
        // WAIT_BEFORE_CLOSE.
        StartCoroutine(TweenUI.waitAndDo(Mathf.Max(WAIT_BEFORE_CLOSE, wait_time), closeDlg));
    }

    void tweenResources(bool show_award, AwardItemUI award_item, int unit_user_id) {
        if (show_award) {
            float time = award_item.tweenResources(unit_user_id, WAIT_BEFORE_CLOSE);
            if (time > wait_time) {
                wait_time = time;
            }
        }
    }

    public override void closeDlg() {
        ClientEventManagerAwards.onAwardsGot -= onAwardsGot;
        ava_content.gameObject.SetActive(false);
        base.closeDlg();
    }

    protected override void onChangeLanguage() {
        setTitle(BaseS.CONGRATULATION);
        btn_ok.setName(BaseS.OK);
    }

    void OnDisable() {
        avaToNoramlSize();
    }

    /// <summary>
    /// Ignores calls while a pulse is running. The pulse is given the normal scale 0.5, the big
    /// scale 0.65 and timings of 0.08 and 0.025 seconds, and avaToNoramlSize runs as its finish
    /// callback.
    /// </summary>
    public void tuneAva() {
        if (ava_tune_corutine != null) {
            return;
        }

        ava_tune_corutine = TweenUI.scaleOriginalToNewAndBack(ava_content.gameObject, AVA_SCALE_NORMAL, 
            AVA_SCALE_BIG, AVA_TIME_TO_NEW, AVA_TIME_TO_BACK, 0f, 0f, avaToNoramlSize);
        StartCoroutine(ava_tune_corutine);
    }

    /// <summary>
    /// Forces scale 0.5 and clears the handle so tuneAva can start again. When called on disable,
    /// it also stops an unfinished pulse.
    /// </summary>
    void avaToNoramlSize() {
        ava_content.transform.localScale = new Vector3(AVA_SCALE_NORMAL, AVA_SCALE_NORMAL, AVA_SCALE_NORMAL);
        if (ava_tune_corutine != null) {
            StopCoroutine(ava_tune_corutine);
            ava_tune_corutine = null;
        }
    }
}
