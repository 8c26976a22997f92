/*
 * A bottom-menu button whose serialized kind chooses which dialog its click opens, which icon and
 * label it draws, and which model query decides its badge. Awake caches components and wires the
 * click, and for the daily quest kind it hides the button below level 12 and starts listening for
 * level-ups. OnEnable draws the button and subscribes the kind's events, and OnDisable
 * unsubscribes the same set. Each event handler re-runs its kind's badge query and passes the
 * result to the SignIconUI. The level listener is removed only on reaching the level or in
 * OnDestroy, not in OnDisable, so a hidden button still hears level-ups.
 */
using UnityEngine;

/// <summary>
/// One bottom-menu button; the serialized dmbl picks its icon, label, badge rule, events and click
/// action.
/// </summary>
public class DownMenuBtnUI : MonoBehaviour
{
    /// <summary>
    /// Found once in Awake and used by draw and every badge handler, so a missing SignIconUI or
    /// text mesh child makes those calls throw.
    /// </summary>
    tk2dSlicedSprite ss_icon = null;
    tk2dTextMesh tm_name = null;
    SignIconUI sign_icon = null;

    /// <summary>
    /// Set per button in the scene; left at UNKNOWN, no switch case matches, so the button draws
    /// nothing, subscribes to nothing and ignores clicks, yet stays visible because has_level keeps
    /// its default.
    /// </summary>
    [SerializeField]
    DownMenuUIBtnList dmbl = DownMenuUIBtnList.UNKNOWN;
    enum DownMenuUIBtnList
    {
        UNKNOWN,
        POST,
        CHAT,
        CALENDAR,
        DAILY_QUEST,
    }

    /// <summary>
    /// Starts true and turns false only through addLevelListener; setActive copies it onto the
    /// GameObject's active state.
    /// </summary>
    bool has_level = true;

    void Awake()
    {
        ss_icon = GetComponent<tk2dSlicedSprite>();
        sign_icon = GetComponentInChildren<SignIconUI>();
        tm_name = GetComponentInChildren<tk2dTextMesh>();

        // The click handler is added once here and never removed.
        GetComponent<tk2dUIItem>().OnClick += onClick;

        // Visibility is decided in Awake, so an unqualified button hides itself before its first
        // OnEnable.
        checkLevel();
        // For a gated button below level 12 this deactivates the object; when onNewLevel later
        // reactivates it, OnEnable draws it and subscribes its quest events.
        setActive();
    }

    void setActive()
    {
        gameObject.SetActive(has_level);
    }

    /// <summary>
    /// Icon and badge are redrawn on each enable, and each kind subscribes only to the events that
    /// can change its badge.
    /// </summary>
    void OnEnable()
    {
        switch (dmbl)
        {
            case DownMenuUIBtnList.POST:
                // Each kind passes a fixed sprite name, a label string and the current result of
                // its badge query.
                draw("Panel005", BaseS.POST, showPostSign());

                // onFullViewerInfo is also used by CALENDAR through a separate handler, so each
                // kind's add and remove pairs stay distinct.
                ClientEventManagerMain.onFullViewerInfo += onFullViewerInfoPost;
                ClientEventManagerBank.onSubscriptionsBonusesInfo += onSubscriptionsBonusesInfo;
                ClientEventManagerBank.onSubscriptions += onSubscriptions;
                ClientEventManagerPrizeForTop.onPrizeForTopAllPrizeInfo += onPrizeForTopAllPrizeInfo;
                ClientEventManagerPrizeForTop.onPrizeForTopNewPrize += onPrizeForTopNewPrize;
                ClientEventManagerPrizeForTop.onPrizeForTopPrizeGot += onPrizeForTopPrizeGot;
                ClientEventManagerMain.onBonusPointsReceived += onBonusPointsReceived;
                ClientEventManagerSystemMessages.onPresavedSystemMessage += onPresavedSystemMessage;
                break;

            case DownMenuUIBtnList.CHAT:
                // CHAT subscribes to nothing, so its badge is set only here.
                draw("Panel003", BaseS.CHAT, showChatSign());
                break;

            case DownMenuUIBtnList.CALENDAR:
                draw("Panel004", BaseS.CALENDAR, showCalendarSign());

                ClientEventManagerAwards.onPrizeCalendarAwardGot += onPrizeCalendarAwardGot;
                ClientEventManagerMain.onFullViewerInfo += onFullViewerInfoCalendar;
                break;

            case DownMenuUIBtnList.DAILY_QUEST:
                draw("Panel001", BaseS.DAILY_QUEST, showDailyQuestSign());

                ClientEventManagerDailyQuest.onDailyQuestHasEnoughProgressPoints += onDailyQuestHasEnoughProgressPoints;
                ClientEventManagerDailyQuest.onDailyQuestAwardsGot += onDailyQuestAwardsGot;
                ClientEventManagerDailyQuest.onDailyQuestOneInfo += onDailyQuestOneInfo;
                ClientEventManagerDailyQuest.onDailyQuestAllInfo += onDailyQuestAllInfo;

                break;
        }
    }

