/*
 * Shows end-of-battle damage figures: showStats reveals the damage text meshes and bars, counts
 * each number up from zero and fills each bar against its maximum, while setNotActive hides them
 * again.
 */
using UnityEngine;

public class BattleStatsUI : MonoBehaviour {
    private const float MAX_TIME = 1f;
    private const float DELAYED_START = 0.2f;
    private const int START_VAL = 0;

	public tk2dTextMesh tm_damage_made;
	public tk2dTextMesh tm_mana_spent;
	public tk2dTextMesh tm_damage_received;

	public StatisticsBar damage_made_bar;
	public StatisticsBar mana_spent_bar;
	public StatisticsBar damage_received_bar;

	/// <summary>
	/// Each count-up starts after DELAYED_START and lasts in proportion to its value's share of its
	/// maximum.
	/// </summary>
	public void showStats(int damage_made, int damage_received, int max_damage, int max_damage_received) {
		setActive();
		float time_made = calcTime(damage_made, max_damage);
		float time_received = calcTime(damage_received, max_damage_received);
		StartCoroutine(TweenUI.tweenNumber(tm_damage_made, START_VAL, damage_made, time_made, DELAYED_START));
		StartCoroutine(TweenUI.tweenNumber(tm_damage_received, START_VAL, damage_received, time_received, DELAYED_START));
		
		damage_made_bar.setBar(damage_made, max_damage, 100, 1f, 1f, 0f);
		damage_received_bar.setBar(damage_received, max_damage_received, 100, 1f, 1f, 0f);
	}

	/// <summary>
	/// Scales MAX_TIME by val over max_val, e.g. 50 of 200 gives 0.25 seconds; a zero max becomes 1
	/// so the division stays defined.
	/// </summary>
	private float calcTime(int val, int max_val) {
		if(max_val == 0) {
			max_val = 1;
		}
		return MAX_TIME * ((float)val / max_val);
	}

	public void setActive() {
		setActiveForStats(true);
	}
	public void setNotActive() {
		setActiveForStats(false);
	}
	private void setActiveForStats(bool val) {
		tm_damage_made.gameObject.SetActive(val);
		tm_damage_received.gameObject.SetActive(val);
		
		damage_made_bar.gameObject.SetActive(val);
		damage_received_bar.gameObject.SetActive(val);
	}
}
