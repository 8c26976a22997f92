/*
 * Builds the boss prize rules text. Each of the first six entries of the fight-count, crystal and
 * gold tables becomes one line; the first line uses its own format. The lines are joined under a
 * header with commas and end with "!".
 */
using UnityEngine;
using System;

public static class BossDescrFactory {
	public static string getPriceDescr() {
        string[] descrs = new string[6];
        for (byte i = 0; i < 6; ++i) {
			descrs[i] = String.Format(i == 0 ? DialogsS.DLG_BOSS_PRIZE_DESCR1: DialogsS.DLG_BOSS_PRIZE_DESCR2, 
			                          Bosses.BOSSES_FIGHTS_COUNTS[i],
			                          Bosses.BOSSES_CRYSTAL_PRIZES[i],
			                          Bosses.BOSSES_GOLD_PRIZES[i]);
        }
		return String.Format("{0}\n{1},\n{2},\n{3},\n{4},\n{5},\n{6}!", 
                                           DialogsS.DLG_BOSS_PRIZE_DESCR,
		        	                   descrs[0], descrs[1], descrs[2], descrs[3], descrs[4], descrs[5]);
	}
}