    /// <summary>
    /// Must remove exactly what OnEnable added for the same kind so disabled buttons get no events.
    /// </summary>
    void OnDisable()
    {
        switch (dmbl)
        {
            case DownMenuUIBtnList.POST:
                ClientEventManagerMain.onFullViewerInfo -= onFullViewerInfoPost;
                ClientEventManagerBank.onSubscriptionsBonusesInfo -= onSubscriptionsBonusesInfo;
                ClientEventManagerBank.onSubscriptions -= onSubscriptions;
                ClientEventManagerPrizeForTop.onPrizeForTopAllPrizeInfo -= onPrizeForTopAllPrizeInfo;
                ClientEventManagerPrizeForTop.onPrizeForTopNewPrize -= onPrizeForTopNewPrize;
                ClientEventManagerPrizeForTop.onPrizeForTopPrizeGot -= onPrizeForTopPrizeGot;
                ClientEventManagerMain.onBonusPointsReceived -= onBonusPointsReceived;
                ClientEventManagerSystemMessages.onPresavedSystemMessage -= onPresavedSystemMessage;
                break;

            case DownMenuUIBtnList.CHAT:
                break;

            case DownMenuUIBtnList.CALENDAR:
                ClientEventManagerAwards.onPrizeCalendarAwardGot -= onPrizeCalendarAwardGot;
                ClientEventManagerMain.onFullViewerInfo -= onFullViewerInfoCalendar;
                break;

            case DownMenuUIBtnList.DAILY_QUEST:

                ClientEventManagerDailyQuest.onDailyQuestHasEnoughProgressPoints -= onDailyQuestHasEnoughProgressPoints;
                ClientEventManagerDailyQuest.onDailyQuestAwardsGot -= onDailyQuestAwardsGot;
                ClientEventManagerDailyQuest.onDailyQuestOneInfo -= onDailyQuestOneInfo;
                ClientEventManagerDailyQuest.onDailyQuestAllInfo -= onDailyQuestAllInfo;
                break;
        }
    }

    void OnDestroy()
    {
        // Removing a handler that was never added leaves a C# event unchanged, so this runs for
        // every kind and also covers a gated button destroyed before level 12.
        ClientEventManagerMain.onNewLevel -= onNewLevel;
    }

    void draw(string icon_name, string name, bool show_sign_icon)
    {
        Managers.spriteHelper().setSpriteMainLit(ss_icon, icon_name);
        tk2dTextMeshExpands.scaledOneLineText(tm_name, name);
        // show_sign_icon turns the badge on or off; the icon and label are set first.
        sign_icon.initSignIcon(show_sign_icon);
    }

    void onClick()
    {
        // Taps that the camera is blocking are ignored.
        if (Managers.mainCameraManager().isBlockedTap)
        {
            return;
        }

        // UNKNOWN falls through every case, so its click does nothing.
        switch (dmbl)
        {
            case DownMenuUIBtnList.POST:
                Managers.dlgManager().addDlgPost();
                break;

            case DownMenuUIBtnList.CHAT:
                Managers.tipManager().AddTooltipMessage(BaseS.DEVELOP);
                break;

            case DownMenuUIBtnList.CALENDAR:
                Managers.dlgManager().addDlgPrizeCalendar();
                break;

            case DownMenuUIBtnList.DAILY_QUEST:
                // The daily quest dialog is not opened here; it opens in onDailyQuestAllInfo once
                // the reply arrives.
                DailyQuestModel.dailyQuestInfoRequest();
                break;
        }
    }

    bool showPostSign()
    {
        return PostModel.hasAnyPosts();
    }

    bool showChatSign()
    {
        // The chat badge is never shown.
        return false;
    }

    bool showCalendarSign()
    {
        // The badge reads the cached viewer state, and it is re-read on full viewer info and after
        // each calendar award.
        return GlobalCache.p_viewer.person_prize_calendar.isNextAwardAvailable;
    }

