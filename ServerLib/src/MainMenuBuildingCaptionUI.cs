/*
 * Shows the caption button above a main-menu building and keeps its notification sign up to date.
 * Awake finds the building position controller, subscribes to the events that can change this
 * building's sign, and subscribes every building to the caption-visibility and game-start events.
 * When the game starts, init runs the base setup and, if the viewer's level is below the
 * building's required level, puts a lock item on the button. The lock stays flagged until a level
 * event meets the requirement. checkSign and the event handlers recompute the sign, and the arena
 * sign stays off while the lock flag is set.
 */
using UnityEngine;

public class MainMenuBuildingCaptionUI : BaseBuildingCaptionUI
{
    private bool is_blocked_item = false;

    protected override void Awake()
    {
        base.Awake();

        // Passing true makes the search include inactive children, so the controller is found even
        // while that part of the scenery is disabled.
        building_position_controller = Managers.mainMenuSceneryUI().GetComponentInChildren<BuildingPositionControllerUI>(true);

        // Подписки на сообщения
        switch (building_id)
        {

            // Only the Brigade, Workshop and Arena buildings subscribe to sign events; other
            // buildings get a caption but no sign updates.
            case BuildingPositionControllerUI.Buildings.MainMenu_Brigade:
                SkyViewEventManager.onChangeSkillPointsFromZero += onChangeSkillPointsFromZero;
                break;

            case BuildingPositionControllerUI.Buildings.MainMenu_Workshop:
                SkyViewEventManager.onChangeStoneDoneCountFromZero += onChangeStoneDoneCountFromZero;
                break;

            case BuildingPositionControllerUI.Buildings.MainMenu_Arena:
                ClientEventManagerArena.onArenaOfflineWonYouCount += onArenaOfflineWonYouCount;
                ClientEventManagerArena.onArenaOfflineReflectedAttacks += onArenaOfflineReflectedAttacks;
                ClientEventManagerArena.onArena1x1_Counts += onArena1x1_Counts;
                break;

            default:
                break;
        }

        // These two subscriptions are made whatever the building_id is.
        SkyViewEventManager.onMainMenuCaptionsEnable += onMainMenuCaptionsEnable;
        SkyViewEventManager.onGameWasInitFromStarter += onGameWasInitFromStarter;
    }

    protected override void init()
    {
        base.init();

        // add blocked items
        short need_lvl = CommonFuncsView.getNeedLvlForBuilding(building_id);
        // Example: if the building needs level 10 and the viewer is level 7, a lock item is added;
        // at level 10 or above, none is added.
        if (need_lvl > GlobalCache.p_viewer.level.level)
        {
            addBlockItem(need_lvl);
        }
    }

    void onGameWasInitFromStarter()
    {
        init();
    }

    // add item
    private void addBlockItem(short need_lvl)
    {
        // The guard stops a repeated init from stacking a second lock item and a duplicate
        // onViewerLevel subscription.
        if (isBlockedItem) return;
        // The lock item is created as a child of btn_transform, so it sits on the caption button.
        GameObject item = (GameObject)Instantiate(Resources.Load("UIPrefabs/Items/BtnFastMenuBlockItem"), btn_transform);
        item.GetComponent<BtnFastMenuBlockItemUI>().init(need_lvl);

        ClientEventManagerMain.onViewerLevel += onViewerLevel;

        isBlockedItem = true;
    }

    private void onViewerLevel()
    {
        // Once the requirement is met, the handler unsubscribes itself and clears the flag, which
        // lets changeArenaSign show the sign again.
        if (CommonFuncsView.getNeedLvlForBuilding(building_id) <= GlobalCache.p_viewer.level.level)
        {
            ClientEventManagerMain.onViewerLevel -= onViewerLevel;
            isBlockedItem = false;
        }
    }

    public bool isBlockedItem
    {
        get { return is_blocked_item; }
        set { is_blocked_item = value; }
    }

