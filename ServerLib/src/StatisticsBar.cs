/*
 * Sizes a sliced sprite bar to a value's share of a maximum. setBar turns the value into a ratio
 * clamped to 0..1, and setBarWidth starts a tween of the sprite's width to match.
 */
using UnityEngine;

public class StatisticsBar : MonoBehaviour 
{
	tk2dSlicedSprite	spr_bar;
	
	const int	MAX_WIDTH = 100;
	const float MAX_TIME = 1.0f;
	const float DELAYED_START = 0.0f;

	const int MIN_WIDTH = 1;

	void Awake()
	{
		spr_bar = GetComponent<tk2dSlicedSprite>();
	}

	public float setBar(int val, int max_val = 1000, int max_width = MAX_WIDTH, float max_time = MAX_TIME, float min_width = MIN_WIDTH, float delayed_start = DELAYED_START)
	{
		if(max_val < 0)
			max_val = 0;
		
		if(val < 0)
			val = 0;
		
		float ratio = val / (float)max_val;

		// With val and max_val both 0 the division gives NaN, and this keeps the ratio at 0; a
		// positive val over a max_val of 0 gives infinity, which the clamp below turns into 1.
		if(val == 0)
			ratio = 0f;

		if(ratio > 1)
			ratio = 1f;

		setBarWidth(ratio, max_width, max_time, min_width, delayed_start);

		return ratio*max_width;
	}

	private void setBarWidth(float ratio, int max_width, float max_time, float min_width, float delayed_start)
	{

		float new_width = ratio * max_width;

		if(new_width < 1)
			new_width = 1;

		// The width is at least 1, and the tween lasts ratio*max_time. For example, 250 of 1000
		// with the defaults gives ratio 0.25, width 25 and a 0.25 s tween.
		StartCoroutine(TweenUI.tweenBar(spr_bar, min_width , new_width, ratio * max_time, delayed_start));
		
	}
}
