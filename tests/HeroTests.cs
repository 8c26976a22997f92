using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The stat rules of the hero screen.
    /// </summary>
    public class HeroTests
    {
        static MyBinaryReader bytes(ByteArray b) { return new MyBinaryReader(b.memoryStream().ToArray()); }

        [Fact]
        public void StatsReadFromBothLayouts()
        {
            var full = new ByteArray();
            for (int i = 0; i < 7; i++) full.writeInt(i == 2 ? 70000 : 0);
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
            Assert.Equal(70000, stats.getStat(StatsType.DAMAGE));
            Assert.Equal(7, stats.getStat(StatsType.VAMP_AURA));
            Assert.Equal(25, stats.getStat(StatsType.CRIT));
        }

        [Fact]
        public void MergedStatsAddByTypeAndFloatStatsShowInTenths()
        {
            var a = StatsController.getStatsExpandedByStats(new MainStats { health = 100, accuracy = 125 });
            var b = StatsController.getStatsExpandedByStats(new MainStats { health = 30, damage = 4 });
            var merged = StatsController.mergeStats(a, b);
            Assert.Equal(new[] { 130f, 12.5f, 4f }, merged.Select(s => s.value));
            Assert.Equal("12.5%", merged[1].string_value);
        }

        [Fact]
        public void CritSizeIsInHundredthsAndAurasScaleDown()
        {
            Assert.Equal("x2.5", new StatsExpanded(250, 0, StatsType.CRIT_SIZE).string_value);
            var crit = new CritInfo { crit_size = 150, crit_possibility = 40 } * 1.5;
            Assert.Equal(225, crit.crit_size);
            Assert.Equal(40, crit.crit_possibility);
            Auras auras = new Auras { damage_aura = 5, vamp_aura = 150 } * 0.5;
            Assert.Equal(2, auras.getStat(StatsType.DAMAGE_AURA));
            Assert.Equal(75, auras.getStat(StatsType.VAMP_AURA));
        }

        [Fact]
        public void RunesNeededPerLevelComeFromTheLevelsSet()
        {
            GlobalCache.needed_runes[7] = new NeededRunesForLevel { runes_set_id = 7, rune1_id = (RuneItemId)4, rune2_id = (RuneItemId)5 };
            var item = new BarrackItem();
            item.rune_sets_ids.runeset_id_for_3_lvl = 7;
            Assert.Equal(new[] { (RuneItemId)4, (RuneItemId)5 }, UnitsModel.getNeededRunesForLevel(3, item));
            Assert.Empty(UnitsModel.getNeededRunesForLevel(11, item));
            var unit = new UnitHero { runes_inserted = 3 };
            unit.init(item);
            unit.color_level.the_level = 2;
            Assert.True(UnitsModel.canColorLevelBeUp(unit));
            unit.runes_inserted = 1;
            Assert.False(UnitsModel.canColorLevelBeUp(unit));
        }
    }
}