    /// <summary>
    /// Calls the same handlers the events use, so an explicit check and an event give the same
    /// sign.
    /// </summary>
    protected override void checkSign()
    {
        switch (building_id)
        {

            case BuildingPositionControllerUI.Buildings.MainMenu_Brigade:
                onChangeSkillPointsFromZero();
                break;

            case BuildingPositionControllerUI.Buildings.MainMenu_Workshop:
                onChangeStoneDoneCountFromZero();
                break;

            case BuildingPositionControllerUI.Buildings.MainMenu_Arena:
                changeArenaSign();
                break;

            default:
                break;
        }
    }

    private void onMainMenuCaptionsEnable(bool enable)
    {
        if (enable)
        {
            onCaptionsEnable();
        }
        else
        {
            onCaptionsDisable();
        }
    }

    private void onChangeSkillPointsFromZero()
    {
        // A stored brigade_icon_sign of 1 checks whether any unit can be improved; any other value
        // checks only the brigade's units.
        btn_capture.initSign(LocalSave.brigade_icon_sign == 1 ? UnitsModel.canImproveUnitsByRunesOrSouls() : UnitsModel.canImproveBrigadeUnitsByRunesOrSouls());
    }

    private void onChangeStoneDoneCountFromZero()
    {
        btn_capture.initSign(GlobalCache.p_viewer.works.hasDoneWorks());
    }

    private void onArenaOfflineWonYouCount()
    {
        changeArenaSign();
    }

    private void onArenaOfflineReflectedAttacks()
    {
        changeArenaSign();
    }

    private void onArena1x1_Counts()
    {
        changeArenaSign();
    }

    private void changeArenaSign()
    {        
        // While the building is locked the sign is forced off; otherwise it shows if the offline
        // won list changed or an arena 1x1 enemy can be shown.
        btn_capture.initSign(isBlockedItem ? false : (GlobalCache.p_viewer.arena_offline_info.won_you_list.checkArenaOfflineChanged() || ArenaModel.canShowEnemyInArena1x1()));
    }

    // FOR BASE CLASS

    protected override void onChangeLanguage()
    {
        // Sets the caption text and icon for each building, so it also covers buildings that have
        // no sign logic.
        switch (building_id)
        {
            case BuildingPositionControllerUI.Buildings.MainMenu_Arena:
                btn_capture.initBtn(BaseS.ARENA_PASS, IconBtnsName.SWORD);
                break;

            case BuildingPositionControllerUI.Buildings.MainMenu_Boss_mission:
                btn_capture.initBtn(BaseS.BOSS_MISSION_PASS, IconBtnsName.BOSS_MAP);
                break;

            case BuildingPositionControllerUI.Buildings.MainMenu_Brigade:
                btn_capture.initBtn(BaseS.BRIGADE_PASS, IconBtnsName.HELMET);
                break;

            case BuildingPositionControllerUI.Buildings.MainMenu_Gate:
                btn_capture.initBtn(BaseS.CRUSADE_MISSION_PASS, IconBtnsName.CRUSADE_MAP);
                break;

            case BuildingPositionControllerUI.Buildings.MainMenu_Hall_of_Glory:
                btn_capture.initBtn(BaseS.HALL_OF_GLORY_PASS, IconBtnsName.WREATH);
                break;

            case BuildingPositionControllerUI.Buildings.MainMenu_Missions:
                btn_capture.initBtn(BaseS.MISSION_PASS, IconBtnsName.MISSIONS_MAP);
                break;

            case BuildingPositionControllerUI.Buildings.MainMenu_Workshop:
                btn_capture.initBtn(BaseS.WORKSHOP_PASS, IconBtnsName.BOOTLE);
                break;

            default:
                break;
        }
    }

    protected override Clicked3DItemBase clicked3DItemBase
    {
        // Links the caption to the clickable 3D building with the same building_id in the
        // main-menu scenery.
        get { return Managers.mainMenuSceneryUI().getClicked3DMainMenuItem(building_id); }
    }
}
