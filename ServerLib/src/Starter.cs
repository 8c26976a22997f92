/*
 * Boots the client. Awake checks the save, loads strings in the saved language, builds the
 * managers' object and subscribes to the network events; Start begins a full reconnect, and Update
 * runs ClientEventManagerBase.processEvents each frame. A server list leads to a connection, and
 * the first primary viewer info builds the whole game world in code exactly once, guarded by
 * go_main_menu. createMainMenu registers the places through createPlaces, and the later builders
 * fetch them with placeObject to add missions, buttons and screens. A network error shows a dialog
 * whose button reconnects to the chosen server or starts over.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start: settings, strings and managers, then the connection to the server; once the viewer's
/// data is in, the main menu is made.
/// </summary>
public class Starter : MonoBehaviour
{
    /// <summary>
    /// Null until the first onPrimaryViewerInfo builds the world; both the server-list and the
    /// viewer-info handlers test it to tell the start from a running game.
    /// </summary>
    private GameObject go_main_menu;

    private void Awake()
    {
        LocalSave.checkSave();
        // LocalSave.language is read only after checkSave has run. AddComponent on an active
        // object runs the component's Awake at once, so every manager added below already has the
        // strings in its Awake.
        Localization.loadStrings(LocalSave.language);

        // All managers share one object, and their Awake calls run in the order of these lines.
        GameObject go_managers = new GameObject("Managers");
        go_managers.AddComponent<AudioManager>();
        go_managers.AddComponent<DlgManager>();
        go_managers.AddComponent<ScnManager>();
        go_managers.AddComponent<MainCameraManager>();
        go_managers.AddComponent<SpriteHelper>();
        go_managers.AddComponent<TipManager>();
        go_managers.AddComponent<LoaderManager>();
        go_managers.AddComponent<TutorialManager>();
        go_managers.AddComponent<HelpManager>();
        go_managers.AddComponent<UpPanel>();
        // TutorialPanel gets its own object rather than the managers' one.
        new GameObject("TutorialPanel").AddComponent<TutorialPanel>();
        go_managers.AddComponent<BlockedGUI>();
        go_managers.AddComponent<BattleController>();

        // Subscribed in Awake, so the handlers are in place before Start begins connecting.
        ClientEventManagerMain.onServerInfosReceived += onServerInfosReceived;
        ClientEventManagerMain.onPrimaryViewerInfo += onPrimaryViewerInfo;
        ClientEventManagerMain.onNetworkError += onNetworkError;
    }

    private void Start()
    {
        // Start runs after this Awake, so the managers and handlers already exist when connecting
        // starts.
        NetworkErrorProcessor.doFullReconnect();
    }

    private void Update()
    {
        // Queued client events are processed here once per frame.
        ClientEventManagerBase.processEvents();
    }

    /// <summary>
    /// The list a chosen server sends again is not acted on. At the start the saved server, else the
    /// recommended one, is connected; once the game runs, the list is shown to choose from.
    /// </summary>
    private void onServerInfosReceived(List<ServerInfo> server_infos)
    {
        if (ServerConnector.currentServerInfo != null)
            return;
        if (go_main_menu != null)
        {
            Managers.dlgManager().addDlgChooseServer(server_infos);
            return;
        }
        // With no saved server getCurrentServerInfo gives null, and ?? falls back to the
        // recommended one.
        ServerConnector.saveSelectedServerId_And_Connect(ServerChooser.getCurrentServerInfo() ?? ServerChooser.getRecommendedServerInfo());
    }

    private void onPrimaryViewerInfo(BigUid viewer_id)
    {
        Dbg.logFormat("Starter.onPrimaryViewerInfo( viewer_id {0} )   server {1}", viewer_id, ServerConnector.currentServerInfo.server_name);
        // A later viewer info, e.g. after a reconnect, does not build the world again.
        if (go_main_menu != null)
            return;
        // Order matters: createMainMenu registers the missions, main map and crusade places that
        // createBattlePlaces and createTasks then fetch with placeObject, and the hero and tasks
        // builders add their buttons to the menu object.
        go_main_menu = createMainMenu();
        createHeroScreen(go_main_menu);
        createBattlePlaces();
        createTasks(go_main_menu);
        // Raised only after every builder above has run.
        SkyViewEventManager.onGameWasInitFromStarter();
    }

    private void onNetworkError(string reason)
    {
        // The reason comes from the error event, and the dialog's button calls reconnect.
        Managers.dlgManager().addDlgError(DialogsS.DLG_ERROR_TITLE, reason, DialogsS.DLG_ERROR_BTN_OK, reconnect, true);
    }

    private void reconnect()
    {
        // A server already chosen is saved and connected again directly; with none chosen yet the
        // full reconnect runs again.
        if (ServerConnector.currentServerInfo != null)
            ServerConnector.saveSelectedServerId_And_Connect(ServerConnector.currentServerInfo);
        else
            NetworkErrorProcessor.doFullReconnect();
    }

    /// <summary>
    /// The main menu's objects: settings, help chapters and the debug tools.
    /// </summary>
    private GameObject createMainMenu()
    {
        GameObject go_menu = new GameObject("MainMenu");

        Transform settings = addChild(go_menu.transform, "Settings");
        addChild(settings, "Server").gameObject.AddComponent<SettingServerUI>();
        addChild(settings, "Graphics").gameObject.AddComponent<SettingGraphics>();
        addChild(settings, "Main").gameObject.AddComponent<SettingMain>();
        GameObject go_sound = addChild(settings, "Sound").gameObject;
        go_sound.AddComponent<ButtonScript>();
        // ButtonScript is added first, so it already exists when BtnOnOffSound's Awake runs.
        go_sound.AddComponent<BtnOnOffSound>();
        ButtonScript btn_language = addChild(settings, "Language").gameObject.AddComponent<ButtonScript>();
        // Toggles only between RU and EN: RU gives EN, and every other language gives RU.
        btn_language.action_click += () => Localization.changeLanguage(LocalSave.language == LanguageCode.RU ? LanguageCode.EN : LanguageCode.RU);
        // The label is set now and again on each language change; the handler keeps the button
        // reference.
        Action set_language_name = () => btn_language.setName(Localization.getLanguageName(LocalSave.language));
        SkyViewEventManager.onChangeLanguage += set_language_name;
        set_language_name();

        Transform help = addChild(go_menu.transform, "Help");
        foreach (HelpChapterId chapter_id in Enum.GetValues(typeof(HelpChapterId)))
        {
            // UNKNOWN gets no button; every other chapter gets a child named after its member.
            if (chapter_id == HelpChapterId.UNKNOWN)
                continue;
            GameObject go_chapter = addChild(help, chapter_id.ToString()).gameObject;
            // The collider is added before BtnHelpChapterUI, which is then given its chapter and
            // no icon.
            go_chapter.AddComponent<BoxCollider>();
            go_chapter.AddComponent<BtnHelpChapterUI>().init(chapter_id, IconBtnsName.NO_ICON);
        }

        Transform debug = addChild(go_menu.transform, "Debug");
        GUISetActiveGO set_active = addChild(debug, "SetActive").gameObject.AddComponent<GUISetActiveGO>();
        // The debug toggle is handed the Settings object built above and the caption Settings.
        set_active.btn_name = "Settings";
        set_active.go = settings.gameObject;
        GetNormalizedVector normalized_vector = addChild(debug, "NormalizedVector").gameObject.AddComponent<GetNormalizedVector>();
        normalized_vector.id = 1;
        normalized_vector.btn_name = "Vector";
        normalized_vector.go.transform.localEulerAngles = new Vector3(30f, 60f, 0f);
        Transform base_shaders = addChild(debug, "BaseShaders");
        addChild(base_shaders, "Mesh").gameObject.AddComponent<MeshRenderer>();
        TestBaseShaders test_base_shaders = base_shaders.gameObject.AddComponent<TestBaseShaders>();
        // Shader.Find gives null when no shader of that name is included in the build.
        test_base_shaders.shader_original = Shader.Find("Original");
        test_base_shaders.shader_critx8 = Shader.Find("CritX8");
        Transform hero_shaders = addChild(debug, "HeroShaders");
        // The model sits two levels down, at HeroShaders/Hero/Model.
        GameObject go_hero = addChild(addChild(hero_shaders, "Hero"), "Model").gameObject;
        go_hero.AddComponent<CharacterAnimCoef>();
        go_hero.AddComponent<SkinnedMeshRenderer>();
        TestHeroShaders test_hero_shaders = hero_shaders.gameObject.AddComponent<TestHeroShaders>();
        test_hero_shaders.id = 1;
        test_hero_shaders.shader_original = Shader.Find("HeroOriginal");
        test_hero_shaders.shader_critx8 = Shader.Find("HeroCritX8");
        GameObject go_ray = addChild(debug, "Ray").gameObject;
        go_ray.AddComponent<BoxCollider>();
        go_ray.AddComponent<TestRayscript>().message = "ray";
        addChild(debug, "Sound").gameObject.AddComponent<TestSound>();
        addChild(debug, "Gizmo").gameObject.AddComponent<PointGizmo>();

        createMainMenuScenery(go_menu);
        // After the scenery, this menu and the other places are registered with the scene manager.
        createPlaces(go_menu);
        // The chat dialog: no file opens it (DownMenuBtnUI's CHAT button shows "in development").
        ButtonScript btn_chat = addChild(go_menu.transform, "Chat").gameObject.AddComponent<ButtonScript>();
        btn_chat.setName(BaseS.CHAT);
        btn_chat.action_click += () => Managers.dlgManager().addDlgChat();
        createShop(go_menu);
        return go_menu;
    }

    /// <summary>
    /// The buildings that are tapped and their captions, the down menu and the workshop.
    /// </summary>
    private void createMainMenuScenery(GameObject go_menu)
    {
        go_menu.AddComponent<MainMenuSceneryUI>();
        addChild(go_menu.transform, "BuildingPositions").gameObject.AddComponent<BuildingPositionControllerUI>();
        Transform buildings = addChild(go_menu.transform, "Buildings");
        addBuilding<MainMenuGate>(buildings, BuildingPositionControllerUI.Buildings.MainMenu_Gate);
        addBuilding<MainMenuHallOfGlory>(buildings, BuildingPositionControllerUI.Buildings.MainMenu_Hall_of_Glory);
        addBuilding<MainMenuMainMap>(buildings, BuildingPositionControllerUI.Buildings.MainMenu_Missions);
        Transform captions = addChild(go_menu.transform, "Captions");
        // One caption per Buildings member, kept inactive while it is filled. Components added to
        // an inactive object get Awake only when it is activated, so building_id and the Button
        // with its sign already exist when MainMenuBuildingCaptionUI wakes.
        foreach (BuildingPositionControllerUI.Buildings building_id in Enum.GetValues(typeof(BuildingPositionControllerUI.Buildings)))
        {
            GameObject go_caption = addChild(captions, building_id.ToString()).gameObject;
            go_caption.SetActive(false);
            Transform btn = addChild(go_caption.transform, "Button");
            addSign(btn);
            // ButtonScenePassingUI goes on the Button child, under which addSign has just put the
            // sign.
            btn.gameObject.AddComponent<ButtonScenePassingUI>();
            go_caption.AddComponent<MainMenuBuildingCaptionUI>().building_id = building_id;
            go_caption.SetActive(true);
        }

        Transform down_menu = addChild(go_menu.transform, "DownMenu");
        // Each name must match a member of the enum type of DownMenuBtnUI's private dmbl field, or
        // Enum.Parse throws.
        foreach (string btn_name in new[] { "POST", "CHAT", "CALENDAR", "DAILY_QUEST" })
        {
            GameObject go_btn = addChild(down_menu, btn_name).gameObject;
            go_btn.SetActive(false);
            addSign(go_btn.transform);
            DownMenuBtnUI btn = go_btn.AddComponent<DownMenuBtnUI>();
            // dmbl is private, so it is set by reflection while the object is still inactive,
            // before DownMenuBtnUI's Awake runs; e.g. "CHAT" becomes that enum's CHAT member.
            System.Reflection.FieldInfo dmbl = typeof(DownMenuBtnUI).GetField("dmbl", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            dmbl.SetValue(btn, Enum.Parse(dmbl.FieldType, btn_name));
            go_btn.SetActive(true);
        }

        Transform workshop = addChild(go_menu.transform, "Workshop");
        // Kept inactive until its eight stones and six slots exist and WorkshopPanelUI is added,
        // so all of them get Awake together on activation.
        workshop.gameObject.SetActive(false);
        addChild(workshop, "AddWork").gameObject.AddComponent<AddWorkUI>();
        Transform stones = addChild(workshop, "Stones");
        for (int i = 0; i < 8; ++i)
            addChild(stones, "Stone" + i).gameObject.AddComponent<WorkShopStoneUI>();
        Transform slots = addChild(workshop, "ContentSlots");
        for (int i = 0; i < 6; ++i)
            addChild(slots, "Slot" + i).gameObject.AddComponent<StoneSlotUI>();
        workshop.gameObject.AddComponent<WorkshopPanelUI>();
        workshop.gameObject.SetActive(true);
    }

    private static void addSign(Transform btn)
    {
        Transform sign = addChild(btn, "Sign");
        // A sign starts hidden until its owner shows it.
        addChild(sign, "Icon").gameObject.SetActive(false);
        // SignIconUI toggles every child of Sign, here the one Icon, while Sign itself stays
        // active.
        sign.gameObject.AddComponent<SignIconUI>();
    }

    private static void addBuilding<T>(Transform buildings, BuildingPositionControllerUI.Buildings building_id) where T : Clicked3DItemBase
    {
        // The object is named after the Buildings member, and its collider is added before T, so
        // it exists when T's Awake runs.
        GameObject go_building = addChild(buildings, building_id.ToString()).gameObject;
        go_building.AddComponent<BoxCollider>();
        go_building.AddComponent<T>();
    }

    /// <summary>
    /// The places the main menu goes to, each an object with the screen components the game holds for it.
    /// </summary>
    private void createPlaces(GameObject go_menu)
    {
        // The menu object itself is the main menu place.
        Managers.scnManager().addPlace(SceneLocationId.LOC_MAINMENU, go_menu);
        GameObject go_main_map = new GameObject("MainMap");
        go_main_map.AddComponent<MapOfMapsController>();
        Managers.scnManager().addPlace(SceneLocationId.LOC_MAINMAP, go_main_map);
        GameObject go_missions = new GameObject("Missions");
        go_missions.AddComponent<MissionRootUI>();
        Managers.scnManager().addPlace(SceneLocationId.LOC_MISSIONS, go_missions);
        // The crusade place starts as an empty object; createBattlePlaces adds its Brigade button.
        Managers.scnManager().addPlace(SceneLocationId.LOC_CRUSADE, new GameObject("Crusade"));
    }

    /// <summary>
    /// The hero screen's place with its parts (stats, runes, skills, souls, avatar, model) and
    /// its buttons (children named after CharEditPanel's fields, which find them), made inactive so the
    /// parts wake when it is first shown; MainMenu/Heroes goes there.
    /// </summary>
    private void createHeroScreen(GameObject go_menu)
    {
        GameObject go_hero = new GameObject("HeroScreen");
        go_hero.SetActive(false);
        Transform root = go_hero.transform;

        Transform params_part = addChild(root, "params_part");
        params_part.gameObject.AddComponent<ParamsPart>();
        Transform stats = addChild(params_part, "Stats");
        stats.gameObject.AddComponent<StatItemContent>();
        // Both bounds are included, and each child is named Stat followed by the enum's number,
        // e.g. a value of 3 gives Stat3.
        for (StatsType stats_type = StatsType.FIRST_STAT; stats_type <= StatsType.UNIT_POWER; stats_type++)
            addChild(stats, "Stat" + (int)stats_type).gameObject.AddComponent<StatItemUI>();

        Transform runes = addChild(root, "runes_part");
        // Six rune slots, each with its RuneItem and SignIcon children made before the tap
        // components are added to the slot.
        for (int i = 0; i < 6; i++)
        {
            Transform rune = addChild(runes, "Rune" + i);
            addChild(rune, "RuneItem").gameObject.AddComponent<RuneItemUI>();
            addChild(rune, "SignIcon").gameObject.AddComponent<SignIconUI>();
            rune.gameObject.AddComponent<tk2dUIItem>();
            rune.gameObject.AddComponent<RuneTouchUI>();
        }
        runes.gameObject.AddComponent<FluentlyVisibleUI>();
        // RunesPartUI comes after all six slots exist.
        runes.gameObject.AddComponent<RunesPartUI>();

        Transform skills = addChild(root, "skills_part");
        addChild(skills, "SkillsCounter").gameObject.AddComponent<SkillsCounterUI>();
        Transform skill_up = addChild(skills, "SkillUP");
        // The skill-up list starts hidden, and the animator gets it as skills_up_cont.
        skill_up.gameObject.SetActive(false);
        Transform scroll = addChild(skill_up, "ScrollRect");
        Transform content = addChild(scroll, "contentContainer");
        content.gameObject.AddComponent<GridLayout>();
        scroll.gameObject.AddComponent<tk2dUIScrollableArea>();
        addChild(skill_up, "ButtonRevert").gameObject.AddComponent<tk2dUIItem>();
        Transform skills_img = addChild(skills, "SkillsImg");
        SkillsAnimatorUI skills_animator = skills.gameObject.AddComponent<SkillsAnimatorUI>();
        skills_animator.skills_up_cont = skill_up.gameObject;
        skills_animator.skills_img_cont = skills_img.gameObject;
        // Four rows and four icons. skill_info_gos and finish_pos each gain one entry per icon, so
        // index i refers to the same icon in both lists, each with a zero finish position.
        for (int i = 0; i < 4; i++)
        {
            Transform row = addChild(content, "SkillUp" + i);
            row.gameObject.AddComponent<BoxCollider>();
            row.gameObject.AddComponent<tk2dUIItem>();
            row.gameObject.AddComponent<SkillUpUI>();
            Transform icon = addChild(skills_img, "Skill" + i);
            icon.gameObject.AddComponent<tk2dUIItem>();
            addChild(icon, "SignIcon").gameObject.AddComponent<SignIconUI>();
            icon.gameObject.AddComponent<SkillItemInfoUI>();
            skills_animator.skill_info_gos.Add(icon.gameObject);
            skills_animator.finish_pos.Add(Vector3.zero);
        }
        // SkillsPartUI is added after the rows and icons exist.
        skills.gameObject.AddComponent<SkillsPartUI>();

        Transform souls = addChild(root, "souls_part");
        addChild(souls, "SoulAva").gameObject.AddComponent<SoulAvaUI>();
        // One ParamsUperBySoulUI per stat present in value_per_soul at this moment; a stat added
        // to the dictionary later gets none, and an empty dictionary gives no children.
        foreach (StatsType stats_type in SoulModel.value_per_soul.Keys)
            addChild(souls, stats_type.ToString()).gameObject.AddComponent<ParamsUperBySoulUI>().stats_type = stats_type;
        souls.gameObject.AddComponent<SoulsPartUI>();

        addChild(root, "ava_content").gameObject.AddComponent<AvaContent>();
        Transform hero = addChild(root, "rotate_3d_char");
        hero.gameObject.AddComponent<BoxCollider>();
        Rotate3DChar rotate_3d_char = hero.gameObject.AddComponent<Rotate3DChar>();
        rotate_3d_char.this_dlg = go_hero;

        // Added last, while the screen is still inactive.
        CharEditPanel panel = go_hero.AddComponent<CharEditPanel>();
        Managers.scnManager().addPlace(SceneLocationId.LOC_HERO, go_hero);

        BrigadeButtonScript btn_heroes = addChild(go_menu.transform, "Heroes").gameObject.AddComponent<BrigadeButtonScript>();
        // Reads units[0] at click time, so the viewer's first unit at that moment is shown.
        btn_heroes.action_click += () => panel.show(GlobalCache.p_viewer.units[0]);
    }

    /// <summary>
    /// The battle's place (its panel's state lines, statistics, skills, units and
    /// buttons), the brigade's place, the missions on the missions place (a tap opens the prepare
    /// dialog, its Raid child the raid dialog), the boss entrance and rules on the main map, and the
    /// crusade brigade's button on the crusade place.
    /// </summary>
    private void createBattlePlaces()
    {
        GameObject go_battle = new GameObject("Battle");
        // Built inactive, like the hero screen.
        go_battle.SetActive(false);
        Transform root = go_battle.transform;
        go_battle.AddComponent<BattlePanel>();
        Transform state = addChild(root, "State");
        addChild(state, "tmStateMain").gameObject.AddComponent<tk2dTextMesh>();
        addChild(state, "tmStateSub").gameObject.AddComponent<tk2dTextMesh>();
        addChild(state, "StageSplash").gameObject.AddComponent<TweenUIColorGroup>();
        state.gameObject.AddComponent<BattlePanelUIState>();
        addChild(root, "Stats").gameObject.AddComponent<BattleStatsUI>();
        Transform skills = addChild(root, "Skills");
        BattleSkillsPanelUI skills_panel = skills.gameObject.AddComponent<BattleSkillsPanelUI>();
        for (int i = 0; i < 4; i++)
        {
            // A copy per pass: a for loop shares one i, so lambdas that captured i would all see 4
            // once the loop ends.
            int idx = i;
            addChild(skills, "Skill" + i).gameObject.AddComponent<ButtonScript>().action_click += () => skills_panel.onSkillClick(idx);
        }
        Transform units = addChild(root, "Units");
        for (int i = 0; i < 10; i++)
        {
            // The same copy, as a byte, for the ten unit buttons; capturing i would give 10 to
            // each of them.
            byte idx = (byte)i;
            Transform unit = addChild(units, "Unit" + i);
            addChild(unit, "TextState").gameObject.AddComponent<tk2dTextMesh>();
            unit.gameObject.AddComponent<ButtonScript>().action_click += () => Managers.battleController().onUnitClick(idx);
        }
        // Each of these buttons gets ButtonScript first and its own handler component on the same
        // object.
        addChild(root, "BtnFastBattle").gameObject.AddComponent<ButtonScript>().gameObject.AddComponent<BtnFastBattle>();
        addChild(root, "BtnMenuBattle").gameObject.AddComponent<ButtonScript>().gameObject.AddComponent<BtnMenuBattle>();
        Transform speed = addChild(root, "BtnSpeedBattle");
        addChild(speed, "Text").gameObject.AddComponent<tk2dTextMesh>();
        BtnSpeedBattle btn_speed = speed.gameObject.AddComponent<BtnSpeedBattle>();
        // The speed button's click goes to BtnSpeedBattle.onBtnClick on the same object.
        speed.gameObject.AddComponent<ButtonScript>().action_click += btn_speed.onBtnClick;
        Managers.scnManager().addPlace(SceneLocationId.LOC_BATTLE, go_battle);

        GameObject go_brigade = new GameObject("Brigade");
        go_brigade.AddComponent<BrigadePanel>();
        Managers.scnManager().addPlace(SceneLocationId.LOC_BRIGADE, go_brigade);

        // The missions place registered in createPlaces.
        Transform missions = Managers.scnManager().placeObject(SceneLocationId.LOC_MISSIONS).transform;
        foreach (FightMissionDoneInfo info in GlobalCache.p_viewer.missions.Values)
        {
            FightMissionDoneInfo m_state = info;
            // Ids are shown from 1, e.g. mapId 1 and missionId 0 give Mission2_1.
            GameObject go_mission = addChild(missions, "Mission" + (info.fightMission.mapId + 1) + "_" + (info.fightMission.missionId + 1)).gameObject;
            // Inactive until map_id and mission_id are set, so AdvancedMission's Awake sees them
            // when the object is activated.
            go_mission.SetActive(false);
            go_mission.AddComponent<BoxCollider>();
            AdvancedMission mission = go_mission.AddComponent<AdvancedMission>();
            mission.map_id = info.fightMission.mapId;
            mission.mission_id = info.fightMission.missionId;
            addChild(go_mission.transform, "Raid").gameObject.AddComponent<ButtonScript>().action_click += () => Managers.dlgManager().addDlgPrepareRaidBattle(m_state);
            go_mission.SetActive(true);
        }

        Transform main_map = Managers.scnManager().placeObject(SceneLocationId.LOC_MAINMAP).transform;
        GameObject go_boss = addChild(main_map, "Boss").gameObject;
        BossBattleMissionEntrance boss = go_boss.AddComponent<BossBattleMissionEntrance>();
        ButtonScript btn_boss = go_boss.AddComponent<ButtonScript>();
        btn_boss.action_click += boss.startBossBattle;
        btn_boss.onDownUIItem += boss.showWhyCantStartBattle;
        // The entrance explains a press only while it cannot start: no heroes, the day's prizes got
        // or the prize delay running; checked as the place shows and as the boss data comes.
        Action set_boss_interactive = () => btn_boss.setInteractive(!MissionModel.brigadeNoUnits()
            && !GlobalCache.p_viewer.bosses.gotMaxBossesPrizeToday() && !GlobalCache.p_viewer.bosses.isPrizeGotDelay());
        // Rechecked when boss data arrives and whenever captions are toggled (the flag is
        // ignored), and once now.
        ClientEventManagerBosses.onBossesInfo += set_boss_interactive;
        SkyViewEventManager.onMainMenuCaptionsEnable += is_main_menu => set_boss_interactive();
        set_boss_interactive();
        // Map1 switches the view from the main map to the missions place and selects map 0.
        addChild(main_map, "Map1").gameObject.AddComponent<ButtonScript>().action_click += () =>
        {
            Managers.scnManager().setViewScene(SceneLocationId.LOC_MISSIONS, SceneLocationId.LOC_MAINMAP);
            Managers.missionRootUI().setMap(0);
        };
        addChild(main_map, "BossRules").gameObject.AddComponent<ButtonScript>().action_click += () => Managers.dlgManager().addDlgBossRules();
        addChild(Managers.scnManager().placeObject(SceneLocationId.LOC_CRUSADE).transform, "Brigade").gameObject.AddComponent<ButtonScript>()
            .action_click += () => Managers.dlgManager().addDlgChangeCrusadeBrigade();
    }

    /// <summary>
    /// No file opens the bank, the limited offer or the chests; MainMenu/Bank and
    /// MainMenu/LimitedOffer open their dialogs, MainMenu/Chests holds the three chests.
    /// </summary>
    private void createShop(GameObject go_menu)
    {
        ButtonScript btn_bank = addChild(go_menu.transform, "Bank").gameObject.AddComponent<ButtonScript>();
        btn_bank.setName(BaseS.BANK);
        btn_bank.action_click += () => Managers.dlgManager().addDlgBuyOffersBasic();
        ButtonScript btn_limited = addChild(go_menu.transform, "LimitedOffer").gameObject.AddComponent<ButtonScript>();
        btn_limited.setName(BaseS.LIMITED_OFFER);
        // limited_offer_id is read when the button is clicked, not when it is built.
        btn_limited.action_click += () => Managers.dlgManager().addDlgConfirmLimitedOffer(GlobalCache.p_viewer.offers.limited_offer_id);
        Transform chests = addChild(go_menu.transform, "Chests");
        addChild(chests, "Gold").gameObject.AddComponent<ChestGoldUI>();
        addChild(chests, "Crystal").gameObject.AddComponent<ChestCrystalUI>();
        addChild(chests, "Gem").gameObject.AddComponent<ChestGemUI>();
    }

    /// <summary>
    /// No file opens the tasks, the quests or the new awards; MainMenu/Tasks,
    /// MainMenu/Quests and MainMenu/NewAwards open them. Each task mission is a mission on the
    /// missions place (Missions/Mission1_3, ...) that opens its dialog.
    /// </summary>
    private void createTasks(GameObject go_menu)
    {
        ButtonScript btn_tasks = addChild(go_menu.transform, "Tasks").gameObject.AddComponent<ButtonScript>();
        btn_tasks.setName(BaseS.TASKS);
        btn_tasks.action_click += () => Managers.dlgManager().addDlgTasks();
        ButtonScript btn_quests = addChild(go_menu.transform, "Quests").gameObject.AddComponent<ButtonScript>();
        btn_quests.setName(BaseS.QUESTS);
        btn_quests.action_click += () => Managers.dlgManager().addDlgTasksQuest();
        ButtonScript btn_new_awards = addChild(go_menu.transform, "NewAwards").gameObject.AddComponent<ButtonScript>();
        btn_new_awards.setName(BaseS.NEW_AWARDS);
        // doneAwards is called at each click, so the dialog gets the awards done at that moment.
        btn_new_awards.action_click += () => Managers.dlgManager().addDlgNewAwards(AwardsModel.doneAwards());
        Transform missions = Managers.scnManager().placeObject(SceneLocationId.LOC_MISSIONS).transform;
        foreach (TaskMissionDoneInfo info in GlobalCache.p_viewer.task_missions.Values)
        {
            TaskMissionDoneInfo m_state = info;
            // addChild always makes a new object, so a task mission with the same numbers as a
            // fight mission becomes a second sibling of that name; e.g. map_id 1 and mission_id 0
            // give Mission2_1.
            addChild(missions, "Mission" + (info.map_id + 1) + "_" + (info.mission_id + 1)).gameObject.AddComponent<ButtonScript>()
                .action_click += () => Managers.dlgManager().addDlgTaskMission(m_state);
        }
    }

    private static Transform addChild(Transform parent, string name)
    {
        Transform child = new GameObject(name).transform;
        // false keeps the new object's local position, rotation and scale as created (zero, none,
        // one) rather than its world placement; a child of an inactive parent is inactive in the
        // hierarchy too.
        child.SetParent(parent, false);
        return child;
    }
}
