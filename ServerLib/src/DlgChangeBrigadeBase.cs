/*
 * Drag-and-drop editor for a team of heroes, built from brigade slots (brigade_acbs, paired by
 * index with brigade_uhs) and a scrollable reserve list (reserve_acbs, paired with reserve_uhs). A
 * press on an avatar goes through onDownAcb, which finds the list and index, and then into the
 * down coroutine. Once the finger moves far enough, startDragging shows a floating avatar, and the
 * drag coroutine moves it each frame while findTarget picks a slot or the reserve area. On
 * release, stopDragging applies changeBrigade or putToReserve, which update both lists, redraw
 * avatars and recompute team power. Subclasses supply draw, which runs on every enable, and the OK
 * handler, and can change how avatars are drawn, sorted or filtered.
 */
using System;
using System.Reflection;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class DlgChangeBrigadeBase : DlgBase
{
    private HeroAvaUI drag_ava;
    private DragPositionComponent drag_component;

    protected tk2dTextMesh tm_team_name;
    protected tk2dTextMesh tm_brigade_empty;
    [SerializeField]
    private GameObject reserve_acb_prefab;
    private tk2dUIScrollableArea scroll_reserve;
    private GridLayout gl_content;
    private tk2dSlicedSprite highlight_reserve;

    /// <summary>
    /// Only grows: setReserve adds prefab instances when heroes outnumber them, and hides surplus
    /// rows instead of destroying them.
    /// </summary>
    protected List<AvaContentBase> reserve_acbs = new List<AvaContentBase>();
    protected List<UnitHero> reserve_uhs;
    protected BrigadeSet brigade_set = new BrigadeSet();
    /// <summary>
    /// Slot order follows GetComponentsInChildren; index i here matches brigade_uhs[i] and
    /// brigade_melee_state[i].
    /// </summary>
    protected AvaContentBase[] brigade_acbs;
    protected UnitHero[] brigade_uhs;
    private PowerStatsUI def_power_stats;

    private Vector2 scroll_pos = Vector2.zero;
    private Vector2 scroll_dim = Vector2.zero;

    /// <summary>
    /// Slot currently under the dragged avatar, or NO_TARGET_TEAM_INDEX when there is none.
    /// </summary>
    private int target_team_index = NO_TARGET_TEAM_INDEX;
    private const int NO_TARGET_TEAM_INDEX = -1;
    private AvaContentBase down_acb;
    protected UnitHero down_uh;
    /// <summary>
    /// Index into brigade_acbs when is_down_acb_team_acb is true, otherwise into reserve_acbs and
    /// reserve_uhs.
    /// </summary>
    private int down_index;
		
    private float min_dist_to_change_acb;
    private float min_drag_dist;
    private bool is_drag_into_reserve = false;
    private bool is_scrollable = true;

    protected bool is_down_acb_team_acb;

    protected abstract void draw();
    protected abstract void onBtnClickOk();

    protected override void Awake()
    {
        brigade_acbs = transform.Find("ContentDlg/TeamContent").GetComponentsInChildren<AvaContentBase>();
        tm_team_name = transform.Find("ContentDlg/TeamContent/TextTeamName").GetComponent<tk2dTextMesh>();
        def_power_stats = this.GetComponentInChildren<PowerStatsUI>();

        scroll_reserve = transform.Find("ContentDlg/ReserveContent").GetComponent<tk2dUIScrollableArea>();
        gl_content = scroll_reserve.contentContainer.GetComponent<GridLayout>();
        tm_brigade_empty = scroll_reserve.transform.Find("Background/TextNoHero").GetComponent<tk2dTextMesh>();
        highlight_reserve = scroll_reserve.transform.Find("Background/HighLight").GetComponent<tk2dSlicedSprite>();
        
        drag_ava = transform.Find("ContentDlg/HeroAva").GetComponent<HeroAvaUI>();
        drag_component = drag_ava.gameObject.AddComponent<DragPositionComponent>();

        btn_ok.action_click += onBtnClickOk;

        foreach (var acb in brigade_acbs)
            acb.GetComponent<DownPositionComponent>().onDown += onDownAcb;

        brigade_uhs = new UnitHero[brigade_acbs.Length];
        tk2dSlicedSprite drag_sprite = drag_component.GetComponent<tk2dSlicedSprite>();
        // Half the drag sprite's width scaled by the first slot's scale, plus half that width
        // scaled by the drag sprite's own scale. For example, width 100, slot scale 1 and drag
        // scale 1.2 give 50 + 60 = 110, the reach on each axis within which a slot can be
        // targeted.
        min_dist_to_change_acb = drag_sprite.dimensions.x * brigade_acbs[0].transform.localScale.x / 2f
                               + drag_sprite.dimensions.x * drag_sprite.transform.localScale.x / 2;
		
        // Movement needed before a press becomes a drag: a tenth of the screen DPI, but at least
        // 8. For example, 160 dpi gives 16, and a reported dpi of 0 gives 8.
        min_drag_dist = Mathf.Max(8f, Screen.dpi / 10f);

        // Centre and half-size of the reserve highlight, which findTarget uses as the box a
        // brigade hero is dropped into to return it to the reserve.
        scroll_pos = highlight_reserve.transform.position;
        scroll_dim = highlight_reserve.GetComponent<tk2dSlicedSprite>().dimensions * 0.5f;
        drag_component.gameObject.SetActive(false);

        // Called last so that the base Awake's onChangeLanguage call sees the fields found above.
        base.Awake();
    }

    protected virtual void OnEnable()
    {
        draw();
    }

    protected virtual void OnDisable()
    {
        // Clears glows, the highlight and the floating avatar, so a drag cut off by disabling
        // leaves nothing showing on the next enable.
        resetDragComponents();
    }

    /// <summary>
    /// Needs reserve_uhs to be set by the subclass. Matches the number of reserve rows to the hero
    /// count, then lays the rows out and, after sorting, draws hero i into row i; row objects are
    /// reused across calls.
    /// </summary>
    protected void setReserve()
    {
        if (gl_content.child_list.Count < reserve_uhs.Count)
        {
            for (int i = gl_content.child_list.Count; i < reserve_uhs.Count; ++i)
            {
                GameObject go = Instantiate(reserve_acb_prefab) as GameObject;
                go.transform.SetParent(scroll_reserve.contentContainer.transform, false);
                go.GetComponent<DownPositionComponent>().onDown += onDownAcb;
                LayersManager.changeSortingLayer(go, sorting_layer_name);
                AvaContentBase acb = go.GetComponent<AvaContentBase>();
                acb.init(true, true);
                reserve_acbs.Add(acb);
            }
        }
        else if (gl_content.child_list.Count > reserve_uhs.Count)
        {
            for (int i = reserve_uhs.Count; i < gl_content.child_list.Count; ++i)
                gl_content.child_list[i].gameObject.SetActive(false);
        }

        // With no heroes, only the empty-reserve text shows; surplus rows were already hidden
        // above.
        if (reserve_uhs.Count <= 0)
        {
            tm_brigade_empty.gameObject.SetActive(true);
            return;
        }

        tm_brigade_empty.gameObject.SetActive(false);
        gl_content.updatePos();
        gl_content.setContentLength(scroll_reserve, reserve_uhs.Count);
        // A reserve that fits on screen cannot scroll, so down starts a drag on movement in any
        // direction.
        is_scrollable = scroll_reserve.ContentLength > scroll_reserve.VisibleAreaLength;
        sortReserve();
        for (int i = 0; i < reserve_uhs.Count; ++i)
        {
            drawAvaContentBase(reserve_acbs[i], reserve_uhs[i]);
            gl_content.child_list[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Orders heroes by totalPower, highest first: powers 5, 9, 2 become 9, 5, 2.
    /// </summary>
    protected virtual void sortReserve()
    {
        reserve_uhs.Sort((UnitHero x,UnitHero y) => y.totalPower.CompareTo(x.totalPower));
    }

    /// <summary>
    /// Copies the given set, then fills slot i from the i-th barrack id. Ids that cannot fight, or
    /// that have no matching hero in GlobalCache.p_viewer, leave the slot empty and its avatar
    /// inactive.
    /// </summary>
    protected void setBrigade(BrigadeSet brigade_set)
    {
        this.brigade_set.setBrigade(brigade_set);

        BarrackItemId[] barrack_ids = this.brigade_set.asArray();
        for (int i = 0; i < brigade_acbs.Length; ++i)
        {
            if (canBarrackItemIdFight(barrack_ids[i]))
            {
                UnitHero uh = GlobalCache.p_viewer.findUnitByBarrackId(barrack_ids[i]);
                if (uh == null)
                {
                    Dbg.logErr("{0} BarrackItemId {1} has no UnitHero, uh == null ", MethodBase.GetCurrentMethod().Name, barrack_ids[i]);
                    brigade_uhs[i] = null;
                    brigade_acbs[i].setNotActive();
                }
                else
                {
                    brigade_uhs[i] = uh;
                    drawAvaContentBase(brigade_acbs[i], uh);
                }
            }
            else
            {
                brigade_uhs[i] = null;
                brigade_acbs[i].setNotActive();
            }
        }

        drawTeamPower();
    }

    /// <summary>
    /// By default any id except NO_HERO_ID may occupy a slot; subclasses can narrow this.
    /// </summary>
    protected virtual bool canBarrackItemIdFight(BarrackItemId barrack_item_id)
    {
        return barrack_item_id != BarrackItemId.NO_HERO_ID;
    }

    /// <summary>
    /// The default only resets the avatar and ignores uh; subclasses override it to show the hero.
    /// </summary>
    protected virtual void drawAvaContentBase(AvaContentBase acb, UnitHero uh)
    {
        acb.init(true, true);
    }

    /// <summary>
    /// Sums totalPower as a ulong over occupied slots only and shows the result in the power stats
    /// panel.
    /// </summary>
    private void drawTeamPower()
    {
        ulong team_power = 0;

        foreach (var uh in brigade_uhs)
            if (uh != null) team_power += uh.totalPower;

        def_power_stats.initPowerStats(DialogsS.DLG_PREPARE_BATTLE_TEAM_POWER_TITLE, string.Format("{0}", team_power));
    }

    /// <summary>
    /// Finds by reference whether the pressed avatar is a brigade slot or a reserve row, and
    /// records its index and hero. Pressing an empty slot starts nothing.
    /// </summary>
    private void onDownAcb(DownPositionComponent dp_component, Vector2 screen_finger_pos, Vector2 object_finger_pos)
    {
        down_acb = dp_component.GetComponent<AvaContentBase>();

        is_down_acb_team_acb = Array.Exists(brigade_acbs, team_acb => team_acb == down_acb);

        if (is_down_acb_team_acb)
        {
            down_index = Array.IndexOf(brigade_acbs, down_acb);
            down_uh = brigade_uhs[down_index];
        }
        else
        {
            down_index = reserve_acbs.IndexOf(down_acb);
            down_uh = reserve_uhs[down_index];
        }

        if (down_uh == null)
            return;

        StartCoroutine(down(screen_finger_pos, object_finger_pos));
    }

    /// <summary>
    /// Waits frame by frame while the finger is held. Movement under min_drag_dist keeps it
    /// waiting, and releasing before that point only removes the press glow. Past it, a brigade
    /// hero always starts a drag and lights the reserve highlight. A reserve hero starts a drag if
    /// the reserve cannot scroll, or if the motion is more horizontal than vertical, which also
    /// turns off scrolling for the drag. Mostly vertical motion ends the coroutine without a drag,
    /// leaving the gesture to the scroll area.
    /// </summary>
    protected virtual IEnumerator down(Vector2 screen_finger_pos, Vector2 object_finger_pos)
    {
        down_acb.setEnableGlow(true, HeroAvaGlowMode.PRESS);

        while (MyInput.isDown())
        {
            yield return null;

            Vector3 cur_finger_pos = MyInput.getPosition();
            float dist = Vector2.Distance(cur_finger_pos, screen_finger_pos);

            if (Mathf.Abs(dist) < min_drag_dist)
                continue;

            down_acb.setEnableGlow(false, HeroAvaGlowMode.NONE);

            if (is_down_acb_team_acb)
            {
                highlight_reserve.gameObject.SetActive(true);
                highlight_reserve.color = CommonFuncsView.hexToColor("FFFFFFFF");
                startDragging(object_finger_pos);
            }
            else if (!is_scrollable)
            {
                startDragging(object_finger_pos);
            }
            else
            {
                float dist_x = Mathf.Abs(cur_finger_pos.x - screen_finger_pos.x);
                float dist_y = Mathf.Abs(cur_finger_pos.y - screen_finger_pos.y);
                if (dist_x > dist_y)
                {
                    scroll_reserve.enabled = false;
                    startDragging(object_finger_pos);
                }
            }
            yield break;
        }

        down_acb.setEnableGlow(false, HeroAvaGlowMode.NONE);
        yield return null;
    }

    private void startDragging(Vector2 object_finger_pos)
    {
        Managers.audioManager().playUI(SoundUIId.DRAG_HERO);
        // Dims the source avatar and shows the floating one with the same hero and scale, then
        // glows every slot the hero could be dropped into.
        down_acb.setAvaColor(false);
        drag_ava.initAva(down_uh.barrackItemId);
        drag_component.gameObject.SetActive(true);
        drag_component.init(object_finger_pos, down_acb.transform.localScale.x);

        for (int i = 0; i < brigade_acbs.Length; ++i)
            if (isDownUhMeleeAsInBrigade(i))
                brigade_acbs[i].setEnableGlow(true, HeroAvaGlowMode.BOUGHT);

        StartCoroutine(drag());
    }

    /// <summary>
    /// Moves the floating avatar and re-evaluates the target each frame. On release it resets the
    /// input touch state and applies the drop.
    /// </summary>
    private IEnumerator drag()
    {
        while (MyInput.isDown())
        {
            drag_component.updatePosition();
            findTarget();

            yield return null;
        }

        MyInput.resetTouch();
        stopDragging();

        yield return null;
    }

    private void findTarget()
    {
        Vector2 cur_finger_pos = (Vector2) drag_component.transform.position;
        // The reserve box is tested only for drags that began in the brigade, and it takes
        // priority over any slot.
        if (is_down_acb_team_acb && Mathf.Abs(scroll_pos.x - cur_finger_pos.x) < scroll_dim.x
                                 && Mathf.Abs(scroll_pos.y - cur_finger_pos.y) < scroll_dim.y)
        {
            // The flag makes the colour change, target clear and sound happen once, on entering
            // the box, rather than every frame.
            if (!is_drag_into_reserve)
            {
                is_drag_into_reserve = true;
                noTeamTarget();
                highlight_reserve.gameObject.SetActive(true);
                highlight_reserve.color = CommonFuncsView.hexToColor("00FFFFFF");
                Managers.audioManager().playUI(SoundUIId.CLICK_HERO_01);
            }
            return;
        }
        else
        {
            is_drag_into_reserve = false;
            highlight_reserve.color = CommonFuncsView.hexToColor("FFFFFFFF");
        }
        int new_team_target_index = NO_TARGET_TEAM_INDEX;
        float min_dist = float.MaxValue;
        // Among eligible slots within min_dist_to_change_acb on both axes, picks the nearest by
        // straight-line distance.
        for (int i = 0; i < brigade_acbs.Length; ++i)
        {
            Vector3 acb_pos = brigade_acbs[i].transform.position;
            if (!isDownUhMeleeAsInBrigade(i))
                continue;

            if (Mathf.Abs(cur_finger_pos.x - acb_pos.x) > min_dist_to_change_acb
             || Mathf.Abs(cur_finger_pos.y - acb_pos.y) > min_dist_to_change_acb)
              continue;
				
            float dist = Vector2.Distance(cur_finger_pos, acb_pos);
            if (min_dist > dist)
            {
                new_team_target_index = i;
                min_dist = dist;
            }
        }

        if (new_team_target_index == NO_TARGET_TEAM_INDEX)
            noTeamTarget();
        else
        {
            // The sound plays only when the target changes, not while hovering over the same slot.
            if (target_team_index != new_team_target_index)
            {
                setNewTeamTarget(new_team_target_index);
                Managers.audioManager().playUI(SoundUIId.CLICK_HERO_01);
            }
        }
    }

    /// <summary>
    /// Returns the previous target's glow to the eligible glow or turns it off, undoing the hit
    /// glow set by setNewTeamTarget.
    /// </summary>
    private void setLastTeamTarget()
    {
        if (target_team_index != NO_TARGET_TEAM_INDEX)
        {
            if (isDownUhMeleeAsInBrigade(target_team_index))
                brigade_acbs[target_team_index].setEnableGlow(true, HeroAvaGlowMode.BOUGHT);
            else
                brigade_acbs[target_team_index].setEnableGlow(false, HeroAvaGlowMode.NONE);
        }
    }

    private void noTeamTarget()
    {
        setLastTeamTarget();
        target_team_index = NO_TARGET_TEAM_INDEX;
    }

    private void setNewTeamTarget(int new_team_target_index)
    {
        setLastTeamTarget();
        target_team_index = new_team_target_index;
        brigade_acbs[target_team_index].setEnableGlow(true, HeroAvaGlowMode.TARGET_HIT);
    }

    /// <summary>
    /// The reset runs first, so glows and the highlight are cleared before the lists change. With
    /// no slot target and the avatar outside the reserve box, nothing moves.
    /// </summary>
    private void stopDragging()
    {
        resetDragComponents();
        if (target_team_index != NO_TARGET_TEAM_INDEX)
            changeBrigade();
        else if (is_drag_into_reserve)
            putToReserve();
    }

    private void resetDragComponents()
    {
        if (down_acb != null) 
            down_acb.setAvaColor(true);

        highlight_reserve.gameObject.SetActive(false);
        scroll_reserve.enabled = true;
        Array.ForEach(brigade_acbs, x => x.setEnableGlow(false, HeroAvaGlowMode.NONE));
        drag_component.gameObject.SetActive(false);
    }

    /// <summary>
    /// Swaps heroes: the target slot gets the dragged hero, and its former hero uh (read before the
    /// overwrite near the end) goes to the source slot, or to the reserve when the drag came from
    /// there. For example, dragging B from the reserve onto a slot holding A leaves B in the slot
    /// and A in the reserve. An empty target leaves the source slot inactive.
    /// </summary>
    protected virtual void changeBrigade()
    {
        Managers.audioManager().playUI(SoundUIId.DROP_HERO);

        UnitHero uh = brigade_uhs[target_team_index];
        drawAvaContentBase(brigade_acbs[target_team_index], down_uh);
        if (is_down_acb_team_acb)
        {
            if (uh != null)
                drawAvaContentBase(down_acb, uh);
            else
                down_acb.setNotActive();

            brigade_uhs[down_index] = uh;
        }
        else
        {
            if (uh != null)
                reserve_uhs.Add(uh);

            reserve_uhs.Remove(down_uh);
            setReserve();
        }

        brigade_uhs[target_team_index] = down_uh;

        target_team_index = NO_TARGET_TEAM_INDEX;
        drawTeamPower();
    }

    /// <summary>
    /// Reached only for drags from the brigade, so down_index is a slot index; the hero is added to
    /// the reserve and its slot is emptied.
    /// </summary>
    protected virtual void putToReserve()
    {
        Managers.audioManager().playUI(SoundUIId.DROP_HERO);

        reserve_uhs.Add(down_uh);
        brigade_uhs[down_index] = null;
        down_acb.setNotActive();
        setReserve();
        is_drag_into_reserve = false;
        drawTeamPower();
    }

    /// <summary>
    /// One flag per slot: the first three slots take melee heroes, the last two take non-melee
    /// heroes.
    /// </summary>
    protected static readonly bool[] brigade_melee_state = new[]{true, true, true, false, false};

    /// <summary>
    /// A slot is a drop target when it does not already hold the dragged hero and its melee flag
    /// matches the hero's; down_uh must be set.
    /// </summary>
    protected bool isDownUhMeleeAsInBrigade(int index)
    {
        return brigade_uhs[index] != down_uh && brigade_melee_state[index] == down_uh.isMelee;
    }
}
