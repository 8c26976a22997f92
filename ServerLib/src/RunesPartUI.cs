/*
 * Builds the rune panel of the hero window. It fills the RuneTouchUI slots with the runes needed
 * for the hero's next color level and shows the insert-all and color-up buttons when the unit
 * model allows them. setUnitHero stores the unit and redraws only once draw has run; the first
 * draw waits for Start, so the unit must be set before then. Rune-inserted and refresh events
 * redraw the panel, and an insertion also plays the slot effect and flies stat values to the
 * params panel. Raising the color level runs a chain of tweens through enableStar,
 * tweenResourcesToHeroStars and tuneStarInAva, which ends by raising onRefreshUnitRune.
 */
using System.Collections.Generic;
using UnityEngine;

public class RunesPartUI : MonoBehaviour
{
    // Fluenlty Visible
    private FluentlyVisibleUI fluently_visible;

    public GameObject up_color_level;       // Кнопка Повысить уровень Цвета

    /// <summary>
    /// Filled in Awake in hierarchy order; index i must be the slot for runeset index i, since draw
    /// and onRuneIsInserted index it directly.
    /// </summary>
    private List<RuneTouchUI> rune_touch_uis = new List<RuneTouchUI>(); // Список элементов рун

    public ButtonScript btn_insert_all_runes;   // Вставить все доступные руны
    /// <summary>
    /// draw shows the insert-all button when at least this many runes can be inserted, that is, as
    /// soon as one can.
    /// </summary>
    private const int MIN_RUNES_TO_SHOW_INSERT_ALL_BUTTON = 1;

    //Groups
    private TweenUIColorGroup ui_color_group;
    private ButtonScript btn_color_up;
    private tk2dUIItem btn_color_up_ui;
    private UnitHero unit;

    /// <summary>
    /// Cached by draw and read by the tutorial; upColorLevel clears it while a level-up is
    /// attempted.
    /// </summary>
    private bool can_color_level_be_up;                         // Возможно  поднять уровень цвета героя 
    private bool can_insert_all_runes;                         // Возможно вставить все руны

    /// <summary>
    /// Set by the first draw; before that, setUnitHero only stores the unit and Start does the
    /// drawing.
    /// </summary>
    private bool is_drawn = false;


    /// <summary>
    /// One text mesh is reused for every stat animation; each call rewrites its text and position.
    /// </summary>
    private tk2dTextMesh text_stats_value_for_animate;

    [Tooltip("Prefab for TweenUIResources")]
    public GameObject go_star_tween;                    // Звездочка анимации одного престижа
    private TweenUIResources ui_resources_star;                    // Tween UI resources звездочки престижа

    
    
    private ParticleUIBase particle_ui;

    private RunesPartTutorial runes_part_tutorial;

    ///---Анимация повышения уровня цвета
    private const float time = 0.5f;
    /// <summary>
    /// Tween settings passed to setSetting for the flying prestige star in
    /// tweenResourcesToHeroStars.
    /// </summary>
    private const float delay = 0.1F;
    private const float bending = -0.3f;
    private const float divider = -2f;
    // ---

    // Новый цвет для звездочки (для анимации)
    private byte new_color_level = 1;

    private void Awake()
    {
        // This overload fills the existing list and includes inactive slots.
        this.GetComponentsInChildren<RuneTouchUI>(true, rune_touch_uis);
        fluently_visible = GetComponent<FluentlyVisibleUI>();

        // The tween group component is added at runtime and used to fade the whole color-up group.
        ui_color_group = up_color_level.AddComponent<TweenUIColorGroup>();
        btn_color_up = up_color_level.GetComponentInChildren<ButtonScript>();
        btn_color_up_ui =btn_color_up.GetComponent<tk2dUIItem>();

        text_stats_value_for_animate = CommonFuncsView.getChildrenByName(gameObject, "TextStatsValueForAnimate").GetComponent<tk2dTextMesh>();

        // Subscribed in Awake and unsubscribed in OnDestroy.
        ClientEventManagerUnits.onRuneIsInserted += onRuneIsInserted;
        SkyViewEventManager.onRefreshUnitRune += onRefreshUnitRune;
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        btn_insert_all_runes.action_click += insertAllAvailableRunes;
        btn_color_up_ui.OnClick += upColorLevel;
        // Sets the first button labels; later language changes arrive through the event.
        onChangeLanguage();
    }

