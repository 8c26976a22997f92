using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the dialogs, from the "Dlg" pool.
/// </summary>
public class DlgManager : SingletonMonoBehaviour<DlgManager>
{
    readonly List<DlgBase> opened_dlgs = new List<DlgBase>();

    void Awake()
    {
        SkyViewEventManager.closeDlg += dlg => opened_dlgs.Remove(dlg);
    }

    T addDlg<T>() where T : DlgBase
    {
        Dbg.logFormat("DlgManager.addDlg<{0}>()", typeof(T).Name);
        T dlg = PoolManager.Pools["Dlg"].Spawn((GameObject)Resources.Load("Dlg/" + typeof(T).Name)).GetComponent<T>();
        opened_dlgs.Add(dlg);
        SkyViewEventManager.onAddDlg();
        return dlg;
    }

    public bool AnyDlgOpened
    {
        get { return opened_dlgs.Count > 0; }
    }

    public void CloseAllDlg()
    {
        foreach (DlgBase dlg in opened_dlgs.ToArray())
            dlg.closeDlg();
    }

    public void AddDlgHallOfGlory()
    {
        addDlg<DlgHallOfGlory>();
    }

    public void addDlgPost()
    {
        addDlg<DlgPost>();
    }

    public void addDlgPrizeCalendar()
    {
        addDlg<DlgPrizeCalendar>();
    }

    public void addDlgDailyQuestInfo()
    {
        addDlg<DlgDailyQuestInfo>().init();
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

    /// <summary>
    /// The prefab is missing; its blank stand-in gets once what DlgChat finds in it: the messages' grid,
    /// the rows of the persons of a message and of the draft (the author or the private target and
    /// four mentions), and its two menus hidden.
    /// </summary>
    public void addDlgChat()
    {
        Transform prefab = ((GameObject)Resources.Load("Dlg/DlgChat")).transform;
        if (prefab.childCount == 0)
        {
            prefab.Find("ContentDlg/ScrollRectMessages/contentContainer").gameObject.AddComponent<ChatMessagesGrid>();
            for (int i = 1; i <= 5; ++i)
                foreach (string rows in new[] { "go_mentioned_persons/Person ", "go_mentioned_persons_in_sending_message/Person " })
                {
                    GameObject go_row = prefab.Find(rows + i).gameObject;
                    go_row.AddComponent<RectTransform>();
                    go_row.AddComponent<ChatMentionedPersonElementUI>();
                }
            prefab.Find("go_selected_message_menu").gameObject.SetActive(false);
            prefab.Find("go_channel_select_menu").gameObject.SetActive(false);
        }
        addDlg<DlgChat>();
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
