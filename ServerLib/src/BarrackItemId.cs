/// <summary>
/// Gives integer codes in three bands: heroes from 1 to 25, mobs from 100, and bosses from 200,
/// where the bosses count up implicitly to 204. FIRST_HERO_ID and LAST_HERO_ID are aliases for the
/// ends of the hero band, so a range check against them covers every hero. A hero added after 25
/// needs LAST_HERO_ID moved with it. Mob codes skip 103.
/// </summary>
public enum BarrackItemId {
    NO_HERO_ID = 0,
    HERO_WAR_MASTER = 1,
    FIRST_HERO_ID = HERO_WAR_MASTER,
    HERO_LINA = 2,
    HERO_SNIPER = 3,
    HERO_SAMURAI = 4,
    HERO_LIFESTEALER_GIRL = 5,
    HERO_PALLADIN = 6,
    HERO_MEDUZA = 7,
    HERO_ZEVS = 8,
    HERO_AXE = 9,
    HERO_PROPHET_1 = 10,
    HERO_PROPHET_2 = 11,
    HERO_PROPHET_3 = 12,
    HERO_SKELETON = 13,
    HERO_PUGNA = 14,
    HERO_EARTHSHAKER = 15,
    HERO_GOLEM = 16,
    HERO_PUDGE = 17,
    HERO_NAIX_BOSS = 18,
    HERO_KENTAVR_1 = 19,
    HERO_KENTAVR_2 = 20,
    HERO_KENTAVR_3 = 21,
    HERO_TROLL = 22,
    HERO_TROLL_BOSS = 23,
    HERO_GRIFON = 24,
    HERO_FROZZY = 25,
    LAST_HERO_ID = HERO_FROZZY,


    MOB_GOBLIN_SPEAR = 100,
    MOB_GOBLIN_STUFF = 101,
    MOB_GOBLIN_SWORD = 102,
    MOB_GRIFON_1 = 104,
    MOB_GRIFON_2 = 105,
    MOB_CREEPER = 106,
    MOB_PAGURIAN = 107,
    MOB_PUMPKIN = 108,
    MOB_PUMPKIN_NEAR = 109,
    MOB_NAIX = 110,

    BOSS_SATANO = 200,
    BOSS_TROLLKING,
    BOSS_DEATH,
    BOSS_DEAMON,
    BOSS_NECROKNIGHT
}