    private void Start()
    {
        if (!is_drawn)
        {
            // The first draw happens here so setUnitHero can run before it; draw reads unit with
            // no null check.
            draw();
        }
    }

    /// <summary>
    ///  Заполнить все слоты имеющимися доступными рунами
    /// </summary>
    private void insertAllAvailableRunes()
    {
        UnitsModel.insertAllAvailableRunes(unit);
    }

    /// <summary>
    /// Инициализация Фрагментов окна
    /// </summary>
    public void setUnitHero(UnitHero unit)
    {
        this.unit = unit;
        if (fluently_visible)
        {
            fluently_visible.setAllActive(true);
        }

        // Before the first draw the unit is only stored.
        if (is_drawn)
        {
            draw();
        }
    }

    private void draw()
    {
        BarrackItem barrackItem = GlobalCache.getBarrackItem(unit.barrackItemId);

        // The target is the next level, clamped to 1..10: colorLevel 3 asks for level 4, and
        // colorLevel 9 or higher asks for level 10.
        byte need_count = (byte)Mathf.Clamp(unit.colorLevel + 1, 1, 10);
        List<RuneItemId> need_rune_item_ids = UnitsModel.getNeededRunesForLevel(need_count, barrackItem);

        // Устанавливаем руны в слоты
        byte length = (byte)need_rune_item_ids.Count;
        // Slot i gets the i-th needed rune and index i as its runeset index; the list must not be
        // longer than rune_touch_uis.
        for (byte i = 0; i < length; i++)
        {
            rune_touch_uis[i].init(unit, need_rune_item_ids[i], i);
        }
        need_rune_item_ids.Clear();

        // Доступна ли кнопка Вставить все руны
        can_insert_all_runes = UnitsModel.canRunesInsertCount(unit) >= MIN_RUNES_TO_SHOW_INSERT_ALL_BUTTON;
        btn_insert_all_runes.gameObject.SetActive(can_insert_all_runes);

        can_color_level_be_up = UnitsModel.canColorLevelBeUp(unit);
        // Устанавливаем кнопку Повысить уровень цвета героя
        up_color_level.SetActive(can_color_level_be_up);
        if (can_color_level_be_up)
        {
            // The particle sits under the color-up button and is removed when the level cannot be
            // raised.
            particleUI.spawnParticle(ParticleUIIds.COLOR_LEVEL_UP, "SceneLayer");
            ui_color_group.setGroupAlpha(0, 0, 0);
            ui_color_group.setGroupAlpha(-1f, 0.25f, 0);
        }
        else
        {
            particleUI.despawnParticle();
        }
        // Raised after the slots and flags are updated, so listeners such as RunesPartTutorial
        // read current canInsertAllRunes and canColorLevelBeUp values.
        UIEventManager.heroInfoSetUnitRunes();
        is_drawn = true;
    }

    public List<RuneTouchUI> getRunes
    {
        get
        {
            return rune_touch_uis;
        }
    }
    public bool canColorLevelBeUp
    {
        get
        {
            return can_color_level_be_up;
        }
    }

    public bool canInsertAllRunes
    {
        get
        {
            return can_insert_all_runes;
        }
    }

    private void onRuneIsInserted(int unit_user_id, byte runeset_idx)
    {
        // Events that reach an inactive panel are dropped, including the redraw.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        // The redraw runs first, so the slot is set up as inserted before its insert effect plays.
        onRefreshUnitRune();

        // Устанавливаем руну в слот
        rune_touch_uis[runeset_idx].setEnableRune();

        animateStatsUpByRune(unit_user_id, runeset_idx);

        Managers.audioManager().playUI(SoundUIId.INSERT_AMULET);
    }

