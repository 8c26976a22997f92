/*
 * Fills the hero skills panel: info items and SkillUpUI rows are shown for the hero's skills, and
 * the rest are hidden. Awake is guarded and runs lazily from setUnitHero. It first forces the
 * animator's Awake, then aligns the scroll area and subscribes to skill-point changes. Skill-point
 * changes refresh row states, info sign icons and the panel's sign icon. The SkillsPartTutorial
 * component is created on demand and destroyed by removeTutorial.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillsPartUI : MonoBehaviour
{
    private List<SkillItemInfoUI> skills_infos = new List<SkillItemInfoUI>();
	private List<SkillUpUI> skills_up_list = new List<SkillUpUI>();
	private SkillsCounterUI skills_counter;
	private tk2dUIScrollableArea scroll;
	private GridLayout gl_content;
	private UnitHero unit_hero;
	private bool was_awaked;
	private int skills_count;
	private Coroutine coroutine_unblock_skills;
	private SkillsPartTutorial skills_part_tutorial;

	private void Awake()
	{
		if (was_awaked)
			return; 
		
		scroll = transform.Find("SkillUP/ScrollRect").GetComponent<tk2dUIScrollableArea>();
		gl_content = scroll.contentContainer.GetComponent<GridLayout>();
        gl_content.GetComponentsInChildren(true, skills_up_list);
		
		skills_counter =										GetComponentInChildren<SkillsCounterUI>();
		gl_content.			GetComponentsInChildren(true, 	skills_infos);
		transform.Find("SkillsImg").GetComponentsInChildren(skills_infos);

		// The animator's guarded Awake runs here, so its layout data exists without depending on
		// Unity's call order.
		GetComponent<SkillsAnimatorUI>().startAwake();
		
		findSkillUp();
		
		updatePosition();

		SkyViewEventManager.onChangeSkillPointsFromZero += 		onChangeSkillPointsFromZero;
		
		was_awaked =											true;
	}

	private void findSkillUp()
	{
        foreach (SkillUpUI skill in skills_up_list)
		{
			skill.setSkillsPartUI(this);
		}
	}

	public void setUnitHero(UnitHero unit_hero)
	{
		if (!was_awaked)
			Awake();

		this.unit_hero = 		unit_hero;
		// skills_count bounds every per-skill loop, so skills_infos and skills_up_list need at
		// least that many entries.
		skills_count = 			unit_hero.skills.Count;
        updateSkillsInfo();
		updateSkillsUp();
		// Each new hero starts with the scroll at value 0.
		scroll.Value = 			0;
	}

	public void updateSkillsInfo()
    {
        for (int i = 0; i < skills_count; i++)
        {
            SkillItemInfoUI item = skills_infos[i];
            UnitSkill       skill = unit_hero.skills[i];
            item.gameObject.SetActive(true);
            item.initSkillItem(skill);

            item.refreshSignIcon(unit_hero, skill);
        }

        // Items past the hero's skill count are hidden.
        for (int i = skills_count; i < skills_infos.Count; i++)
        {
            skills_infos[i].gameObject.SetActive(false);
        }
	}

    private void updatePosition()
    {
        int   start_position = -300;
        Vector3 position       = scroll.transform.localPosition;
        // This uses the same width margin as the animator: a 2D width of 800 gives -300 + 80 =
        // -220.
        position.x = Mathf.RoundToInt(start_position + (960f - CommonFuncsView.size_2d.width) / 2f);
        scroll.transform.localPosition = position;
    }

    private void updateSkillsUp()
    {
        for (int i = 0; i < skills_count; i++)
        {
            UnitSkill skill = unit_hero.skills[i];
            skills_up_list[i].gameObject.SetActive(true);
            skills_up_list[i].initSkillUp(unit_hero, skill);
			skills_up_list[i].resizeRightPart();
        }

        for (int i = skills_count; i < skills_up_list.Count; i++)
        {
            skills_up_list[i].gameObject.SetActive(false);
        }

        gl_content.setContentLength(scroll, 	skills_count-1);
	}

	public void animateSkillsPoints()
	{
		skills_counter.animateSkillsPoints();
	}

	public void animateSkillUp(Vector3 dest, float time)
    {
		// A pending unblock is stopped first, so only the latest animation's timer lifts the block
		// and an earlier, shorter timer cannot end a newer animation's block.
		if (coroutine_unblock_skills != null)
				StopCoroutine(coroutine_unblock_skills);
		
		skills_counter.animateSkillsPointsToDestination(dest, time);
		// After the given time, the char edit animator's skill-up block is cleared.
		coroutine_unblock_skills = StartCoroutine(TweenUI.waitAndDo(time, () =>
		{
            Managers.charEditPanel().animator.setBlockForSkillUpAnimation(false);
        }, 1));
	}

	/// <summary>
	/// Row states, info sign icons and the panel's sign icon are refreshed in that order, the same
	/// as for a change from zero points.
	/// </summary>
	public void updateAbilityToUpSkills()
	{	
		skills_up_list.ForEach(x => {
			x.refreshStates();
		});
		refreshCharEditSkills();
        Managers.charEditPanel().updateSkillsSignIcon(UnitsModel.canUnitBeUpgradedBySkills(unit_hero));
    }

	/// <summary>
	/// This handler is subscribed in Awake and runs when skill points change from zero.
	/// </summary>
	private void    onChangeSkillPointsFromZero()
    {
        skills_up_list.ForEach(x => {
			x.refreshStates();
		});
		refreshCharEditSkills();
        Managers.charEditPanel().updateSkillsSignIcon
                (UnitsModel.canUnitBeUpgradedBySkills(unit_hero));
    }

    private void refreshCharEditSkills()
    {
        for (int i = 0; i < skills_count; i++)
            skills_infos[i].refreshSignIcon(unit_hero, unit_hero.skills[i]);
    }

	public List<SkillUpUI> getSkills
	{
		get
		{
			return skills_up_list;	
		}
	}
	
	public Transform getSkillInfoTransform
	{
		get
		{
			// Returns the first info item, which the tutorial uses as the finger target in image
			// mode; the list must not be empty.
			return skills_infos[0].transform;	
		}
	}

	
	public SkillsPartTutorial tutorial()
	{
		// The component is created lazily, at most one per panel while the reference is held.
		if (skills_part_tutorial == null)	
		{
			skills_part_tutorial = gameObject.AddComponent<SkillsPartTutorial>();
		}
		return skills_part_tutorial;
	}
	
	public void removeTutorial()
	{
		if (skills_part_tutorial == null)	
			return;
		
		// Disabling runs OnDisable at once, while Destroy takes effect only at the end of the
		// frame.
		skills_part_tutorial.enabled = false;
		
		Destroy(skills_part_tutorial);
		skills_part_tutorial = null;
	}
}
