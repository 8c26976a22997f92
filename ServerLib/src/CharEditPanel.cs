/*
 * Shows one of the viewer's heroes at a time. show switches to the hero scene, and setUnit passes
 * the hero to every part and to the 3D model. chooseUnit steps through the viewer's unit list and
 * wraps around at either end. onUnitChanged refreshes only some parts, and only when the change is
 * to the shown hero. checkTutorial runs after each hero change and on every tutorial event, and
 * either starts or removes the runes' hints and the skills' hints for the current task.
 */
using UnityEngine;

/// <summary>
/// The hero screen: one of the viewer's heroes with its stats, runes, skills and souls and its
/// model; the buttons choose the next or previous hero or go back.
/// </summary>
public class CharEditPanel : SingletonMonoBehaviour<CharEditPanel>
{
    public ParamsPart params_part;
    public RunesPartUI runes_part;
    public SkillsPartUI skills_part;
    public SoulsPartUI souls_part;
    public AvaContent ava_content;
    public Rotate3DChar rotate_3d_char;
    public ButtonScript btn_prev;
    public ButtonScript btn_next;
    public ButtonScript btn_close;
    public CharEditAnimator animator = new CharEditAnimator();

    private UnitHero unit;
    private CharEditTutorial char_edit_tutorial;

    private void Awake()
    {
        // skills_part must already be set when Awake runs, because the skills animator is read
        // from its object here.
        animator.skills_animator = skills_part.GetComponent<SkillsAnimatorUI>();
        btn_prev.action_click += () => chooseUnit(-1);
        btn_next.action_click += () => chooseUnit(1);
        btn_close.action_click += () => Managers.scnManager().setViewScene(Managers.scnManager().back_location, SceneLocationId.LOC_MAINMENU);
        ClientEventManagerUnits.onUnitChanged += onUnitChanged;
        ClientEventManagerUnits.onTutorialTask += checkTutorial;
    }

    public UnitHero getUnit { get { return unit; } }

    public void show(UnitHero unit)
    {
        Managers.scnManager().setViewScene(SceneLocationId.LOC_HERO, Managers.scnManager().cur_location);
        setUnit(unit);
    }

    private void chooseUnit(int step)
    {
        int count = GlobalCache.p_viewer.units.Count;
        // Adding count before the modulo keeps the index non-negative. For example, with 3 units
        // and the first one shown, a step of -1 gives (0 - 1 + 3) % 3 = 2, the last unit. A unit
        // that is not in the list has IndexOf -1, so a step of 1 gives index 0.
        setUnit(GlobalCache.p_viewer.units[(GlobalCache.p_viewer.units.IndexOf(unit) + step + count) % count]);
        if (step < 0) rotate_3d_char.tweenLeftToCenter(); else rotate_3d_char.tweenRightToCenter();
    }

    private void setUnit(UnitHero unit)
    {
        Dbg.logFormat("CharEditPanel.setUnit( {0} {1} )", unit.unit_user_id, unit.barrackItemId);
        this.unit = unit;
        ava_content.init(unit);
        params_part.init(unit);
        runes_part.setUnitHero(unit);
        skills_part.setUnitHero(unit);
        souls_part.setUnitHero(unit);
        rotate_3d_char.set3DChar(unit.barrackItemId, true);
        // The next frame: the parts first shown draw at their Start, and the tutorial points at what they show.
        StartCoroutine(TweenUI.waitAndDo(0, checkTutorial));
    }

    private void onUnitChanged(int unit_user_id)
    {
        // Events for other units are ignored, and so are events that arrive before any hero is
        // shown.
        if (unit == null || unit.unit_user_id != unit_user_id)
            return;
        ava_content.init(unit);
        updateParamsWithAnimation();
        souls_part.setUnitHero(unit);
        skills_part.updateAbilityToUpSkills();
        // Runes are refreshed through the shared event and not by calling runes_part.
        SkyViewEventManager.onRefreshUnitRune();
    }

    public void updateParamsWithAnimation()
    {
        params_part.init(unit);
    }

    public void updateSkillsSignIcon(bool can_up)
    {
    }

    /// <summary>
    /// The tutorial's step on this screen starts its part's hints; once the step is over they end.
    /// </summary>
    private void checkTutorial()
    {
        // The tutorial event stays subscribed from Awake on, so it can arrive while the screen is
        // hidden or before a hero is set.
        if (unit == null || !gameObject.activeInHierarchy)
            return;
        TutorialTaskId task = Managers.tutorialManager().tutorial_task;
        if (task == TutorialTaskId.TASK_PUT_ON_RUNE)
        {
            runes_part.tutorial().tutorialTaskPutOn();
            runes_part.tutorial().showHelperRunes();
        }
        else
            runes_part.removeTutorial();
        if (task == TutorialTaskId.TASK_SKILL_UP)
        {
            skills_part.tutorial().tutorialTaskSkillUp();
            skills_part.tutorial().showHelperSkills();
        }
        else
            skills_part.removeTutorial();
    }

    public CharEditTutorial tutorial()
    {
        // The component is added on first use and the same one is returned after that.
        if (char_edit_tutorial == null)
            char_edit_tutorial = gameObject.AddComponent<CharEditTutorial>();
        return char_edit_tutorial;
    }
}