    /// <summary>
    /// Анимация увеличения статистик при вставке руны
    /// </summary>
    /// <param name="unit_user_id"></param>
    /// <param name="runeset_idx"></param>
    private void animateStatsUpByRune(int unit_user_id, byte runeset_idx)
    {
        // The rune is read back from the unit by runeset index after insertion, and one flying
        // value starts from that slot for each expanded stat.
        RuneItemId rune_item_id = UnitsModel.getRuneItemIdByIdx(unit_user_id, runeset_idx);
        RuneTouchUI rune_wheel_item = rune_touch_uis[runeset_idx];
        RuneItem rune_item = GlobalCache.getRuneItem(rune_item_id);
        List<StatsExpanded> stats_expanded_list = StatsController.getStatsExpandedByStats(rune_item.stats);

        foreach (StatsExpanded stats_expanded in stats_expanded_list)
        {
            doAnimateStatUp(rune_wheel_item.transform.position, stats_expanded);
        }
    }

    private void doAnimateStatUp(Vector3 global_pos, StatsExpanded stats_expanded)
    {
        // With an animation time T, the text flies for 2T/3 and the target stat label scales
        // between 1 and 1.8 with T/6 steps; T 0.9 gives a 0.6 move and 0.15 steps.
        float animation_time = CharEditAnimateConst.instance.animate_time_stats_up_by_rune;
        text_stats_value_for_animate.text = stats_expanded.string_value;

        GameObject go_text = text_stats_value_for_animate.gameObject;
        go_text.transform.position = global_pos;
        // The target is the value text of the matching stat row in the params panel.
        tk2dTextMesh stat_text = Managers.charEditPanel().params_part.getStatItemByStatsType(stats_expanded.stats_type).tkValue;
        Vector3 to_pos = stat_text.transform.position;

        float move_time = animation_time * 2 / 3;
        // The coroutines run on TweenUIResourcesManagerUI.instanse, so they keep going if this
        // panel is deactivated partway through.
        TweenUIResourcesManagerUI.instanse.StartCoroutine(TweenUI.moveDuplicate(go_text, go_text.transform.position, to_pos, move_time,0,true));

        TweenUIResourcesManagerUI.instanse.StartCoroutine(TweenUI.scaleOriginalToNewAndBack(stat_text.gameObject, 1, 1.8f, animation_time / 6, animation_time / 6, move_time));
    }

    private void onRefreshUnitRune()
    {
        // Calls setUnitHero again with the same unit, which redraws once the first draw has run,
        // then animates the params panel.
        setUnitHero(unit);

        Managers.charEditPanel().updateParamsWithAnimation();
    }



    /// <summary>
    /// Повысить цвет героя
    /// </summary>
    private void upColorLevel()
    {
        // Cleared before the model is asked, so no pending level-up shows while it runs; it is set
        // back only when colorLevelUp fails.
        can_color_level_be_up = false;
        if (!UnitsModel.canColorLevelBeUp(unit))
        {
            return;
        }
        if (UnitsModel.colorLevelUp(unit))
        {
            // Kept for the star chain, which uses it to pick the avatar star slot.
            new_color_level = unit.colorLevel;

            // Запуск анимации обкатывания рун
            float tween_time = 0;
            ui_color_group.setGroupAlpha(0, 0.25f, 0);
            for (byte i = 0; i < rune_touch_uis.Count; ++i)
            {
                // Each slot flies its rune to the star; only the last returned duration is kept,
                // and the star appears after a third of it.
                tween_time = rune_touch_uis[i].tweenResources(go_star_tween.transform.position);
            }
            StartCoroutine(TweenUI.waitAndDo(tween_time / 3, enableStar));
            Managers.audioManager().playUI(SoundUIId.HERO_LEVEL_UP);
        }
        else
        {
            can_color_level_be_up = true;
        }
    }

