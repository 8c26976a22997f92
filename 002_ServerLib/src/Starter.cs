using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start: settings, strings and managers, then the connection to the server; once the viewer's
/// data is in, the main menu is made.
/// </summary>
public class Starter : MonoBehaviour
{
    private GameObject go_main_menu;

    private void Awake()
    {
        LocalSave.checkSave();
        Localization.loadStrings(LocalSave.language);

        GameObject go_managers = new GameObject("Managers");
        go_managers.AddComponent<AudioManager>();
        go_managers.AddComponent<DlgManager>();
        go_managers.AddComponent<ScnManager>();
        go_managers.AddComponent<SpriteHelper>();
        go_managers.AddComponent<TipManager>();
        // Hero screen (issue 9)
        go_managers.AddComponent<LoaderManager>();
        go_managers.AddComponent<TutorialManager>();
        go_managers.AddComponent<HelpManager>();
        go_managers.AddComponent<UpPanel>();
        new GameObject("TutorialPanel").AddComponent<TutorialPanel>();

        ClientEventManagerMain.onServerInfosReceived += onServerInfosReceived;
        ClientEventManagerMain.onPrimaryViewerInfo += onPrimaryViewerInfo;
        ClientEventManagerMain.onNetworkError += onNetworkError;
    }

    private void Start()
    {
        NetworkErrorProcessor.doFullReconnect();
    }

    private void Update()
    {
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
        ServerConnector.saveSelectedServerId_And_Connect(ServerChooser.getCurrentServerInfo() ?? ServerChooser.getRecommendedServerInfo());
    }

    private void onPrimaryViewerInfo(BigUid viewer_id)
    {
        Dbg.logFormat("Starter.onPrimaryViewerInfo( viewer_id {0} )   server {1}", viewer_id, ServerConnector.currentServerInfo.server_name);
        if (go_main_menu != null)
            return;
        go_main_menu = createMainMenu();
        createHeroScreen(go_main_menu);
        SkyViewEventManager.onGameWasInitFromStarter();
    }

    private void onNetworkError(string reason)
    {
        Managers.dlgManager().addDlgError(DialogsS.DLG_ERROR_TITLE, reason, DialogsS.DLG_ERROR_BTN_OK, reconnect, true);
    }

    private void reconnect()
    {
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
        go_sound.AddComponent<BtnOnOffSound>();
        ButtonScript btn_language = addChild(settings, "Language").gameObject.AddComponent<ButtonScript>();
        btn_language.action_click += () => Localization.changeLanguage(LocalSave.language == LanguageCode.RU ? LanguageCode.EN : LanguageCode.RU);
        Action set_language_name = () => btn_language.setName(Localization.getLanguageName(LocalSave.language));
        SkyViewEventManager.onChangeLanguage += set_language_name;
        set_language_name();

        Transform help = addChild(go_menu.transform, "Help");
        foreach (HelpChapterId chapter_id in Enum.GetValues(typeof(HelpChapterId)))
        {
            if (chapter_id == HelpChapterId.UNKNOWN)
                continue;
            GameObject go_chapter = addChild(help, chapter_id.ToString()).gameObject;
            go_chapter.AddComponent<BoxCollider>();
            go_chapter.AddComponent<BtnHelpChapterUI>().init(chapter_id, IconBtnsName.NO_ICON);
        }

        Transform debug = addChild(go_menu.transform, "Debug");
        GUISetActiveGO set_active = addChild(debug, "SetActive").gameObject.AddComponent<GUISetActiveGO>();
        set_active.btn_name = "Settings";
        set_active.go = settings.gameObject;
        GetNormalizedVector normalized_vector = addChild(debug, "NormalizedVector").gameObject.AddComponent<GetNormalizedVector>();
        normalized_vector.id = 1;
        normalized_vector.btn_name = "Vector";
        normalized_vector.go.transform.localEulerAngles = new Vector3(30f, 60f, 0f);
        Transform base_shaders = addChild(debug, "BaseShaders");
        addChild(base_shaders, "Mesh").gameObject.AddComponent<MeshRenderer>();
        TestBaseShaders test_base_shaders = base_shaders.gameObject.AddComponent<TestBaseShaders>();
        test_base_shaders.shader_original = Shader.Find("Original");
        test_base_shaders.shader_critx8 = Shader.Find("CritX8");
        Transform hero_shaders = addChild(debug, "HeroShaders");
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
        return go_menu;
    }

    /// <summary>
    /// Hero screen (issue 9): the place of its parts (stats, runes, skills, souls, avatar, model) and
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
        for (StatsType stats_type = StatsType.FIRST_STAT; stats_type <= StatsType.UNIT_POWER; stats_type++)
            addChild(stats, "Stat" + (int)stats_type).gameObject.AddComponent<StatItemUI>();

        Transform runes = addChild(root, "runes_part");
        for (int i = 0; i < 6; i++)
        {
            Transform rune = addChild(runes, "Rune" + i);
            addChild(rune, "RuneItem").gameObject.AddComponent<RuneItemUI>();
            addChild(rune, "SignIcon").gameObject.AddComponent<SignIconUI>();
            rune.gameObject.AddComponent<tk2dUIItem>();
            rune.gameObject.AddComponent<RuneTouchUI>();
        }
        runes.gameObject.AddComponent<FluentlyVisibleUI>();
        runes.gameObject.AddComponent<RunesPartUI>();

        Transform skills = addChild(root, "skills_part");
        addChild(skills, "SkillsCounter").gameObject.AddComponent<SkillsCounterUI>();
        Transform skill_up = addChild(skills, "SkillUP");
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
        skills.gameObject.AddComponent<SkillsPartUI>();

        Transform souls = addChild(root, "souls_part");
        addChild(souls, "SoulAva").gameObject.AddComponent<SoulAvaUI>();
        foreach (StatsType stats_type in SoulModel.value_per_soul.Keys)
            addChild(souls, stats_type.ToString()).gameObject.AddComponent<ParamsUperBySoulUI>().stats_type = stats_type;
        souls.gameObject.AddComponent<SoulsPartUI>();

        addChild(root, "ava_content").gameObject.AddComponent<AvaContent>();
        Transform hero = addChild(root, "rotate_3d_char");
        hero.gameObject.AddComponent<BoxCollider>();
        Rotate3DChar rotate_3d_char = hero.gameObject.AddComponent<Rotate3DChar>();
        rotate_3d_char.this_dlg = go_hero;

        CharEditPanel panel = go_hero.AddComponent<CharEditPanel>();
        Managers.scnManager().addPlace(SceneLocationId.LOC_HERO, go_hero);
        Managers.scnManager().addPlace(SceneLocationId.LOC_MAINMENU, go_menu);

        BrigadeButtonScript btn_heroes = addChild(go_menu.transform, "Heroes").gameObject.AddComponent<BrigadeButtonScript>();
        btn_heroes.action_click += () => panel.show(GlobalCache.p_viewer.units[0]);
    }

    private static Transform addChild(Transform parent, string name)
    {
        Transform child = new GameObject(name).transform;
        child.SetParent(parent, false);
        return child;
    }
}
