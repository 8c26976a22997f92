/*
 * Lists the results of a raid, with one awards block per battle numbered from 1. The blocks are
 * spawned into a pooled grid. Closing despawns the grid items and the items inside each block.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgVictoryRaidMission : DlgBase {
    GridLayout gl_results;
    tk2dUIScrollableArea scroll;
	List<RaidBattleAwardsBlockUI> entry_list = new List<RaidBattleAwardsBlockUI>();

    override protected void Awake() {
        scroll = transform.Find("ContentDlg/ContentResult/ScrollRect").GetComponent<tk2dUIScrollableArea>();
		gl_results = scroll.contentContainer.GetComponent<GridLayout>();
        base.Awake();
    }

    public void setBattleResults(List<BattleResult> battle_results, List<List<TaskAwardBase>> raid_awards) {
		RaidBattleAwardsBlockUI entry;
		entry_list.Clear();
        // Stops at the shorter of the two lists: 3 results and 2 award lists give 2 blocks.
        for(int i = 0; i < battle_results.Count && i < raid_awards.Count; ++i) {
            entry = spawnItem(ItemsUIIds.RAID_BATTLE_AWARDS, gl_results.transform).GetComponent<RaidBattleAwardsBlockUI>();
            entry.setBattleResult(i + 1, battle_results[i], raid_awards[i]);
			entry_list.Add(entry);
        }
        gl_results.updatePosAndContentLength(scroll, true);
    }

	/// <summary>
	/// entry_list keeps the blocks so that their inner items can be despawned as well.
	/// </summary>
	public override void closeDlg() {
		despawnItems(gl_results);
		for (int i = 0; i < entry_list.Count; ++i) {
			entry_list[i].despawnItems();
		}
		base.closeDlg();
	}

    protected override void onChangeLanguage() {
        setTitle(DialogsS.DLG_VICTORY_RAID_TITLE);
        btn_close.setName(BaseS.CLOSE);
    }
}