    private void onChangeLanguage()
    {
        btn_color_up.setName(CharEditS.COLLECT);
        btn_insert_all_runes.setName(CharEditS.INSERT_ALL_RUNES);
    }

    /// <summary>
    /// The color-up particle is removed whenever the panel is disabled.
    /// </summary>
    private void OnDisable()
    {
        particleUI.despawnParticle();
    }

    private void OnDestroy()
    {
        ClientEventManagerUnits.onRuneIsInserted -= onRuneIsInserted;
        SkyViewEventManager.onRefreshUnitRune -= onRefreshUnitRune;
        SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
    }


    // Отображаем появление звезды престижа
    private void enableStar()
    {
        go_star_tween.SetActive(true);
        // The scale tween gets tweenResourcesToHeroStars as its callback, which carries the chain
        // on.
        StartCoroutine(TweenUI.tweenScaleGameObj(go_star_tween, 0f, 1.5f, 0.2f, 0, tweenResourcesToHeroStars));
    }

    /// <summary>
    /// Перемещаем объекты звездочек на место расположения звездочек у героя
    /// </summary>
    private void tweenResourcesToHeroStars()
    {
        ui_resources_star = TweenUIResourcesManagerUI.getFreeTweenResources();
        float tween_time = 0;

        ui_resources_star.setSetting(go_star_tween, time, delay, bending, divider, -1, 1, false);

        // Star slots are zero based: a new level of 3 targets avatar star index 2.
        Vector3 to_position = Managers.charEditPanel().ava_content.getStarsInfoPos((byte)(new_color_level - 1));
        tween_time = ui_resources_star.tweenBase(1, to_position);
        // Скрываем объект престижа
        go_star_tween.SetActive(false);

        // The avatar is updated halfway through the star's flight.
        StartCoroutine(TweenUI.waitAndDo(tween_time / 2, tuneStarInAva));
    }

    /// <summary>
    /// Отображение звездочек в окне аватар
    /// </summary>
    private void tuneStarInAva()
    {
        Managers.audioManager().playUI(SoundUIId.UI_NEW_COLOR_STAR);

        // The avatar stars are retuned only if the unit's level has not changed since upColorLevel
        // stored it.
        if (new_color_level == unit.colorLevel)
        {
            Managers.charEditPanel().ava_content.tuneStarsInfo(unit.colorLevel);
        }

        // This event also reaches this panel's own onRefreshUnitRune, which redraws the slots for
        // the new level before the fade-in starts again.
        SkyViewEventManager.onRefreshUnitRune();
        fluently_visible.OnStartAnimate(CharEditAnimateConst.instance.interval_appearance_of_objects_at_change_tabs);
    }

    /// <summary>
    /// Получить кнопку поднятия цвета героя
    /// </summary>
    public ButtonScript getBtnColorUp
    {
        get
        {
            return btn_color_up;
        }
    }

    /// <summary>
    /// Получить кнопку Вставить все доступные руны
    /// </summary>
    public ButtonScript getBtnInsertAllRunes
    {
        get
        {
            return btn_insert_all_runes;
        }
    }

    private ParticleUIBase particleUI
    {
        get
        {
            if (particle_ui == null)
            {
                // Looked up under the color-up button on first use.
                particle_ui = getBtnColorUp.transform.Find("ParticleRoot").GetComponent<ParticleUIBase>();
            }
            return particle_ui;
        }
    }

    public RunesPartTutorial tutorial()
    {
        if (runes_part_tutorial == null)
        {
            // Created on demand as a component on this GameObject and reused while it exists.
            runes_part_tutorial = gameObject.AddComponent<RunesPartTutorial>();
        }
        return runes_part_tutorial;
    }

    public void removeTutorial()
    {
        if (runes_part_tutorial == null)
        {
            return;
        }

        // Disabled before Destroy so the tutorial's OnDisable removes its handlers at once; Unity
        // carries out Destroy only after the current update.
        runes_part_tutorial.enabled = false;
        Destroy(runes_part_tutorial);
        runes_part_tutorial = null;
    }
}
