/*
 * Tests the hero stat rules and the hero screen. HeroTests works without the UI: it reads
 * ItemAllStats from bytes, merges and scales stats and checks rune needs, writing into
 * GlobalCache.needed_runes on the way. HeroScreenTests runs in the shared game collection. It
 * opens the screen from the main menu, taps by scene path through the helpers imported from
 * StartTests, and reads shown values back as text. Every screen test calls open first and close
 * last; close shuts any dialog the test left open, reverts an open skill-up panel and waits for
 * the main menu with no tooltip.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.StartTests;

namespace Tests
{
    /// <summary>
    /// The stat rules of the hero screen.
    /// </summary>
    public class HeroTests
    {
        /// <summary>
        /// Copies the written bytes into a new reader, so each read starts at offset 0.
        /// </summary>
        static MyBinaryReader bytes(ByteArray b) { return new MyBinaryReader(b.memoryStream().ToArray()); }

        [Fact]
        public void StatsReadFromBothLayouts()
        {
            var full = new ByteArray();
            // Full layout: seven Int32 values, then thirteen UInt16 values. The Int32 at index 2
            // holds DAMAGE, here 70000, which is larger than a UInt16 can carry.
            for (int i = 0; i < 7; i++) full.writeInt(i == 2 ? 70000 : 0);
            // The UInt16 at index 1 holds VAMP.
            for (int i = 0; i < 13; i++) full.writeUnsignedShort((ushort)(i == 1 ? 9 : 0));
            var stats = new ItemAllStats();
            stats.fromBytes(bytes(full));
            Assert.Equal(70000, stats.getStat(StatsType.DAMAGE));
            Assert.Equal(9, stats.getStat(StatsType.VAMP));

            // compact: only the stats named change; an aura and the crit chance by their own indices
            var compact = new ByteArray();
            compact.writeByte(1); compact.writeByte(3); compact.writeUnsignedShort(12);
            compact.writeByte(0);
            compact.writeByte(1); compact.writeByte(4); compact.writeUnsignedShort(7);
            compact.writeByte(1); compact.writeByte(1); compact.writeUnsignedShort(25);
            stats.fromBytesCompact(bytes(compact));
            Assert.Equal(12, stats.getStat(StatsType.ARMOR));
            // DAMAGE is not named in the compact bytes, so it keeps the 70000 from the full read.
            Assert.Equal(70000, stats.getStat(StatsType.DAMAGE));
            Assert.Equal(7, stats.getStat(StatsType.VAMP_AURA));
            Assert.Equal(25, stats.getStat(StatsType.CRIT));
        }

        [Fact]
        public void MergedStatsAddByTypeAndFloatStatsShowInTenths()
        {
            // Accuracy 125 is kept in tenths, so it shows as 12.5.
            var a = StatsController.getStatsExpandedByStats(new MainStats { health = 100, accuracy = 125 });
            var b = StatsController.getStatsExpandedByStats(new MainStats { health = 30, damage = 4 });
            var merged = StatsController.mergeStats(a, b);
            // Types present in both lists add up (health 100 + 30 = 130). The order is health,
            // accuracy, then damage, which only b has.
            Assert.Equal(new[] { 130f, 12.5f, 4f }, merged.Select(s => s.value));
            Assert.Equal("12.5%", merged[1].string_value);
        }

        [Fact]
        public void CritSizeIsInHundredthsAndAurasScaleDown()
        {
            // CRIT_SIZE is kept in hundredths, so 250 shows as x2.5.
            Assert.Equal("x2.5", new StatsExpanded(250, 0, StatsType.CRIT_SIZE).string_value);
            var crit = new CritInfo { crit_size = 150, crit_possibility = 40 } * 1.5;
            // Multiplying scales only the size, 150 × 1.5 = 225, while the chance of 40 stays.
            Assert.Equal(225, crit.crit_size);
            Assert.Equal(40, crit.crit_possibility);
            Auras auras = new Auras { damage_aura = 5, vamp_aura = 150 } * 0.5;
            // 5 × 0.5 = 2.5 comes out as 2, and 150 × 0.5 = 75.
            Assert.Equal(2, auras.getStat(StatsType.DAMAGE_AURA));
            Assert.Equal(75, auras.getStat(StatsType.VAMP_AURA));
        }

        [Fact]
        public void RunesNeededPerLevelComeFromTheLevelsSet()
        {
            // Writes into the shared GlobalCache.needed_runes; set 7 needs runes 4 and 5.
            GlobalCache.needed_runes[7] = new NeededRunesForLevel { runes_set_id = 7, rune1_id = (RuneItemId)4, rune2_id = (RuneItemId)5 };
            var item = new BarrackItem();
            item.rune_sets_ids.runeset_id_for_3_lvl = 7;
            // Level 3 takes its set from runeset_id_for_3_lvl, which gives six slots with the two
            // runes first and zeros after them.
            Assert.Equal(new RuneItemId[] { (RuneItemId)4, (RuneItemId)5, 0, 0, 0, 0 }, UnitsModel.getNeededRunesForLevel(3, item));
            // Level 11 yields an empty array.
            Assert.Empty(UnitsModel.getNeededRunesForLevel(11, item));
            var unit = new UnitHero { runes_inserted = 3 };
            unit.init(item);
            unit.color_level.the_level = 2;
            // canColorLevelBeUp depends on runes_inserted: at colour level 2 the value 3 passes
            // and the value 1 fails.
            Assert.True(UnitsModel.canColorLevelBeUp(unit));
            unit.runes_inserted = 1;
            Assert.False(UnitsModel.canColorLevelBeUp(unit));
        }
    }

    /// <summary>
    /// The hero screen as the player reaches it: MainMenu/Heroes, on the heroes of the server stand-in's
    /// state file (unit 11: hero 1, level 10; unit 12: hero 3, level 5, colour level 1).
    /// </summary>
    [Collection("game")]
    public class HeroScreenTests
    {
        const string HERO = "HeroScreen/";
        const string SKILLS = HERO + "skills_part/SkillUP/ScrollRect/contentContainer/";

        static UnitHero unit(int id) { return GlobalCache.p_viewer.getUnit(id); }
        /// <summary>
        /// Stat rows are indexed from 0 (Power), and the value text is returned as shown, with
        /// units.
        /// </summary>
        static string stat(int i) { return text(HERO + "params_part/Stats/Stat" + i + "/tkValue"); }

        static void open()
        {
            tap("MainMenu/Heroes");
            // open returns only once the HeroScreen object exists, so the test can read from it at
            // once.
            frames(() => find("HeroScreen") != null);
        }

        static void close()
        {
            // Each of these dialogs, if left open, is closed by its own button before the screen
            // is closed.
            foreach (var dlg in new[] { "DlgRuneItem", "DlgFindSoul", "DlgBuySkillPoints" })
                if (find("Dlg/" + dlg + " 1") != null) tap("Dlg/" + dlg + " 1/btn_close");
            if (find(HERO + "skills_part/SkillUP") != null) tap(HERO + "skills_part/SkillUP/ButtonRevert");
            tap(HERO + "btn_close");
            // close ends only when MainMenu is back and no tooltip remains, so the next test
            // starts from the menu.
            frames(() => find("MainMenu") != null && find("Dlg/TooltipInfo 1") == null);
        }

        [Fact]
        public void TheParamsListShowsTheHerosStatsAndPower()
        {
            open();
            Assert.Equal("Power", text(HERO + "params_part/Stats/Stat0/tkTitle"));
            // Power in row 0 must match the totalPower of unit 11, the first hero shown.
            Assert.Equal(unit(11).totalPower.ToString(), stat(0));
            // level 10: mana 100 + 9 x 10; accuracy 800 in tenths of a percent
            Assert.Equal("Mana", text(HERO + "params_part/Stats/Stat2/tkTitle"));
            Assert.Equal("190", stat(2));
            Assert.Equal("80%", stat(5));
            close();
        }

        [Fact]
        public void TheNextHerosRunesRaiseItsColourLevel()
        {
            open();
            // btn_next switches to unit 12, hero 3, at colour level 1.
            tap(HERO + "btn_next");
            Assert.Equal("Colour level 1", text(HERO + "ava_content/tk_stars"));
            // hero 3's set has two runes: the third slot, rune 3 for hero 1, shows empty and opens nothing
            Assert.Equal("", text(HERO + "runes_part/Rune2/RuneItem/tk_name"));
            // A tap on the empty slot opens no rune dialog.
            tap(HERO + "runes_part/Rune2");
            Assert.Null(find("Dlg/DlgRuneItem 1"));
            // Health is read before the rune goes in, so its +30 can be checked afterwards.
            int health = int.Parse(stat(1));
            tap(HERO + "runes_part/Rune0");
            Assert.Equal("Health +30", text("Dlg/DlgRuneItem 1/txt_stats"));
            tap("Dlg/DlgRuneItem 1/buttonPutOn");
            // The slot's name turns to 1 once the insert is answered; frames waits for it.
            frames(() => text(HERO + "runes_part/Rune0/RuneItem/tk_name") == "1");
            Assert.Equal((health + 30).ToString(), stat(1));
            // The colour-level button stays hidden until all runes of the set are in.
            Assert.Null(find(HERO + "runes_part/up_color_level"));
            tap(HERO + "runes_part/btn_insert_all_runes");
            frames(() => find(HERO + "runes_part/up_color_level") != null);
            tap(HERO + "runes_part/up_color_level");
            frames(() => text(HERO + "ava_content/tk_stars") == "Colour level 2");

            // a runes part destroyed lets go of the rune, refresh and language events
            var copy = (GameObject)Object.Instantiate(find(HERO + "runes_part"), find("HeroScreen").transform);
            RunesPartUI part = copy.GetComponent<RunesPartUI>();
            Object.Destroy(copy);
            foreach (System.Delegate d in new System.Delegate[] { ClientEventManagerUnits.onRuneIsInserted, SkyViewEventManager.onRefreshUnitRune, SkyViewEventManager.onChangeLanguage })
                Assert.DoesNotContain(d.GetInvocationList(), h => h.Target == (object)part);
            close();
        }

        [Fact]
        public void ASkillGoesUpWhenPointsGoldAndLevelAllowOtherwiseTheReasonShows()
        {
            open();
            tap(HERO + "skills_part/SkillsImg/Skill0");
            frames(() => find(SKILLS + "SkillUp1") != null);
            // skill 2 is at the hero's level
            Assert.Contains("TipManager.AddTooltipInfo( The hero's level is too low. )", log(() => tap(SKILLS + "SkillUp1")));
            UnitSkill skill = unit(11).skills[0];
            long gold = GlobalCache.p_viewer.money.gold;
            // Cost, points, gold and level are taken before the tap, so each change can be checked
            // after it.
            int cost = skill.improveCost, points = GlobalCache.p_viewer.skill_points;
            short level = skill.level;
            Assert.Equal(cost.ToString(), text(SKILLS + "SkillUp0/RightContent/InfoGroup/TextMoney"));
            tap(SKILLS + "SkillUp0");
            // One raise: the level goes up by one, one point is spent and gold drops by the cost.
            frames(() => skill.level == level + 1 && GlobalCache.p_viewer.skill_points == points - 1 && GlobalCache.p_viewer.money.gold == gold - cost);
            // without points the buy dialog opens; buying adds the stand-in's three
            while (GlobalCache.p_viewer.skill_points > 0) { tap(SKILLS + "SkillUp0"); level++; frames(() => skill.level == level + 1); }
            // With no points left, the increase button disappears.
            frames(() => find(SKILLS + "SkillUp0/RightContent/BtnGroup/ButInc") == null);
            tap(SKILLS + "SkillUp0");
            tap("Dlg/DlgBuySkillPoints 1/btn_ok");
            frames(() => GlobalCache.p_viewer.skill_points == 3);
            close();
        }

        [Fact]
        public void ASoulRaisesAStatAndWithoutSoulsTheFindSoulDialogOpens()
        {
            open();
            // Souls are counted by the hero's barrack item id.
            short souls = GlobalCache.p_viewer.soulsCount(unit(11).barrackItemId);
            int health = int.Parse(stat(1));
            Assert.Equal("x" + souls, text(HERO + "souls_part/SoulContent/UpperContent/HeroSoul/SoulCount"));
            Assert.Equal("+20", text(HERO + "souls_part/HEALTH/tkValuePlus"));
            // A soul spent on HEALTH raises the health stat by the 20 shown and lowers the soul
            // count by one.
            tap(HERO + "souls_part/HEALTH");
            frames(() => stat(1) == (health + 20).ToString());
            Assert.Equal("x" + (souls - 1), text(HERO + "souls_part/SoulContent/UpperContent/HeroSoul/SoulCount"));
            // hero 3 has none
            tap(HERO + "btn_next");
            // Unit 12 has no souls, so the find-soul button opens the dialog that names where they
            // are won.
            Assert.Equal("x0", text(HERO + "souls_part/SoulContent/UpperContent/HeroSoul/SoulCount"));
            tap(HERO + "souls_part/SoulContent/FindContent/ButtonFindSoul");
            Assert.Equal("Souls of HERO_SNIPER are won in missions and chests.", text("Dlg/DlgFindSoul 1/tk_places"));
            close();
        }

        [Fact]
        public void ADragTurnsTheHeroAndAnotherHeroSwapsTheModelAndData()
        {
            open();
            Transform platform = find(HERO + "rotate_3d_char/hero_platform").transform;
            float y = platform.localEulerAngles.y;
            GameObject model = find(HERO + "rotate_3d_char");
            // The drag presses at x 0 through OnMouseDown, moves to x 40 for one frame, then
            // releases for one frame.
            EngineLoop.SetMouse(Vector3.zero, true);
            EngineLoop.Send(model, "OnMouseDown", false);
            EngineLoop.SetMouse(new Vector3(40, 0, 0), true);
            EngineLoop.Step(1f / 30f);
            EngineLoop.SetMouse(new Vector3(40, 0, 0), false);
            EngineLoop.Step(1f / 30f);
            // Each pixel moved to the right turns the platform one degree back: 40 px gives y −
            // 40, checked to 3 decimals.
            Assert.Equal(y - 40, platform.localEulerAngles.y, 3);
            Assert.Equal("HERO_WAR_MASTER", platform.GetChild(0).name);
            tap(HERO + "btn_next");
            // After btn_next, the new hero's model is the last child of the platform.
            Assert.Equal("HERO_SNIPER", platform.GetChild(platform.childCount - 1).name);
            Assert.Equal("Level 5", text(HERO + "ava_content/tk_level"));
            close();
        }

        static string[] fingers()
        {
            Transform panel = Managers.tutorialPanel().transform;
            // Tutorial fingers are the active children named Finger of the tutorial panel; each
            // finger's text is the path it points at.
            return Enumerable.Range(0, panel.childCount).Select(i => panel.GetChild(i)).Where(t => t.gameObject.activeSelf && t.name == "Finger").Select(t => t.GetComponent<tk2dTextMesh>().text).ToArray();
        }

        [Fact]
        public void TheRunesAndSkillsTutorialsPointAtTheNextStepAndEndWhenItIsDone()
        {
            // The task is set before the screen opens, so the screen shows its finger when it is
            // built.
            Managers.tutorialManager().tutorial_task = TutorialTaskId.TASK_PUT_ON_RUNE;
            open();
            frames(() => fingers().Contains(HERO + "runes_part/Rune0"));
            tap(HERO + "runes_part/Rune0");
            // After the rune tap, the only finger points at the put-on button.
            Assert.Equal(new[] { "Dlg/DlgRuneItem 1/buttonPutOn" }, fingers());
            tap("Dlg/DlgRuneItem 1/buttonPutOn");
            // the step done goes to the stand-in, whose next step is none
            frames(() => Managers.tutorialManager().tutorial_task == TutorialTaskId.TASK_NONE && fingers().Length == 0);

            Managers.tutorialManager().tutorial_task = TutorialTaskId.TASK_SKILL_UP;
            // onTutorialTask tells the open screen about the new task, so the finger appears
            // without reopening.
            ClientEventManagerUnits.onTutorialTask();
            Assert.Equal(new[] { HERO + "skills_part/SkillsImg/Skill0" }, fingers());
            // closed and opened again, the step starts anew and is done once
            close();
            open();
            frames(() => fingers().Contains(HERO + "skills_part/SkillsImg/Skill0"));
            tap(HERO + "skills_part/SkillsImg/Skill0");
            frames(() => find(SKILLS + "SkillUp0") != null);
            Assert.Equal(new[] { SKILLS + "SkillUp0/RightContent/BtnGroup/ButInc" }, fingers());
            string done = log(() =>
            {
                tap(SKILLS + "SkillUp0");
                frames(() => Managers.tutorialManager().tutorial_task == TutorialTaskId.TASK_NONE && fingers().Length == 0);
            });
            // The log of the tap and the wait must hold exactly one blockTutorialPanel call, so
            // the step is finished once.
            Assert.Single(done.Split('\n'), l => l.Contains("TutorialManager.blockTutorialPanel()"));
            close();
        }
    }
}