    bool showDailyQuestSign()
    {
        return DailyQuestModel.canGetDailyQuestPrize();
    }

    void onPrizeForTopPrizeGot()
    {
        // The POST handlers ignore their event arguments and re-run the same query, so the badge
        // always reflects model state rather than event data.
        sign_icon.initSignIcon(showPostSign());
    }

    void onBonusPointsReceived()
    {
        sign_icon.initSignIcon(showPostSign());
    }

    void onPrizeForTopNewPrize(OnePrizeForTop one_prize_for_top)
    {
        sign_icon.initSignIcon(showPostSign());
    }

    void onPrizeForTopAllPrizeInfo()
    {
        sign_icon.initSignIcon(showPostSign());
    }

    void onSubscriptions()
    {
        sign_icon.initSignIcon(showPostSign());
    }

    void onSubscriptionsBonusesInfo(int crystal_bonus, int raid_tickets_daily_bonus, short for_days)
    {
        sign_icon.initSignIcon(showPostSign());
    }

    void onFullViewerInfoPost(HumanPerson p)
    {
        sign_icon.initSignIcon(showPostSign());
    }

    void onPresavedSystemMessage()
    {
        sign_icon.initSignIcon(showPostSign());
    }

    void onDailyQuestHasEnoughProgressPoints()
    {
        sign_icon.initSignIcon(showDailyQuestSign());
    }

    void onDailyQuestAwardsGot()
    {
        sign_icon.initSignIcon(showDailyQuestSign());
    }

    void onDailyQuestAllInfo()
    {
        sign_icon.initSignIcon(showDailyQuestSign());
        // Every all-info reply opens the daily quest dialog, not only the ones started by this
        // button.
        Managers.dlgManager().addDlgDailyQuestInfo();
    }

    void onDailyQuestOneInfo(DailyQuestInfo.DailyQuestId daily_quest_id, short cnt)
    {
        // The quest id and count are ignored; only the overall prize check decides the badge.
        sign_icon.initSignIcon(showDailyQuestSign());
    }

    void onFullViewerInfoCalendar(HumanPerson hp)
    {
        sign_icon.initSignIcon(showCalendarSign());
    }

    void onPrizeCalendarAwardGot(byte prize_chest_award_num, int unit_which_getting, bool got_vip_bonus)
    {
        sign_icon.initSignIcon(showCalendarSign());
    }


    /// <summary>
    /// Only the daily quest button has a level gate, level 12; other kinds stay visible.
    /// </summary>
    void checkLevel()
    {
        switch (dmbl)
        {
            case DownMenuUIBtnList.POST:
                break;

            case DownMenuUIBtnList.CHAT:
                break;

            case DownMenuUIBtnList.CALENDAR:
                break;

            case DownMenuUIBtnList.DAILY_QUEST:
                // Example: a viewer at level 11 fails this check, so addLevelListener sets
                // has_level false and Awake's setActive hides the button; at level 12 or above
                // nothing is added and the button stays visible.
                if (!GlobalCache.p_viewer.hasNeededLevel(12))
                {
                    addLevelListener();
                }
                break;
        }
    }

    /// <summary>
    /// The listener stays until the level is reached, then removes itself, or until the button is
    /// destroyed; setActive runs on every level-up.
    /// </summary>
    void onNewLevel(LevelBase level, short gold_bonus, short crystal_bonus)
    {
        switch (dmbl)
        {
            case DownMenuUIBtnList.POST:
                break;

            case DownMenuUIBtnList.CHAT:
                break;

            case DownMenuUIBtnList.CALENDAR:
                break;

            case DownMenuUIBtnList.DAILY_QUEST:
                // Reaching 12 sets has_level true through removeLevelListener before setActive
                // runs below, so the button shows on the same level-up; below 12, setActive keeps
                // it hidden.
                if (GlobalCache.p_viewer.hasNeededLevel(12))
                {
                    removeLevelListener();
                }
                break;
        }

        setActive();
    }

    /// <summary>
    /// has_level is set here, so it turns false only for a gated button below the needed level.
    /// </summary>
    void addLevelListener()
    {
        // Only checkLevel, called once from Awake, reaches this, so the handler is added at most
        // once per button.
        ClientEventManagerMain.onNewLevel += onNewLevel;
        has_level = false;

    }

    void removeLevelListener()
    {
        ClientEventManagerMain.onNewLevel -= onNewLevel;
        // Setting this true lets the setActive that follows in onNewLevel show the button.
        has_level = true;
    }
}
