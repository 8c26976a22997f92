/*
 * Spawns dialogs from the "Dlg" pool, loading each prefab from Resources as "Dlg/" plus the
 * dialog's class name, and tracks the open ones. Each new dialog goes through addDlg, which logs,
 * spawns, records it in opened_dlgs and raises onAddDlg, while the closeDlg event takes it out
 * again. Several public methods first fill the loaded prefab with components when it has no
 * children, then spawn and initialise the dialog. addDlgShown also raises the openDlg event, for
 * the hero screen's and the bank's dialogs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the dialogs, from the "Dlg" pool.
/// </summary>
public class DlgManager : SingletonMonoBehaviour<DlgManager>
{
    /// <summary>
    /// AnyDlgOpened and CloseAllDlg read this list, and addDlgError searches it so it can reuse an
    /// open error dialog.
    /// </summary>
    readonly List<DlgBase> opened_dlgs = new List<DlgBase>();

    void Awake()
    {
        // The closeDlg event is the only removal path; List.Remove on a dialog that is not in the
        // list simply returns false.
        SkyViewEventManager.closeDlg += dlg => opened_dlgs.Remove(dlg);
    }

    T addDlg<T>() where T : DlgBase
    {
        Dbg.logFormat("DlgManager.addDlg<{0}>()", typeof(T).Name);
        // For example, DlgPost loads "Dlg/DlgPost". The spawned object must carry a T component,
        // since GetComponent returns null otherwise and every init call on it would throw.
        T dlg = PoolManager.Pools["Dlg"].Spawn((GameObject)Resources.Load("Dlg/" + typeof(T).Name)).GetComponent<T>();
        opened_dlgs.Add(dlg);
        // The event fires after the dialog is in the list, so its handlers already see
        // AnyDlgOpened as true.
        SkyViewEventManager.onAddDlg();
        return dlg;
    }

    public bool AnyDlgOpened
    {
        get { return opened_dlgs.Count > 0; }
    }

    public void CloseAllDlg()
    {
        // Iterates a copy, so closing a dialog, which can shrink opened_dlgs through the closeDlg
        // event, does not change the list being enumerated.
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
        // an error while one is shown goes to the open dialog
        DlgError dlg = opened_dlgs.Find(opened => opened is DlgError) as DlgError ?? addDlg<DlgError>();
        // Whether found or new, the dialog is initialised again, so the latest title, message,
        // button and action replace the shown ones.
        dlg.initDlgError(title, message, btn_name, action_click, show_choose_server_btn);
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
        // The chat prefab is filled here only when it has no children; a prefab with children is
        // spawned as it is.
        if (prefab.childCount == 0)
        {
            prefab.Find("ContentDlg/ScrollRectMessages/contentContainer").gameObject.AddComponent<ChatMessagesGrid>();
            // Rows are named Person 1 to Person 5 under each of the two parents, ten rows in all,
            // and each gets a RectTransform and a ChatMentionedPersonElementUI.
            for (int i = 1; i <= 5; ++i)
                foreach (string row_path in new[] { "go_mentioned_persons/Person ", "go_mentioned_persons_in_sending_message/Person " })
                {
                    GameObject go_row = prefab.Find(row_path + i).gameObject;
                    go_row.AddComponent<RectTransform>();
                    go_row.AddComponent<ChatMentionedPersonElementUI>();
                }
            prefab.Find("go_selected_message_menu").gameObject.SetActive(false);
            prefab.Find("go_channel_select_menu").gameObject.SetActive(false);
        }
        addDlg<DlgChat>();
    }

    // The hero screen's dialogs; the tutorial hears of each.
    T addDlgShown<T>() where T : DlgBase
    {
        // Differs from addDlg only in raising openDlg with the spawned dialog, so any init by the
        // caller runs after that event.
        T dlg = addDlg<T>();
        SkyViewEventManager.openDlg(dlg);
        return dlg;
    }

    public void addDlgRuneItem(RuneItem rune_item, byte runeset_idx, UnitHero unit)
    {
        // A null rune opens nothing and raises no event.
        if (rune_item == null)
            return;
        // Unlike addDlgShown, init runs before openDlg, so listeners get a dialog that already
        // holds the rune and its button states.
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

    /// <summary>
    /// Opens the same DlgNeedMoney dialog as AddDlgNeedMoney; only the init call decides whether it
    /// asks for money or for a VIP level.
    /// </summary>
    public void AddDlgNeedVip(byte vip_level, string subtitle, DlgNeedMoney.VipDlgId vip_dlg_id)
    {
        addDlgShown<DlgNeedMoney>().initNeedVip(vip_level, subtitle, vip_dlg_id);
    }

    // The battles' dialogs. A missing prefab's blank stand-in gets once the
    // components its dialog looks for among its children: the teams' slots (five each), the stars,
    // the tickets, the crusade's avatars and the reserve slot's prefab.
    static Transform battlePrefab(string dlg_name, Action<Transform> fill)
    {
        Transform prefab = ((GameObject)Resources.Load("Dlg/" + dlg_name)).transform;
        // Only a prefab with no children is filled; a prefab that has children is returned
        // unchanged.
        if (prefab.childCount == 0)
            fill(prefab);
        return prefab;
    }

    static void addSlots<T>(Transform parent, bool with_down) where T : Component
    {
        // Slots are the children Ava0 to Ava4. with_down adds a BoxCollider, which Unity needs
        // before it calls OnMouseDown, and a DownPositionComponent that reports where the press
        // began.
        for (int i = 0; i < 5; ++i)
        {
            GameObject go = parent.Find("Ava" + i).gameObject;
            go.AddComponent<T>();
            if (with_down) { go.AddComponent<BoxCollider>(); go.AddComponent<DownPositionComponent>(); }
        }
    }

    public void addDlgPrepareBattle(FightMissionDoneInfo m_state)
    {
        battlePrefab("DlgPrepareBattle", p =>
        {
            p.Find("ContentDlg/MissionStars").gameObject.AddComponent<MissionStarUI>();
            // Both teams get five AvaContentPrepareBattle slots without press handling.
            addSlots<AvaContentPrepareBattle>(p.Find("ContentDlg/ContentTeams/ContentTeam0"), false);
            addSlots<AvaContentPrepareBattle>(p.Find("ContentDlg/ContentTeams/ContentTeam1"), false);
        });
        addDlg<DlgPrepareBattle>().initPrepareBattle(m_state);
    }

    public void addDlgPrepareRaidBattle(FightMissionDoneInfo m_state)
    {
        battlePrefab("DlgPrepareRaidBattle", p => p.Find("ContentDlg/TicketAvaCount").gameObject.AddComponent<TicketAvaCountUI>());
        addDlg<DlgPrepareRaidBattle>().initPrepareRaidBattle(m_state);
    }

    public void AddDlgBattleMenu() { addDlg<DlgBattleMenu>(); }
    public void addDlgVictoryMission(BattleResult b_result) { addDlg<DlgVictoryMission>().setBattleResult(b_result); }

    public void addDlgVictoryCrusade(BattleResult b_result)
    {
        // Only the heroes' HP/MP row gets slots here: five AvaContentCrusade ones without press
        // handling.
        battlePrefab("DlgVictoryCrusade", p => addSlots<AvaContentCrusade>(p.Find("ContentDlg/ContentHeroHpMp/HeroHpMp"), false));
        addDlg<DlgVictoryCrusade>().setBattleResult(b_result);
    }

    public void addDlgVictoryRaid(List<BattleResult> battle_results, List<List<TaskAwardBase>> raid_awards)
    {
        addDlg<DlgVictoryRaidMission>().setBattleResults(battle_results, raid_awards);
    }

    public void addDlgAwardPassedMission(MissionId mission_id, byte stars, int crystals) { addDlg<DlgAwardPassedMission>().init(mission_id, stars, crystals); }
    public void addDlgCrusadeEnd(bool is_defeated) { addDlg<DlgCrusadeEnd>().initCrusadeCompleted(is_defeated); }
    public void addDlgBossPrize(byte bosses_won_count) { addDlg<DlgBossPrize>().initBossPrize(bosses_won_count); }
    public void addDlgBossRules() { addDlg<DlgBossRules>(); }

    public void addDlgChangeCrusadeBrigade()
    {
        battlePrefab("DlgChangeCrusadeBrigade", p =>
        {
            // Team slots take presses so they can be dragged, and the reserve becomes a GridLayout
            // inside a scrollable area.
            addSlots<AvaContentCrusade>(p.Find("ContentDlg/TeamContent"), true);
            p.Find("ContentDlg/ReserveContent/contentContainer").gameObject.AddComponent<GridLayout>();
            p.Find("ContentDlg/ReserveContent").gameObject.AddComponent<tk2dUIScrollableArea>();
            // Where a drag finds its drop: the team's slots side by side, the reserve below them, and
            // the sizes of the reserve's highlight and of the dragged avatar.
            for (int i = 0; i < 5; ++i)
                p.Find("ContentDlg/TeamContent/Ava" + i).localPosition = new Vector3(100f * i, 0f, 0f);
            p.Find("ContentDlg/ReserveContent").localPosition = new Vector3(0f, -300f, 0f);
            p.Find("ContentDlg/ReserveContent/Background/HighLight").gameObject.AddComponent<tk2dSlicedSprite>().dimensions = new Vector2(500f, 200f);
            p.Find("ContentDlg/HeroAva").gameObject.AddComponent<tk2dSlicedSprite>().dimensions = new Vector2(80f, 80f);
            // The reserve avatar prefab gets the same press handling as the team slots.
            GameObject reserve = (GameObject)Resources.Load("Dlg/reserve_acb");
            reserve.AddComponent<AvaContentCrusade>();
            reserve.AddComponent<BoxCollider>();
            reserve.AddComponent<DownPositionComponent>();
            // The reserve prefab is written into reserve_acb_prefab, a non-public instance field
            // declared on DlgChangeBrigadeBase, on a DlgChangeCrusadeBrigade added to this prefab.
            // GetField returns null if that field is renamed, and SetValue then throws.
            typeof(DlgChangeBrigadeBase).GetField("reserve_acb_prefab", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(p.gameObject.AddComponent<DlgChangeCrusadeBrigade>(), reserve);
        });
        addDlg<DlgChangeCrusadeBrigade>();
    }

    /// <summary>
    /// Hides the dialogs to go to another place.
    /// </summary>
    public void hideAllDlg() { CloseAllDlg(); }
    // The bank's dialogs. Their prefabs are missing; each blank stand-in gets once
    // what its dialog finds in it: the offers' tabs and items (the items a dialog does not fill
    // name their product), the arrows that page through them, the goods' rows and the heroes.
    static Transform bankPrefab(string name, out bool is_new)
    {
        Transform prefab = ((GameObject)Resources.Load("Dlg/" + name)).transform;
        // is_new is true when the prefab has no children; each caller fills the prefab only then,
        // with steps of its own.
        is_new = prefab.childCount == 0;
        return prefab;
    }

    static void addPagingItem(Transform prefab, string path, string method_name)
    {
        // A click on the item sends method_name as a message to the dialog prefab's root object;
        // for example, NextItem calls showNextTab.
        tk2dUIItem item = prefab.Find(path).gameObject.AddComponent<tk2dUIItem>();
        item.sendMessageTarget = prefab.gameObject;
        item.SendMessageOnClickMethodName = method_name;
    }

    static void addOffers(Transform prefab, string tab, params ProductId[] product_ids)
    {
        // Offer i is the child named "Offer" + i under tab and gets product_ids[i]; offers beyond
        // the ids passed are left untouched.
        for (int i = 0; i < product_ids.Length; i++)
            prefab.Find(tab + "/Offer" + i).gameObject.AddComponent<OfferBasicUI>().product_id = product_ids[i];
    }

    public void addDlgBuyOffersBasic(DlgBuyOffersBasic.BuyOffersTabs tab = DlgBuyOffersBasic.BuyOffersTabs.BasicOffers)
    {
        bool is_new;
        Transform prefab = bankPrefab("DlgBuyOffersBasic", out is_new);
        if (is_new)
        {
            // Offer0 to Offer4 get ProductId value 0, and Offer5 gets PI_SUBSCRIPTION_1.
            addOffers(prefab, "OffersContent", 0, 0, 0, 0, 0, ProductId.PI_SUBSCRIPTION_1);
            prefab.Find("SubscriptionHotContent/Subscription").gameObject.AddComponent<SubscriptionUI>();
            addOffers(prefab, "SubscriptionHotContent", ProductId.PI_SUBSCRIPTION_HOT_1, ProductId.PI_SUBSCRIPTION_HOT_2, ProductId.PI_SUBSCRIPTION_HOT_3, ProductId.PI_SUBSCRIPTION_HOT_4);
            addOffers(prefab, "OfferDisposableContent", ProductId.PI_DISPOSABLE_1, ProductId.PI_DISPOSABLE_2, ProductId.PI_DISPOSABLE_3);
            addOffers(prefab, "OfferCheapHotContent", ProductId.PI_HOT_CHEAP_1, ProductId.PI_HOT_CHEAP_2, ProductId.PI_HOT_CHEAP_3, ProductId.PI_HOT_CHEAP_4);
            addOffers(prefab, "OfferExpensiveHotContent", ProductId.PI_HOT_EXPENSIVE_1, ProductId.PI_HOT_EXPENSIVE_2, ProductId.PI_HOT_EXPENSIVE_3, ProductId.PI_HOT_EXPENSIVE_4);
            prefab.Find("DiskAndCircleCont").gameObject.AddComponent<DiskAndCircleContUI>();
            addPagingItem(prefab, "NextItem", "showNextTab");
            addPagingItem(prefab, "PrevItem", "showPrevTab");
        }
        // showTab runs after openDlg has fired, so the chosen tab, BasicOffers by default, is set
        // last.
        addDlgShown<DlgBuyOffersBasic>().showTab(tab);
    }

    public void addDlgConfirmPayments(ProductId product_id)
    {
        bool is_new;
        Transform prefab = bankPrefab("DlgConfirmPayments", out is_new);
        if (is_new)
        {
            prefab.Find("ContentDlg/BankSuggestions").gameObject.AddComponent<BankSuggestionsUI>();
            // The arrows page through the suggested offers by calling onNextOffer and onPrevOffer
            // on the dialog.
            addPagingItem(prefab, "ContentDlg/Arrows/Next", "onNextOffer");
            addPagingItem(prefab, "ContentDlg/Arrows/Prev", "onPrevOffer");
        }
        addDlgShown<DlgConfirmPayments>().init(product_id);
    }

    public void addDlgConfirmLimitedOffer(LimitedOfferId offer_id)
    {
        bool is_new;
        Transform prefab = bankPrefab("DlgConfirmLimitedOffer", out is_new);
        if (is_new)
            for (int i = 1; i <= 3; i++)
                prefab.Find("ContentDlg/PrizeContent/HeroItem_" + i + "/SoulAva/Frame").gameObject.AddComponent<tk2dSlicedSprite>();
        addDlgShown<DlgConfirmLimitedOffer>().show(offer_id);
    }

    public void addDlgPaymentComplete(ProductId product_id, bool vip_level_changed)
    {
        bool is_new;
        Transform prefab = bankPrefab("DlgPaymentComplete", out is_new);
        if (is_new)
            prefab.Find("BankSuggestions").gameObject.AddComponent<BankSuggestionsUI>();
        addDlgShown<DlgPaymentComplete>().init(product_id, vip_level_changed);
    }

    public void addDlgVipLevelChanged()
    {
        addDlgShown<DlgVipLevelChanged>();
    }

    // The tasks' and awards' dialogs. A missing prefab's blank stand-in gets once
    // the lists and tabs its dialog looks for among its children.
    public void addDlgTasks()
    {
        // The tasks dialogs reuse battlePrefab's check, so their fill also runs only on a prefab
        // with no children.
        battlePrefab("DlgTasks", p => p.Find("ContentDlg/TasksContent").gameObject.AddComponent<TasksContent>());
        addDlg<DlgTasks>().init();
    }

    public void addDlgTasksQuest()
    {
        battlePrefab("DlgTasksQuest", p =>
        {
            Transform tabs = p.Find("ContentDlg/ContentTabs/TabsGroup");
            // Tablit0 and Tablit1 each get a name text and a SignIconUI on Sign, with Sign/Icon
            // switched off; the group then gets toggle handling and a SubTitle.
            for (int i = 0; i < 2; i++)
            {
                tabs.Find("Tablit" + i + "/Name").gameObject.AddComponent<tk2dTextMesh>();
                tabs.Find("Tablit" + i + "/Sign/Icon").gameObject.SetActive(false);
                tabs.Find("Tablit" + i + "/Sign").gameObject.AddComponent<SignIconUI>();
            }
            tabs.gameObject.AddComponent<tk2dUIToggleButtonGroup>();
            tabs.gameObject.AddComponent<SubTitle>();
        });
        // changeTabs(0) starts the dialog on the first tab.
        addDlg<DlgTasksQuest>().changeTabs(0);
    }

    public void addDlgNewAwards(List<AwardIdAndLevel> new_awards)
    {
        battlePrefab("DlgNewAwards", p => p.Find("ContentDlg/Awards").gameObject.AddComponent<GridLayout>());
        addDlg<DlgNewAwards>().init(new_awards);
    }

    public void addDlgTaskAwards(AwardId award_id, byte award_level, AwardStaticInfo asi) { addDlg<DlgTaskAwards>().initTaskAwards(award_id, award_level, asi); }
    public void addDlgTaskMission(TaskMissionDoneInfo m_state) { addDlg<DlgTaskMission>().init(m_state); }
    public void addDlgAwardTaskMission(TaskMissionDoneInfo m_state) { addDlg<DlgAwardTaskMission>().init(m_state); }
}
