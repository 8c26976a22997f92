/*
 * Drives one rune slot of the hero's rune panel. init looks up the rune, shows it in color when
 * the unit already has it inserted and in grayscale otherwise, and works out can_insert_rune,
 * which sets the sign icon and the frame sprite. A click opens the rune item dialog for this slot
 * unless a tip is open. setEnableRune plays the insertion effect, and tweenResources flies the
 * rune out of the slot and returns the tween time. The particle component is found lazily under
 * the ParticleRoot child.
 */
using System.Collections.Generic;
using UnityEngine;

public class RuneTouchUI : MonoBehaviour
{
    private RuneItemUI rune_item_ui;
    private SignIconUI sign_icon;
    private tk2dSlicedSprite spr_fon;
    private UnitHero unit;
    private RuneItem rune_item;
    private RuneItemId rune_item_id;
    private byte runeset_idx;

    private bool can_insert_rune;

    private ParticleUIBase particle_ui;

    void Awake()
    {
        // Passing true also finds components on inactive children; the click handler is attached
        // once, here.
        rune_item_ui = GetComponentInChildren<RuneItemUI>(true);
        sign_icon = GetComponentInChildren<SignIconUI>(true);
        spr_fon = transform.Find("FonSlot").GetComponent<tk2dSlicedSprite>();
        GetComponentInChildren<tk2dUIItem>(true).OnClick += onClickRune;
    }

    public void init(UnitHero unit, RuneItemId rune_item_id, byte runeset_idx)
    {
        this.unit = unit;
        this.rune_item_id = rune_item_id;
        this.runeset_idx = runeset_idx;

        rune_item = GlobalCache.getRuneItem(rune_item_id);

        // Reset first, so an inserted slot reports false from isCanInsertRune even if an earlier
        // init set it true.
        can_insert_rune = false;
        rune_item_ui.gameObject.SetActive(true);
        rune_item_ui.initRuneItem(rune_item);
        // Когда руна установлена
        if (UnitsModel.isRuneInserted(unit, runeset_idx))
        {
            rune_item_ui.setRuneGrayscale(false);
            sign_icon.initSignIcon(false);
            drawBlueFrame(false);
        }
        else
        {
            rune_item_ui.setRuneGrayscale(true);
			// Доступна ли руна в соответствии с необходимым уровнем героя
			bool is_enough_unit_level = UnitsModel.isEnoughUnitLevelForRune(unit.getLevel, rune_item_id);
            // Insertable when the viewer owns at least one of this rune and the hero level is high
            // enough.
            can_insert_rune = GlobalCache.p_viewer.hasRunes(rune_item_id, 1) && is_enough_unit_level;
            if (!can_insert_rune)
            {
                // Otherwise the rune still counts if it can be collected, checked with a new empty
                // dictionary; the level rule still applies.
                can_insert_rune = RuneModel.hasRuneCntOrCanBeCollectedCnt(
                    new Dictionary<RuneItemId, int>(), rune_item_id, 1, GlobalCache.p_viewer) && is_enough_unit_level;
            }

            sign_icon.initSignIcon(can_insert_rune);
            drawBlueFrame(can_insert_rune);
        }

        
    }

    private void drawBlueFrame(bool is_blue_frame)
    {
        // The fon_slot_2 sprite marks a slot whose rune can be inserted.
        Managers.spriteHelper().setSpriteRuneLit(spr_fon, is_blue_frame ? "fon_slot_2" : "fon_slot");
    }

    public bool isCanInsertRune
    {
        get
        {
            return can_insert_rune;
        }
    }

    public RuneItemId runeItemId
    {
        get 
        {
            return rune_item_id;
        }
    }

    public void setEnableRune()
    {
        rune_item_ui.setEnableRune(0.25f,0);
        particleUI.spawnParticle(ParticleUIIds.RUNE_INSERT, "SceneLayer", 2f);
    }

    #region event handlers
    private void onClickRune()
    {
        // Clicks are ignored while any tip is open; the dialog gets this slot's index and unit as
        // well as the rune.
        if (Managers.tipManager().AnyTipOpened)
        {
            return;
        }
        Managers.dlgManager().addDlgRuneItem(rune_item, runeset_idx, unit);
    }
    #endregion

    private void OnDisable()
    {
        particleUI.despawnParticle();
    }

    #region tweens

    /// <summary>
    /// Анимация перемещения руны из слота к указанной позиции
    /// </summary>
    /// <param name="to_pos">Позиция для перемещения</param>
    /// <returns></returns>
    public float tweenResources(Vector3 to_pos)
    {
        // The slot's rune view is hidden and a pooled TweenUIResources animates from it toward
        // to_pos; RunesPartUI.upColorLevel uses the returned duration to time the star.
        TweenUIResources ui_resources = TweenUIResourcesManagerUI.getFreeTweenResources();
        rune_item_ui.gameObject.SetActive(false);
        ui_resources.setSetting(rune_item_ui.gameObject,0.5f,0,0.1f, -2,0.75f);
        return ui_resources.tweenRune(1, rune_item,to_pos);
    }
    #endregion

    private ParticleUIBase particleUI
    {
        get
        {
            // Looked up on first use, so OnDisable finds the ParticleRoot child even if nothing
            // was spawned.
            if (particle_ui == null)
            {
                particle_ui = transform.Find("ParticleRoot").GetComponent<ParticleUIBase>();
            }
            return particle_ui;
        }
    }
}
