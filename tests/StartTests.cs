/*
 * Starts the game and its server once in this process, then drives it from the tests frame by
 * frame. GameFixture is shared by the game collection. It launches Program.Main on a free loopback
 * port, waits for its listeners, clears saved settings, and runs the Starter object until the main
 * menu exists. The static helpers step the engine, find active objects by name paths, press them,
 * read their text, capture console output and wait for the viewer's data; ShopTests imports them.
 * The tests cover server choice, connection errors, saved settings, languages, tooltips, help and
 * debug tools.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The game as the player starts it: the server stand-in in this process, a fresh install's
    /// settings, the Starter object, and frames run as the player runs them.
    /// </summary>
    public sealed class GameFixture
    {
        /// <summary>
        /// Base port given to Program.Main; the start waits for a listener on port + 2.
        /// </summary>
        public readonly int port;
        public readonly int first_server_id;

        /// <summary>
        /// The first fixture built. Any later construction copies its port and server id instead of
        /// starting a second game.
        /// </summary>
        static GameFixture started;

        public GameFixture()
        {
            // One game per test run: the test classes share it.
            if (started != null)
            {
                port = started.port;
                first_server_id = started.first_server_id;
                return;
            }
            // frames() blocks a pool thread and the test host keeps another: two more for the sockets'
            // callbacks, else a reply waits until the pool grows (half a second or more).
            ThreadPool.GetMinThreads(out int workers, out int io);
            ThreadPool.SetMinThreads(workers + 2, io);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Listening on port 0 lets the system pick a free loopback port. The listener is then
            // stopped so the server can bind that port.
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // Runs on a background thread, so the running server does not keep the test process
            // alive.
            new Thread(() => Program.Main(new[] { "--port", port.ToString() })) { IsBackground = true }.Start();
            // the stand-in is up once its battle server, the last, listens
            LoopbackServer.waitFor(() => IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Any(e => e.Port == port + 2));

            // Deleting all saved preferences gives the settings of a fresh install.
            PlayerPrefs.DeleteAll();
            UrlRouter.serverList = new System.Collections.Generic.List<string> { "127.0.0.1:" + port };
            new GameObject("Starter").AddComponent<Starter>();
            StartTests.frames(() => StartTests.find("MainMenu") != null);
            // the main menu's components start at the next frame, before anything can be tapped
            EngineLoop.Step(1f / 30f);
            first_server_id = ServerConnector.currentServerInfo.server_id;
            // Set last, so a start that throws before this point leaves no fixture to copy.
            started = this;
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }

    [Collection("game")]
    public class StartTests
    {
        readonly GameFixture game;

        public StartTests(GameFixture game)
        {
            this.game = game;
            // Each test gets the local server list back, since the connection-error test points it
            // at a closed port.
            UrlRouter.serverList = new System.Collections.Generic.List<string> { "127.0.0.1:" + game.port };
        }

        /// <summary>
        /// Checks until() before each step, so it returns at once if the condition already holds.
        /// Otherwise it steps one 1/30 s frame and sleeps 10 ms, letting socket callbacks run.
        /// After max steps the assert fails; at the default 3000 that is about 30 s of sleeping.
        /// </summary>
        public static void frames(Func<bool> until, int max = 3000)
        {
            for (int i = 0; !until(); i++)
            {
                Assert.True(i < max, "timed out");
                EngineLoop.Step(1f / 30f);
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// The active object at a path of names, as the player's tap finds it.
        /// </summary>
        public static GameObject find(string path)
        {
            // Takes the active root objects with the first name. For each further name it keeps
            // the active children with that name under every match so far, then returns the first
            // object left, or null. Names may contain spaces, as in Dlg/DlgError 1.
            string[] names = path.Split('/');
            var found = EngineLoop.Roots().Where(go => go.name == names[0] && go.activeInHierarchy).Select(go => go.transform);
            foreach (string name in names.Skip(1))
                found = found.SelectMany(t => Enumerable.Range(0, t.childCount).Select(t.GetChild)).Where(t => t.name == name && t.gameObject.activeInHierarchy);
            return found.Select(t => t.gameObject).FirstOrDefault();
        }

        public static void tap(string path)
        {
            // A missing object throws here. The assert fails if the tk2dUIItem does not accept the
            // press. One frame is then stepped so the press's effects are visible to the next
            // line.
            Assert.True(find(path).GetComponent<tk2dUIItem>().Press());
            EngineLoop.Step(1f / 30f);
        }

        public static string text(string path)
        {
            return find(path).GetComponent<tk2dTextMesh>().text;
        }

        /// <summary>
        /// Runs act; the result is true once the server has sent the viewer's data since.
        /// </summary>
        public static Func<bool> connected(Action act)
        {
            // The handler is attached before act runs, so viewer data arriving during act is
            // caught. The returned check detaches it the first time it sees the data and is meant
            // as the condition for frames.
            bool viewer = false;
            Action<BigUid> got = id => viewer = true;
            ClientEventManagerMain.onPrimaryViewerInfo += got;
            act();
            return () =>
            {
                if (viewer)
                    ClientEventManagerMain.onPrimaryViewerInfo -= got;
                return viewer;
            };
        }

        /// <summary>
        /// What act writes, the engine's errors included.
        /// </summary>
        public static string log(Action act)
        {
            // Standard output and standard error go to one writer, and both are restored in
            // finally even if act throws.
            var log = new StringWriter();
            TextWriter old = Console.Out;
            TextWriter old_error = Console.Error;
            Console.SetOut(log);
            Console.SetError(log);
            try { act(); } finally { Console.SetOut(old); Console.SetError(old_error); }
            return log.ToString();
        }

        [Fact]
        public void TheStartConnectsTheSavedOrRecommendedServer()
        {
            // a fresh install connects the recommended server and saves it
            Assert.Equal(1, game.first_server_id);
            Assert.Equal(100001UL, GlobalCache.viewer_id.uid);
            Assert.Equal("Change server", text("MainMenu/Settings/Server/SelectServer/btn_name"));
            Assert.Equal("Frame rate", text("MainMenu/Settings/Graphics/slider_quality_fps/Title"));
        }

        [Fact]
        public void ASecondStartKeepsTheSettingsAndANewSaveVersionResetsThem()
        {
            LocalSave.qualityFPS = 2;
            LocalSave.server_id = 5;
            // With the save version unchanged, checkSave keeps the values set before it.
            LocalSave.checkSave();
            Assert.Equal(2, LocalSave.qualityFPS);
            Assert.Equal(5, LocalSave.server_id);

            // A different save version makes checkSave reset the settings to their defaults and
            // store version 10.
            LocalSave.save_version_id = 9;
            LocalSave.checkSave();
            Assert.Equal(1, LocalSave.qualityFPS);
            Assert.Equal(0, LocalSave.server_id);
            Assert.Equal(LanguageCode.N, LocalSave.language);
            Assert.Equal(10, LocalSave.save_version_id);
        }

        [Fact]
        public void StringsOfAMissingLanguageSaySo()
        {
            // Code 7 has no strings, so strings such as DLG_ERROR_TITLE read as the not-found
            // text. Loading N brings English back.
            Localization.loadStrings((LanguageCode)7);
            Assert.Equal("lang7 not found!", DialogsS.DLG_ERROR_TITLE);
            Localization.loadStrings(LanguageCode.N);
            Assert.Equal("Connection error", DialogsS.DLG_ERROR_TITLE);
            Assert.Equal("English", Localization.getLanguageName(LanguageCode.N));
        }

        /// <summary>
        /// Measures the server's ping again and runs frames until its level reply is shown.
        /// </summary>
        static void levelReply(ServerInfo server_info)
        {
            bool shown = false;
            // The handler sets shown through ClientEventManagerBase.invoke, and frames run until
            // it is set.
            server_info.onLevelAquired += () => ClientEventManagerBase.invoke(() => shown = true);
            server_info.requestLevel();
            frames(() => shown);
        }

        [Fact]
        public void TheServerIsChosenInTheDialog()
        {
            System.Collections.Generic.List<ServerInfo> list = null;
            Action<System.Collections.Generic.List<ServerInfo>> got = l => list = l;
            ClientEventManagerMain.onServerInfosReceived += got;
            tap("MainMenu/Settings/Server/SelectServer");
            const string rows = "Dlg/DlgChooseServer 1/ContentDlg/Content/ScrollContent/contentContainer/";
            // Waits until all five rows exist and each shows a ping.
            frames(() => Enumerable.Range(1, 5).All(i => find(rows + "CHOOSE_SERVER " + i) != null && text(rows + "CHOOSE_SERVER " + i + "/TextPing") != ""));
            ClientEventManagerMain.onServerInfosReceived -= got;
            Assert.Equal("Recommended", text(rows + "CHOOSE_SERVER 5/TextType"));
            Assert.Equal("Local Five", text(rows + "CHOOSE_SERVER 1/TextName"));
            Assert.Equal("Offline", text(rows + "CHOOSE_SERVER 2/TextType"));
            // Row 1, Local Five, is server 5, so after OK both the current and the saved server id
            // are 5.
            tap(rows + "CHOOSE_SERVER 1");
            // a level reply after the tap keeps the player's choice
            levelReply(list[0]);
            // OK is tapped inside connected, so frames run until the chosen server sends the
            // viewer's data.
            frames(connected(() => tap("Dlg/DlgChooseServer 1/btn_ok")));
            Assert.Null(find("Dlg/DlgChooseServer 1"));
            Assert.Equal(5, ServerConnector.currentServerInfo.server_id);
            Assert.Equal(5, LocalSave.server_id);
            // a late level reply, once a new list recommends a server the dialog did not show, fails nowhere
            ServerChooser.onAllMainServerInfoObtained(new MyBinaryReader(NetworkTests.serverList(game.port, (6, 30, ServerInfo.ServerStatus.NORMAL, true))));
            Assert.DoesNotContain("Exception", log(() => levelReply(list[0])));
            // Hiding and then showing the settings refreshes them. Once hidden, find cannot reach
            // the object, so Transform.Find on MainMenu is used instead.
            find("MainMenu/Settings").SetActive(false);
            find("MainMenu").transform.Find("Settings").gameObject.SetActive(true);
            Assert.Contains("Local Five", text("MainMenu/Settings/Server/ServerName"));
        }

        [Fact]
        public void AConnectionErrorShowsDlgErrorThatRetriesOrAsksForTheList()
        {
            // Nothing listens on port 1, so the connection is refused and DlgError shows the
            // socket error's name.
            UrlRouter.serverList = new System.Collections.Generic.List<string> { "127.0.0.1:1" };
            tap("MainMenu/Settings/Server/SelectServer");
            frames(() => find("Dlg/DlgError 1") != null);
            Assert.Equal("Connection error", text("Dlg/DlgError 1/txt_title"));
            Assert.Equal("ConnectionRefused", text("Dlg/DlgError 1/txt_subtitle"));
            // OK tries again: the server is still down, so the error comes back
            tap("Dlg/DlgError 1/btn_ok");
            frames(() => find("Dlg/DlgError 1") != null);
            // cancel asks for a fresh list, from a server that is up again
            UrlRouter.serverList = new System.Collections.Generic.List<string> { "127.0.0.1:" + game.port };
            tap("Dlg/DlgError 1/btn_cancel");
            frames(() => find("Dlg/DlgChooseServer 1") != null);
            Assert.False(find("Dlg/DlgError 1/btn_ok").GetComponent<ButtonScript>().IsInteractive);
            // closed without a choice, the chooser goes back to the current server
            frames(connected(() =>
            {
                tap("Dlg/DlgChooseServer 1/btn_close");
                tap("Dlg/DlgError 1/btn_close");
            }));
            Assert.Null(find("Dlg/DlgError 1"));
        }

        [Fact]
        public void SettingsChangeTheirValuesAndTheLanguage()
        {
            var mode = LocalSave.qualityMode;
            tap("MainMenu/Settings/Graphics/slider_quality_mode");
            // Each tap moves one step through the four modes and wraps: Ultra (3) goes to Low (0).
            Assert.Equal((int)(mode + 1) % 4, (int)LocalSave.qualityMode);
            Assert.Equal(new[] { "Low", "Medium", "High", "Ultra" }[(int)LocalSave.qualityMode], text("MainMenu/Settings/Graphics/slider_quality_mode/Value"));
            int shake = LocalSave.shake_battle_camera;
            tap("MainMenu/Settings/Main/slider_shake_battle_camera");
            Assert.Equal(1 - shake, LocalSave.shake_battle_camera);

            bool mute = Managers.audioManager().volumeMute;
            tap("MainMenu/Settings/Sound");
            // The saved mute becomes the opposite of the audio manager's state before the tap.
            Assert.Equal(!mute, LocalSave.audio_mute != 0);
            Assert.Equal(mute ? "Sound off" : "Sound on", text("MainMenu/Settings/Sound/btn_name"));

            tap("MainMenu/Settings/Language");
            // The language button switches to Russian and reloads the other labels in it; the
            // second tap returns to English.
            Assert.Equal(LanguageCode.RU, LocalSave.language);
            Assert.Equal("Русский", text("MainMenu/Settings/Language/btn_name"));
            Assert.Equal("Сменить сервер", text("MainMenu/Settings/Server/SelectServer/btn_name"));
            tap("MainMenu/Settings/Language");
            Assert.Equal("Change server", text("MainMenu/Settings/Server/SelectServer/btn_name"));
        }

        [Fact]
        public void TooltipsShowOnPressAndHelpOpensItsChapter()
        {
            tap("MainMenu/Settings/Sound");
            // The tooltip is inactive by the end of the tap, so it is reached with Transform.Find
            // under Dlg rather than with find.
            GameObject tip = find("Dlg").transform.Find("TooltipInfo 1").gameObject;
            Assert.Equal("Turn the sound on or off", tip.transform.Find("Content/Text").GetComponent<tk2dTextMesh>().text);
            Assert.False(tip.activeSelf);

            EngineLoop.Send(find("MainMenu/Help/RUNES"), "OnMouseDown", false);
            Assert.Equal("Runes", text("Dlg/DlgHelpItems 1/txt_title"));
            EngineLoop.Send(find("Dlg/DlgHelpItems 1/gl_items/HELP_ITEM_NAME 3"), "OnMouseDown", false);
            Assert.Equal("Runes 3", text("Dlg/DlgHelpItems 1/item_description/Name"));
            tap("Dlg/DlgHelpItems 1/btn_close");
            frames(() => find("Dlg/DlgHelpItems 1") == null);
        }

        [Fact]
        public void DebugToolsActOnTheirObjects()
        {
            // PressGui presses a debug button by its label, and a frame is stepped for it to act.
            // Settings: True hides the settings object and Settings: False shows it again.
            EngineLoop.PressGui("Settings: True");
            EngineLoop.Step(1f / 30f);
            Assert.Null(find("MainMenu/Settings"));
            EngineLoop.PressGui("Settings: False");
            EngineLoop.Step(1f / 30f);
            Assert.NotNull(find("MainMenu/Settings"));

            EngineLoop.PressGui("Init");
            EngineLoop.Step(1f / 30f);
            EngineLoop.PressGui("CritX8");
            EngineLoop.Step(1f / 30f);
            Assert.Equal("CritX8", find("MainMenu/Debug/BaseShaders/Mesh").GetComponent<MeshRenderer>().material.shader.name);
            Assert.Equal("HeroCritX8", find("MainMenu/Debug/HeroShaders/Hero/Model").GetComponent<SkinnedMeshRenderer>().material.shader.name);

            // The ray object's mouse-down and the Vector button write to the console, which is
            // captured here.
            string output = log(() =>
            {
                EngineLoop.Send(find("MainMenu/Debug/Ray"), "OnMouseDown", false);
                EngineLoop.PressGui("Vector: True");
                EngineLoop.Step(1f / 30f);
            });
            Assert.Contains("TestRayscript.OnMouseDown()   msg = ray", output);
            Assert.Contains("localPosition.Normalize: (0.4, 0.9, 0.0)", output);
        }
    }
}
