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

        // The chat dialog: no file opens it (DownMenuBtnUI's CHAT button shows "in development").
        addChild(go_menu.transform, "Chat").gameObject.AddComponent<ButtonScript>().action_click += () => Managers.dlgManager().addDlgChat();
        return go_menu;
    }

    private static Transform addChild(Transform parent, string name)
    {
        Transform child = new GameObject(name).transform;
        child.SetParent(parent, false);
        return child;
    }
}
