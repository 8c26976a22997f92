/// <summary>
/// Byte identifiers for battle backgrounds. Index 0 is the random choice and 1 is the arena. Nine
/// themes with four variants each fill 2 through 37. COUNT follows the last entry, so it equals 38
/// and shifts whenever an entry is inserted.
/// </summary>
public enum BattleLocationId : byte {
    MISSION_BG_RANDOM,
    ARENA_LOCATION,
    DARK_LOCATION1,
    DARK_LOCATION2,
    DARK_LOCATION3,
    DARK_LOCATION4,
    GREEN_LOCATION1,
    GREEN_LOCATION2,
    GREEN_LOCATION3,
    GREEN_LOCATION4,
    SAND_LOCATION1,
    SAND_LOCATION2,
    SAND_LOCATION3,
    SAND_LOCATION4,
    SNOW_LOCATION1,
    SNOW_LOCATION2,
    SNOW_LOCATION3,
    SNOW_LOCATION4,
    VILLAGE_LOCATION1,
    VILLAGE_LOCATION2,
    VILLAGE_LOCATION3,
    VILLAGE_LOCATION4,
    HELL_LOCATION1,
    HELL_LOCATION2,
    HELL_LOCATION3,
    HELL_LOCATION4,
    FOREST_LOCATION1,
    FOREST_LOCATION2,
    FOREST_LOCATION3,
    FOREST_LOCATION4,
    DUNGEON_LOCATION1,
    DUNGEON_LOCATION2,
    DUNGEON_LOCATION3,
    DUNGEON_LOCATION4,
    ASIAN_LOCATION1,
    ASIAN_LOCATION2,
    ASIAN_LOCATION3,
    ASIAN_LOCATION4,

    COUNT
}
