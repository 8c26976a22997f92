/*
 * Shows one rune for a hero's rune slot and offers at most one action: inserting the rune or
 * assembling it. init stores the rune, slot index and hero for the button handlers and lists the
 * stats. It also computes both flags, which set the buttons' visibility and are exposed through
 * canInsertRune and canCollectRune.
 */
using System.Collections.Generic;

/// <summary>
/// A rune's info: its stats, and the buttons that insert it into the hero's slot or collect it from
/// its parts.
/// </summary>
public class DlgRuneItem : DlgBase
{
    public ButtonScript buttonPutOn;
    public ButtonScript buttonCollect;
    public tk2dTextMesh txt_stats;

    private RuneItem rune_item;
    private byte runeset_idx;
    private UnitHero unit;
    private bool can_insert_rune;
    private bool can_collect_rune;

    protected override void Awake()
    {
        buttonPutOn.action_click += putOn;
        buttonCollect.action_click += collect;
        base.Awake();
    }

    public void init(RuneItem rune_item, byte runeset_idx, UnitHero unit)
    {
        this.rune_item = rune_item;
        this.runeset_idx = runeset_idx;
        this.unit = unit;
        setTitle(rune_item.rune_item_id.ToString());
        List<string> lines = new List<string>();
        foreach (StatsExpanded stat in StatsController.getStatsExpandedByStats(rune_item.stats))
            lines.Add(stat.title + " +" + stat.string_value);
        txt_stats.text = string.Join("\n", lines);
        // is_free needs an empty slot and a hero level high enough for the rune; without it
        // neither button shows.
        bool is_free = !UnitsModel.isRuneInserted(unit, runeset_idx) && UnitsModel.isEnoughUnitLevelForRune(unit.getLevel, rune_item.rune_item_id);
        can_insert_rune = is_free && GlobalCache.p_viewer.hasRunes(rune_item.rune_item_id, 1);
        // Collect is offered only when Put On is not. A free slot with the rune in stock shows Put
        // On; without one in stock, Collect shows only if RuneModel's check for one rune passes.
        can_collect_rune = is_free && !can_insert_rune && RuneModel.hasRuneCntOrCanBeCollectedCnt(new Dictionary<RuneItemId, int>(), rune_item.rune_item_id, 1, GlobalCache.p_viewer);
        buttonPutOn.gameObject.SetActive(can_insert_rune);
        buttonCollect.gameObject.SetActive(can_collect_rune);
    }

    public bool canInsertRune { get { return can_insert_rune; } }
    public bool canCollectRune { get { return can_collect_rune; } }

    protected override void onChangeLanguage()
    {
        buttonPutOn.setName(CharEditS.PUT_ON);
        buttonCollect.setName(CharEditS.COLLECT);
    }

    private void putOn()
    {
        ServerUnits.insertRune(unit.unit_user_id, runeset_idx);
        closeDlg();
    }

    private void collect()
    {
        ServerRunes.assembleRune(rune_item.rune_item_id, 1);
        // The dialog stays open after assembling, whereas putOn closes it.
        UIEventManager.heroInfoCollectRunes();
    }
}
