/*
 * Drives one row of the skills list: it shows a skill's name, description, level and improvement
 * cost, and lets the player raise the skill's level. Awake caches the child objects by path, along
 * with their starting scales. initSkillUp may run before Awake and calls it itself. refreshStates
 * asks UnitsModel.canUnitSkillUp for the blocking reasons and turns them into flags that choose
 * the active button and the text colours. A press while blocked plays an error sound and reacts to
 * one reason. A click while allowed calls UnitsModel.incUnitSkill, animates gold and the skill,
 * and after the move time reloads level, cost and text. While the row is enabled, money,
 * unit-level and skill-point events all ask the parent skills part to recheck.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillUpUI : MonoBehaviour 
{

	private const float SKILL_UP_HEIGHT = 136f;////высота описания скилла



	private SkillItemBaseUI skill_item;
	private tk2dTextMesh skill_name_tm;
	private tk2dTextMesh skill_desc_tm;


	private tk2dTextMesh skill_cost_tm;
	private tk2dTextMesh skill_level_tm;
	private Transform ss_gold_price;

	private GameObject but_inc;
	private GameObject but_inc_gray;

	private SignIconUI sign_icon;

	private tk2dUIItem this_ui_item;

	private SkillUpCoolDownUI cooldown_ui;

	private SkillsPartUI skills_part_ui;
	
	private UnitHero unit_hero;
	private UnitSkill unit_skill;
	/// <summary>
	/// Level and cost as displayed, copied from unit_skill at init and again only when a level-up
	/// animation ends, so during that animation they still hold the old values.
	/// </summary>
	private int cost;
	private short level;

	public bool isCanSkillUp { get { return can_skill_up; }}
	public SkillItemId skillId{ get {return unit_skill.skill_item_id; }}
	public Transform getBtnPlusTransform { get { return but_inc.transform; }}

	tk2dSlicedSprite	right_content;
	InsideAnchor		right_content_anchor;

	/// <summary>
	/// Starting local scales saved in Awake. Scale tweens use their x as the base, and OnDisable
	/// restores all three.
	/// </summary>
	private Vector3 cost_tm_scale = Vector3.zero;
	private Vector3 level_tm_scale = Vector3.zero;
	private Vector3 skill_item_scale = Vector3.zero;


	bool can_skill_up;
	bool not_enough_level;
	bool not_enough_gold;
	bool not_enough_skill_points;
	
	private int skill_desc_wordWrapWidth;
	private BoxCollider box_collider;

	/// <summary>
	/// Lets initSkillUp run Awake early, and keeps the later Unity call from subscribing OnClick
	/// and OnDown a second time.
	/// </summary>
	bool was_awaked = false;

	void Awake()
	{
		if(was_awaked)
			return;

	

		skill_item = transform.Find("LeftContent/SkillItemBase").GetComponent<SkillItemBaseUI>();

		skill_name_tm = transform.Find("RightContent/TitleFroup/SkillName").GetComponent<tk2dTextMesh>();
		skill_desc_tm = transform.Find("RightContent/SkillDescription").GetComponent<tk2dTextMesh>();


		skill_cost_tm = transform.Find("RightContent/InfoGroup/TextMoney").GetComponent<tk2dTextMesh>();
		// The designed wrap width, kept as the fixed base that resizeRightPart scales from.
		skill_desc_wordWrapWidth = skill_desc_tm.wordWrapWidth;


		ss_gold_price = transform.Find("RightContent/InfoGroup/SpriteMoney");

		skill_level_tm = skill_item.transform.Find("LevelInfoLit/TextLevel").GetComponent<tk2dTextMesh>();

		right_content		= transform.Find("RightContent").GetComponent<tk2dSlicedSprite>();
		right_content_anchor= right_content.GetComponent<InsideAnchor>();
		
		but_inc	= transform.Find("RightContent/BtnGroup/ButInc").gameObject;
		but_inc_gray = transform.Find("RightContent/BtnGroup/ButIncGray").gameObject;


		sign_icon = transform.Find("RightContent/SignIconLit").GetComponent<SignIconUI>();

		box_collider	=GetComponent<BoxCollider>();

		cooldown_ui = GetComponentInChildren<SkillUpCoolDownUI>();

		cost_tm_scale = skill_cost_tm.transform.localScale;
		level_tm_scale = skill_level_tm.transform.localScale;
		skill_item_scale = skill_item.transform.localScale;

		this_ui_item = GetComponent<tk2dUIItem>();
		this_ui_item.OnClick += onClick;
		this_ui_item.OnDown += onDown;

		was_awaked = true;
	}
	
	public void setSkillsPartUI(SkillsPartUI skills_part_ui)
	{
		this.skills_part_ui = skills_part_ui;
	}
	
	public void initSkillUp(UnitHero unit_hero, UnitSkill unit_skill)
	{
		if(!was_awaked)
			Awake();

		this.unit_hero = unit_hero;
		this.unit_skill = unit_skill;


		skill_item.initSkillItem(unit_skill);
		cooldown_ui.init(unit_skill.skill_item_id, unit_skill.level);

		level = unit_skill.level;
		
		cost = unit_skill.improveCost;
		
		changeParamsText();

		refreshStates(level, cost);
	}




	/// <summary>
	/// Does nothing while the object is inactive; OnEnable calls it again, so a hidden row catches
	/// up when shown.
	/// </summary>
	public void refreshStates()
	{
		if(!gameObject.activeSelf)
			return;

		refreshStates(level, cost);
	}



	public void resizeRightPart()
	{
		// Adds how far size_2d.width exceeds 960, divided by the panel's x scale, to the minimum
		// width. Example: 1136 at scale 1 gives 470 + 176 = 646, and a width under 960 gives less
		// than 470.
		float new_width_rcon = RIGHT_CONTENT_MIN_WIDTH + (CommonFuncsView.size_2d.width - 960f) / right_content.transform.localScale.x;
		
		Vector2 new_rcon_dimensions = right_content.dimensions;
		new_rcon_dimensions.x = new_width_rcon;
		right_content.dimensions = new_rcon_dimensions;
		
		right_content_anchor.forceUpdateAnchors();

		// Scales from the width saved in Awake rather than the current one, so repeated calls do
		// not compound. Example: 646/470 times the saved width.
		skill_desc_tm.wordWrapWidth =  (int)(new_width_rcon / RIGHT_CONTENT_MIN_WIDTH * skill_desc_wordWrapWidth);
		tk2dTextMeshExpands.scaledManyLineText(skill_desc_tm, skill_desc_tm.text, SKILL_UP_HEIGHT);


		
		setColliderSize(new_width_rcon);
	}
	
	private const float RIGHT_CONTENT_MIN_WIDTH = 470f;

	private void setColliderSize(float width)
	{
		box_collider.size = new Vector3(width, 220f, 1);
		// The box is 220 high and its centre is 140 plus half the width. Example: width 470 puts
		// the centre at 375, so the box spans 140 to 610.
		box_collider.center = new Vector3(140f + width / 2f , 0, 0);
	}

	private void refreshStates(short cur_level, int next_level_cost)
	{
		// Each flag is true when its state is in the returned list, so several blocking reasons
		// can be set at once.
		List<UnitsModel.SkillUpState> skill_up_states = UnitsModel.canUnitSkillUp(next_level_cost, cur_level, unit_hero);

		can_skill_up			= skill_up_states.Contains(UnitsModel.SkillUpState.CAN);
		not_enough_level		= skill_up_states.Contains(UnitsModel.SkillUpState.NOT_ENOUGH_LEVEL);
		not_enough_gold			= skill_up_states.Contains(UnitsModel.SkillUpState.NOT_ENOUGH_GOLD);
		not_enough_skill_points = skill_up_states.Contains(UnitsModel.SkillUpState.NOT_ENOUGH_SKILL_UP_POINTS);

		but_inc.SetActive(can_skill_up);
		but_inc_gray.SetActive(!can_skill_up);
		
		sign_icon.initSignIcon(can_skill_up);

		// A missing level or gold turns the matching text to the YELLOW_BLUE gradient; otherwise
		// the text uses STROKE.
		skill_level_tm.textureGradient = not_enough_level 	? (int)TextGradient.YELLOW_BLUE		: (int)TextGradient.STROKE;

		skill_cost_tm.textureGradient = not_enough_gold 	? (int)TextGradient.YELLOW_BLUE		: (int)TextGradient.STROKE;
	}
	
	
	void onDown()
	{
		// When the skill can be raised, the press does nothing and onClick handles the action.
		if(can_skill_up)
			return;
		
		Managers.audioManager().playUI(SoundUIId.CLICK_ERROR);
		
		// Only the first matching reason is handled: skill points, then gold, then level.
		if(not_enough_skill_points)
		{
			skills_part_ui.animateSkillsPoints();

			// Below the VIP level returned for 1, the need-VIP dialog opens instead of the
			// buy-points dialog.
			byte vip_level = VipModel.vipLevelFor_MaxSkillPointsPurchasesPerDay(1);

			if(GlobalCache.p_viewer.vip_info.vip_level < vip_level)
			{
				Managers.dlgManager().AddDlgNeedVip(vip_level, DialogsS.DLG_NEED_VIP_FOR_POINTS_SUB_TITLE, DlgNeedMoney.VipDlgId.SKILL_POINTS);
			}
			else
			{
				Managers.dlgManager().addDlgBuySkillPoints();
			}
		}
		else if(not_enough_gold)
		{
			scaleCantIncSkill(skill_cost_tm.gameObject, cost_tm_scale.x);
			
			Managers.dlgManager().AddDlgNeedMoney(cost, 0, true);
		}
		else if(not_enough_level)
		{
			scaleCantIncSkillForNotEnoughLvl(skill_level_tm.gameObject, level_tm_scale.x);
			
			Managers.tipManager().AddTooltipInfo(BaseS.NOT_ENOUGH_HERO_LEVEL, this_ui_item);
		}
	}
	
	private void onClick()
	{
		Managers.tipManager().closeTip();

		// Nothing happens unless the last refresh allowed the upgrade and incUnitSkill returns
		// true.
		if(can_skill_up && UnitsModel.incUnitSkill(unit_hero.unitId, unit_skill, unit_hero))
		{
			// This refresh uses the stored level and cost, which keep their pre-upgrade values
			// until refreshSkillUpInfo runs.
			refreshStates();

			skillLevelUp();
			
			UIEventManager.heroInfoShowSkillLevelUp();

			Managers.audioManager().playUI(SoundUIId.UI_SKILLS);
		}

	}
	
	void skillLevelUp()
	{
		
		float move_time = CharEditAnimateConst.instance.animate_time_skill_up;

		TweenUIResources res_tween = TweenUIResourcesManagerUI.getFreeTweenResources();
		res_tween.setSetting(Managers.upPanel().goldGo(), move_time, 0, 0, -2, 1, 0.5f, false);
		// Uses cost before it is reloaded, so the animated amount is the one just paid, starting
		// from the gold price sprite.
		res_tween.tweenGold(cost, ss_gold_price.position, null);


		skills_part_ui.animateSkillUp(skill_item.transform.position, move_time);

		// After move_time the pulses and particle play, and level, cost, text and cooldown are
		// reloaded from unit_skill.
		StartCoroutine(TweenUI.waitAndDo(move_time, ()=>
		{
			playAnimationAfterSkillUp();
			
			refreshSkillUpInfo();
		}, 0));
	}

	void refreshSkillUpInfo()
	{
		cost = unit_skill.improveCost;
		level = unit_skill.level;
		
		skill_item.setLevel(level);
		
		changeParamsText();
		
		cooldown_ui.init(unit_skill.skill_item_id, unit_skill.level);
		
		// Asks the parent to recheck every row, since the spend can block the other skills too.
		skills_part_ui.updateAbilityToUpSkills();
	}

	void playAnimationAfterSkillUp()
	{
		scaleAfterIncAnimation(skill_level_tm.gameObject, level_tm_scale.x);
		scaleAfterIncAnimation(skill_cost_tm.gameObject, cost_tm_scale.x);
		scaleAfterIncAnimation(skill_item.gameObject, skill_item_scale.x);

		particleUI.spawnParticle(ParticleUIIds.INC_SKILL_LVL, "SceneLayer", 1f);
	}

	void scaleCantIncSkill(GameObject scale_go, float original_scale)
	{
		// The base is the scale saved in Awake, not the current one, so a press during a running
		// pulse still aims at 1.2 of the original.
		float new_scale = original_scale * 1.2f;

		StartCoroutine(TweenUI.scaleOriginalToNewAndBack(scale_go, original_scale, new_scale, 0.3f, 0.3f, 0, 0.2f, null));

	}

	void scaleCantIncSkillForNotEnoughLvl(GameObject scale_go, float original_scale)
	{
		float new_scale = original_scale * 1.4f;
		
		// The callback passed to the first tween starts a second identical pulse, giving two beats
		// at 1.4 times the scale.
		StartCoroutine(TweenUI.scaleOriginalToNewAndBack(scale_go, original_scale, new_scale, 0.2f, 0.2f, 0, 0, ()=>
		                                                 {
			StartCoroutine(TweenUI.scaleOriginalToNewAndBack(scale_go, original_scale, new_scale, 0.2f, 0.2f, 0, 0, null));
		}));
	}


	void scaleAfterIncAnimation(GameObject scale_go, float original_scale)
	{
		float new_scale = original_scale * 1.2f;
		
		StartCoroutine(TweenUI.scaleOriginalToNewAndBack(scale_go, original_scale, new_scale, 0.2f, 0.1f, 0, 0, null));
	}


	/// <summary>
	/// These subscriptions last only while the row is enabled; the refresh catches up on changes
	/// missed while it was disabled.
	/// </summary>
	void OnEnable()
	{
		ClientEventManagerMain.onViewerMoney += onMoney;
		UIEventManager.buySkillPoints += onBuySkillPoints;


		ClientEventManagerUnits.onUnitLevel += onUnitLevel;

		refreshStates();
	}
	
	void OnDisable()
	{
		// Coroutines started here stop when the object deactivates, so the particle is stopped and
		// the saved scales are restored to undo any cut-off tween.
		particleUI.despawnParticle();

		resetScales();

		ClientEventManagerMain.onViewerMoney -= onMoney;
		UIEventManager.buySkillPoints -= onBuySkillPoints;
		
		
		ClientEventManagerUnits.onUnitLevel -= onUnitLevel;
	}
	
	/// <summary>
	/// All three handlers ignore their arguments and ask the parent to recheck every row.
	/// </summary>
	private void onMoney(MoneyInfo money)
	{
		skills_part_ui.updateAbilityToUpSkills();
	}

	private void onUnitLevel(int unit_user_id)
	{
		skills_part_ui.updateAbilityToUpSkills();
	}
	
	private void onBuySkillPoints()
	{
		skills_part_ui.updateAbilityToUpSkills();
	}

	void resetScales()
	{
		skill_level_tm.transform.localScale	= level_tm_scale;
		skill_cost_tm.transform.localScale	= cost_tm_scale;
		skill_item.transform.localScale		= skill_item_scale;
	}






	private void changeParamsText()
	{
		
		// The name and description depend on the skill's current value and duration, so this runs
		// again after each level-up.
		InfoStrings iStrings = SkillStrings.getBattleSkillInfo(skillId, unit_skill.getValue, unit_skill.getDuration);
		
		tk2dTextMeshExpands.scaledOneLineText(skill_name_tm,iStrings.name);
		
		tk2dTextMeshExpands.scaledManyLineText(skill_desc_tm, iStrings.descr, SKILL_UP_HEIGHT);
		
		skill_level_tm.text	= string.Format("{0}", level);
		skill_cost_tm.text	= string.Format("{0}", cost);
	}




	private ParticleUIBase particle_ui;

	/// <summary>
	/// Found on first use under LeftContent/ParticleRoot, then cached.
	/// </summary>
	private ParticleUIBase particleUI{ get{ if(particle_ui == null){particle_ui = transform.Find("LeftContent/ParticleRoot").GetComponent<ParticleUIBase>();} return particle_ui;}}
}
