/*
 * Points helper fingers at skills that can be levelled during the tutorial. Turning the helper on
 * subscribes three hero-info events, and each of them re-runs showHelperSkills, so the fingers are
 * rebuilt after a level-up, a mode switch or a unit change. Turning it off unsubscribes them,
 * completes the task and asks the skills part to remove this component. When no skill can be
 * raised, the finger goes to the previous button or the close button, depending on whether any
 * skill can be upgraded.
 */
using UnityEngine;

public class SkillsPartTutorial : TutorialBase {
	private bool is_show_helper_skill_up;	

	protected override void OnDisable()
    {
        base.OnDisable();
		UIEventManager.heroInfoShowSkillLevelUp -= 	skillIsUp;
		// On disable the helper is turned off, which also drops the three re-run subscriptions.
		setShowHelperSkillUp(false);
	}
	
	public void tutorialTaskSkillUp()
	{
		// Removing before adding keeps a single subscription when this is called more than once.
		UIEventManager.heroInfoShowSkillLevelUp -= 	skillIsUp;
		UIEventManager.heroInfoShowSkillLevelUp += 	skillIsUp;
	}
	
	private void skillIsUp()
	{
		// The handler removes itself, so the panel is blocked only on the first level-up after
		// registration.
		UIEventManager.heroInfoShowSkillLevelUp -= 	skillIsUp;
		Managers.tutorialManager().blockTutorialPanel();
	}

	public void showHelperSkills()
	{
		// Only the first call turns the helper on; calls that come back through the events find it
		// already on.
		if (getShowHelperSkillUp() == false)
			setShowHelperSkillUp(true);

		// The method stops here when initializeDelay, which receives this method, returns false.
		if (initializeDelay(showHelperSkills) == false)
			return;

		// When a skill can be raised, checkHasSkillToUp has already placed the fingers, so nothing
		// more is done.
		if (checkHasSkillToUp() == true)
		{ }
		else if (HelpManagerCommon.canUpAnySkill(Managers.charEditPanel().getUnit.inBrigade, 
                Managers.charEditPanel().getUnit.isMelee))
		{
			Managers.charEditPanel().tutorial().helperClickBtnPrev(FingerId.HELP_HERO_INFO);
		}
		else
		{
			Managers.charEditPanel().tutorial().helperClickBtnClose(FingerId.HELP_HERO_INFO);
		}
	}
	
	private bool getShowHelperSkillUp()
	{
		return is_show_helper_skill_up;
	}
	
	private void setShowHelperSkillUp(bool value)
	{
		is_show_helper_skill_up = value;
		if (is_show_helper_skill_up == true)
		{
			UIEventManager.heroInfoShowSkillLevelUp += 	heroInfoShowSkillLevelUp;	
			UIEventManager.heroInfoShowSkills += 		heroInfoShowSkills;
			UIEventManager.heroInfoSetUnitSkills += 	heroInfoSetUnitSkills;

			finger_id = FingerId.HELP_HERO_INFO;			
		}
		else
		{
			UIEventManager.heroInfoShowSkillLevelUp -= 	heroInfoShowSkillLevelUp;			
			UIEventManager.heroInfoShowSkills -= 		heroInfoShowSkills;
			UIEventManager.heroInfoSetUnitSkills -= 	heroInfoSetUnitSkills;
			
			completeTask();
			Managers.charEditPanel().tutorial().callbackChangedTab = null;
			Managers.charEditPanel().skills_part.removeTutorial();
		}
	}

	//проверка наличия умений для прокачки, обновляет подсветку
	private bool checkHasSkillToUp()
	{
		// All fingers are cleared first, so each call rebuilds the set instead of adding to it.
		Managers.tutorialPanel().deleteAllHelperFingers();
		bool has_skill = false;
		
		foreach (SkillUpUI skill in Managers.charEditPanel().skills_part.getSkills)
		{
			if (skill.isCanSkillUp == true)
			{
				has_skill = true;
				
				// In image mode a single finger goes on the first info item and the loop ends. In
				// skill-up mode every raisable skill's plus button gets a finger.
				if (Managers.charEditPanel().animator.skills_animator.isActiveSkillUp == false)
				{
					addHelperFinger
						(string.Empty, Managers.charEditPanel().skills_part.getSkillInfoTransform, null, TutorialPanel.SIZE_SQUARE_100, false, "SceneLayer");
					break;
				}
				
				addHelperFinger(string.Empty, skill.getBtnPlusTransform, null, TutorialPanel.SIZE_SQUARE_100, false, "SceneLayer");
			}
		}
		return has_skill;
	}
	
	private void heroInfoShowSkillLevelUp()
	{
		showHelperSkills();
	}
	
	private void heroInfoShowSkills(bool is_active)
	{
		showHelperSkills();
	}
	
	private void heroInfoSetUnitSkills()
	{
		showHelperSkills();
	}

	protected override void dlgOpen(DlgBase dlg_base)
    {
        base.dlgOpen(dlg_base);
        addHelperCloseDlg(dlg_base);
    }

    protected override void dlgClose(DlgBase dlg_base)
    {
        base.dlgClose(dlg_base);

		// The fingers are rebuilt after a dialog closes, but only while the helper is on.
		if (getShowHelperSkillUp())
			showHelperSkills();
	}
}
