/*
 * Shows a raid battle's result: gold and experience from the first person result, one spawned
 * award item per raid award in a grid, and a raid-number title. The raid number is kept in a field
 * so a language change can rebuild the localized title. The no-prize text appears only when the
 * grid has no children.
 */
using UnityEngine;
using System.Collections.Generic;

public class RaidBattleAwardsBlockUI : MonoBehaviour {
    #region gui
    tk2dTextMesh tm_prizes_title;
    tk2dTextMesh tm_no_prize;
    tk2dTextMesh tm_exp_value;
    tk2dTextMesh tm_money_value;
    GridLayout gl_award;
    #endregion gui

    #region unity mono methods
    void Awake() {
        tm_prizes_title = transform.Find("ContentPrize/TextTitlePrize").GetComponent<tk2dTextMesh>();
        tm_no_prize = transform.Find("ContentPrize/TextPrizeAdvices").GetComponent<tk2dTextMesh>();
        tm_exp_value = transform.Find("ContentExp/TextValue").GetComponent<tk2dTextMesh>();
        tm_money_value = transform.Find("ContentMoney/TextValue").GetComponent<tk2dTextMesh>();
        gl_award = transform.Find("ContentPrize/AwardsContaiener").GetComponent<GridLayout>();

        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        onChangeLanguage();
    }

    void OnDestroy() {
        SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
    }
    #endregion unity mono methods

    int raid_num;
    public void setBattleResult(int raid_num, BattleResult b_result, IEnumerable<TaskAwardBase> raid_awards) {
        // Only persons[0] is read, so b_result needs at least one person result.
        showGoldExp(b_result.persons[0]);
        showPrizes(raid_awards);
        setRaidNum(raid_num);
    }

    void onChangeLanguage() {
        tm_prizes_title.text = DialogsS.DLG_VICTORY_AWARDS; tm_no_prize.text = DialogsS.DLG_VICTORY_AWARDS_NONE;
        // This replaces the plain awards title set just above with the raid-number format, using
        // the stored number, which is 0 before any result.
        setRaidNum(raid_num);
    }

    void setRaidNum(int raid_num) {
        this.raid_num = raid_num;
        tm_prizes_title.text = string.Format(DialogsS.DLG_VICTORY_RAID_NUM, raid_num);
    }
    
    void showGoldExp(PersonResult person_result) {
        tm_money_value.text = person_result.received_gold.ToString();
        tm_exp_value.text = person_result.received_exp.ToString();
    }

    void showPrizes(IEnumerable<TaskAwardBase> battle_awards) {
        // Items from earlier calls are not removed here, so they stay in the grid and count in
        // childCount.
        foreach (var award in battle_awards) {
            var new_item = this.mySpawnItem(ItemsUIIds.AWARD_BASE_ITEM, gl_award.transform, tm_prizes_title.SortingLayer);
            var prize_gui = new_item.GetComponent<AwardBaseUI>();
            prize_gui.initAward(award);
        }
        gl_award.findChild();
        gl_award.updatePos(gl_award.childCount);

        var has_prizes = gl_award.childCount > 0;
        tm_no_prize.gameObject.SetActive(!has_prizes);
    }

    public void despawnItems() { this.myDespawnItems(gl_award); }
} // end of RaidBattleAwardsBlockUI
