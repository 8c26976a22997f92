/*
 * Switches skill info objects between an image layout (start positions, scale 1) and a skill-up
 * layout (finish positions, scale 0.9). refresh snaps the objects to the layout and TweenUI
 * coroutines animate between the two. Awake is guarded so it can run early through startAwake and
 * again from refresh. It records start positions from the objects' current local positions,
 * collects child SkillItemInfoUI items with their tween items, wires the revert button and
 * rewrites the finish x. The is_active_skill_up flag is set by animateActiveSkillsUp and cleared
 * by the revert click, while OnEnable and refresh rebuild the layout from it.
 * animateActiveSkillsUp and animateActiveSkillsImg each report their change through
 * UIEventManager.heroInfoShowSkills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkillsAnimatorUI : MonoBehaviour {
	public List<GameObject> skill_info_gos = new List<GameObject>();
	public GameObject skills_up_cont;
	public GameObject skills_img_cont;
	
	/// <summary>
	/// Both lists are indexed by the same i as skill_info_gos, so finish_pos must hold at least
	/// skill_infos_count entries.
	/// </summary>
	public List<Vector3> start_pos = new List<Vector3>();
	public List<Vector3> finish_pos = new List<Vector3>();

    private List <SkillItemInfoUI> skill_uis      = new List <SkillItemInfoUI>();
    private List<tk2dUITweenItem>  skill_tweens   = new List<tk2dUITweenItem>();
	/// <summary>
	/// Awake fills these from the scalar fields below; they stay zero until Awake has run.
	/// </summary>
	private Vector3 default_scale = 		Vector3.zero;
	private Vector3 animate_scale =			Vector3.zero;
	private	float 	default_scale_x =		1f;
	private float 	animate_scale_x =		0.9f;

	private int 	skill_infos_count;
	private bool 	is_active_skill_up;
	/// <summary>
	/// Without this guard, the repeated Awake calls from startAwake and refresh would append start
	/// positions again and add a second click handler.
	/// </summary>
	private bool 	has_awaked;

	public bool is_can_use_button_revert_to_skills_img;
	
	private void Awake()
	{
		if (has_awaked)
			return; 
		
		default_scale =  	new Vector3(default_scale_x, 	default_scale_x, 	default_scale_x);
		animate_scale =  	new Vector3(animate_scale_x, 	animate_scale_x, 	animate_scale_x);

        GetComponentsInChildren(skill_uis);
        skill_uis.ForEach(x => {
            skill_tweens.Add(x.GetComponent<tk2dUITweenItem>());
        });

		skill_infos_count = skill_info_gos.Count;
		foreach (GameObject go in skill_info_gos)
		{
			start_pos.Add(go.transform.localPosition);
		}
		
		transform.Find("SkillUP/ButtonRevert").GetComponent<tk2dUIItem>().OnClick += onClickExitFromSkillUps;


		setSkillsImgFinishPosX();
		has_awaked = true;
	}
	
	private void setSkillsImgFinishPosX()
	{
        // The finish x follows the screen width: for a 2D width of 800 the margin is (960-800)/2 =
        // 80, so every finish x becomes -230+80 = -150. Only x is changed; y and z keep their set
        // values.
        int half_design_width = -230;
        int panel_margin = Mathf.RoundToInt((960f  - CommonFuncsView.size_2d.width) / 2f);
        int posX = half_design_width + panel_margin;
		for (int i = 0; i < finish_pos.Count; i++)
		{
			Vector3 pos = finish_pos[i];
			pos.x = posX;
			finish_pos[i] = pos;
		}
	}

	private void OnEnable()
    {
		// Re-enabling snaps to the current mode with no animation, and the info backgrounds show
		// only in image mode.
		refresh();
        skill_uis.ForEach(x => {
            x.activateFon(!is_active_skill_up);
        });
	}
	
	public void startAwake()
	{
		Awake();
	}
	
	public void refresh()
	{
		Awake();
		is_can_use_button_revert_to_skills_img = true;
		// Image mode re-enables the tween items that animateActiveSkillsImg turns off and hides
		// the skill-up container.
		if (is_active_skill_up == false)
		{
            skill_tweens.ForEach(x =>
            {
                x.enabled = true;
            });
			for (int i = 0; i < skill_infos_count; i++)
			{
				skill_info_gos[i].transform.localPosition = 	start_pos[i];
				skill_info_gos[i].transform.localScale = 		default_scale;
			}
			skills_up_cont.SetActive(false);
			setActiveSkills(true);
		}
		else
		{
			// Skill-up mode places each object at its finish position and scale, shows the
			// skill-up container and hides the image container.
			for (int i = 0; i < skill_infos_count; i++)
			{
				skill_info_gos[i].transform.localPosition = finish_pos[i];
				skill_info_gos[i].transform.localScale = animate_scale;
			}
			skills_up_cont.SetActive(true);
			setActiveSkills(false);
		}
	}
	
	public void animateActiveSkillsUp()
	{
		float time = CharEditAnimateConst.instance.animate_time_active_skills_up;
		for (int i = 0; i < skill_infos_count; i++)
		{
			StartCoroutine(TweenUI.tweenGameObjInLocalPos	(skill_info_gos[i], start_pos[i], 	finish_pos[i], 	time));
			StartCoroutine(TweenUI.tweenScaleGameObj		(skill_info_gos[i], default_scale_x, animate_scale_x, 	time));
		}

        skill_uis.ForEach(x => {
            x.activateFon(false);
        });

		// The image container is hidden through waitAndDo with the tween time, while the flag
		// below is set at once, so isActiveSkillUp already reads true during the animation.
		StartCoroutine(TweenUI.setActiveObj(skills_up_cont, true, time));
		StartCoroutine(TweenUI.waitAndDo(time, 				new Action(()=> 
			setActiveSkills(false)
		)));
		is_active_skill_up = true;	
		UIEventManager.heroInfoShowSkills((is_active_skill_up==false));
	}
	
	private void animateActiveSkillsImg()
	{
		float time = CharEditAnimateConst.instance.animate_time_active_skills_up;

        // Tween items stay off during the reverse move and come back, with the backgrounds, in the
        // action passed to waitAndDo with the same time.
        skill_tweens.ForEach(x =>
        {
            x.enabled = false;
        });

		for (int i = 0; i < skill_infos_count; i++)
		{
			StartCoroutine(TweenUI.tweenGameObjInLocalPos	(skill_info_gos[i], finish_pos[i], 		start_pos[i], 	time));
			StartCoroutine(TweenUI.tweenScaleGameObj		(skill_info_gos[i], animate_scale_x, 	default_scale_x,time));				
		}		
	
		skills_up_cont.SetActive(false);
		setActiveSkills(true);

		StartCoroutine(TweenUI.waitAndDo(time, new Action(() => {
			
			skill_tweens.ForEach(x =>
			{
				x.enabled = true;
			});
			
			skill_uis.ForEach(x =>
			{
				x.activateFon(true);
			});
			
		})));

		is_active_skill_up 	= 		false;	
		UIEventManager.heroInfoShowSkills((is_active_skill_up==false));
	}
	
	private void setActiveSkills(bool is_active)
	{
		skills_img_cont.SetActive(is_active);	
	}
	
	private void onClickExitFromSkillUps()
	{
		// This public flag gates the revert button; refresh sets it to true.
		if (!is_can_use_button_revert_to_skills_img)
			return;

		Managers.tipManager().closeTip();
		animateActiveSkillsImg();
		// After the reverse animation starts, the skills part re-initialises its info items for
		// the current hero.
		Managers.charEditPanel().skills_part.updateSkillsInfo();
	}
	
	public bool isActiveSkillUp
	{
		get
		{
			return is_active_skill_up;
		}
	}
}
