using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the dialogs, from the "Dlg" pool.
/// </summary>
public class DlgManager : SingletonMonoBehaviour<DlgManager>
{
    T addDlg<T>() where T : DlgBase
    {
        Dbg.logFormat("DlgManager.addDlg<{0}>()", typeof(T).Name);
        return PoolManager.Pools["Dlg"].Spawn((GameObject)Resources.Load("Dlg/" + typeof(T).Name)).GetComponent<T>();
    }

    public void addDlgError(string title, string message, string btn_name, Action action_click, bool show_choose_server_btn)
    {
        addDlg<DlgError>().initDlgError(title, message, btn_name, action_click, show_choose_server_btn);
    }

    public void addDlgChooseServer(List<ServerInfo> server_infos)
    {
        addDlg<DlgChooseServer>().init(server_infos);
    }

    public void addDlgHelpItems(HelpChapterId chapter_id, HelpItemId help_item_id, bool from_help_chapters = false)
    {
        Dbg.logFormat("DlgManager.addDlgHelpItems( {0}, {1}, from_help_chapters {2} )", chapter_id, help_item_id, from_help_chapters);
        addDlg<DlgHelpItems>().init(chapter_id, help_item_id);
    }

    // Hero screen (issue 9): the dialogs it opens; the tutorial hears of each.
    T addDlgShown<T>() where T : DlgBase
    {
        T dlg = addDlg<T>();
        SkyViewEventManager.openDlg(dlg);
        return dlg;
    }

    public void addDlgRuneItem(RuneItem rune_item, byte runeset_idx, UnitHero unit)
    {
        DlgRuneItem dlg = addDlg<DlgRuneItem>();
        dlg.init(rune_item, runeset_idx, unit);
        SkyViewEventManager.openDlg(dlg);
    }

    public void addDlgFindSoul(BarrackItemId barrack_item_id)
    {
        addDlgShown<DlgFindSoul>().init(barrack_item_id);
    }

    public void addDlgBuySkillPoints()
    {
        addDlgShown<DlgBuySkillPoints>();
    }

    public void AddDlgNeedMoney(int gold, int crystals, bool is_for_gold)
    {
        addDlgShown<DlgNeedMoney>().initNeedMoney(gold, crystals, is_for_gold);
    }

    public void AddDlgNeedVip(byte vip_level, string subtitle, DlgNeedMoney.VipDlgId vip_dlg_id)
    {
        addDlgShown<DlgNeedMoney>().initNeedVip(vip_level, subtitle, vip_dlg_id);
    }
}
