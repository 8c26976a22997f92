/// <summary>
/// Ushort codes sent by the client. Some equal the matching server code, for example SHOP_BUY_ITEM
/// and SHOP_ITEM_BOUGHT are both 150.
/// </summary>
public enum CommandFromClient : ushort {
    /// <summary>
    /// This is separate from BSERVER_HANDSHAKE, which is 501 in BattleCommandFromClient.
    /// </summary>
    HANDSHAKE = 1,
    BRAREDEX_REF = 2,
    SET_LOCATION = 3,
    CHANGE_TUTORIAL_TASK = 4,
    SET_PLAYER_NAME = 5,
    GET_ANOTHER_PERSON_INFO = 10,
    FINISH_USER_INFO_VIEWING = 11,
    GET_UNIT_INFO = 12,
    GET_AWARDS = 14,
    GET_PRIZE_CALENDAR_AWARD = 16, // получение приза календаря
    BUY_ENERGY = 22, // купить энергию за кристаллы
    /// <summary>
    /// Codes are grouped by feature in ranges: missions from 50, battle starts from 60, shop from
    /// 150.
    /// </summary>
    GET_MISSIONS_INFO = 50,
    OPEN_PORTAL_DLG = 51,
    OPEN_TASK_MISSION = 52,
    GET_TASK_MISSION_AWARD = 53,
    GET_MISSION_MAP_PASSED_AWARD = 55,
    START_MISSION_BATTLE = 60,
    START_ARENA_OFFLINE_BATTLE = 61,
    START_BATTLE_FROM_REQUEST = 62,
    START_BOSS_BATTLE = 64,
    START_CRUSADE_BATTLE = 65,
    RAID_MISSION_BATTLE = 66, // пропуск боя
    VIEW_BATTLE = 70,
    FINISH_VIEWING_BATTLE = 72,
    FIND_OFFLINE_ARENA_VARIANTS = 80,
    SET_ARENA_OFFLINE_BRIGADE = 81,
    CLEAR_WON_YOU_LIST = 82,
    GET_AWARD_FROM_REFLECTED_ATTACKS = 83,
    /// <summary>
    /// The lower-case x differs from the 1X1 spelling elsewhere, so references must match it
    /// exactly.
    /// </summary>
    TOGGLE_ARENA_1x1 = 90,
    ADD_ARENA_REQUEST = 100,
    CANCEL_ARENA_REQUEST = 101,
    JOIN_ARENA_REQUEST = 102,
    LEAVE_FROM_ARENA_REQUEST = 103,
    KICK_FROM_ARENA_REQUEST = 104,
    CHANGE_TEAM_IN_AR = 105,
    BOSSES_PRIZE_REQUEST = 110,
    CRUSADE_PRIZE_REQUEST = 120,
    START_NEW_CRUSADE = 121,
    SET_CRUSADE_BRIGADE = 122,
    SHOP_BUY_ITEM = 150,
    SHOP_MOVE_ITEM = 153,
    SHOP_CHANGE_ITEM_OWNER = 154,
    USER_ITEM_INC_LEVEL = 155,
    SHOP_INC_ITEM_MAX = 156,
    SHOP_BUY_ITEM_DEV = 157,
    UNIT_INVENTORY_BUY_SLOT = 158,
    BARRACKS_BUY_UNIT = 160,
    BARRACKS_MOVE_UNIT = 161,
    IMPROVE_SKILL = 163,
    INSERT_RUNES = 164,
    COLOR_LEVEL_UP = 165,
    BUY_ENERGY_FOR_UNITS = 166,
    BUY_SKILL_POINTS = 167, // купить умения за кристалы
    INSERT_RUNE_FOR_UNIT = 170,
    INC_RUNES_LVL_FOR_UNIT = 172,
    ASSEMBLE_RUNE = 174,
    ADD_WORK = 180, // поставить новый заказ на кузнице
    SPEED_UP_WORK = 181, // ускорить заказ на кузнице
    GET_WORK_RESULT = 182,
    OPEN_WORKSHOP_SLOT = 185,
    USE_CHEAT = 190,
    TOP_INFO_REQUEST = 210,
    BUY_CHEST_PRIZES = 220,
    UP_PARAMS_BY_SOUL = 230,
    USE_POTION = 240,
    BUY_RATE = 250, // купить рейтинг за камни
    ALCHEMY = 310,
    GET_BONUSES_FOR_SUBSCRIPTIONS = 315, // получить бонусы за подписки
    INITIATE_PAYMENT = 320, // начать покупку игровых камней
    PROCESS_PAYMENT = 321, // этот запрос приходит ответом на INITIATE_PAYMENT
    INITIATE_PAYMENT_DEV = 322, // начать покупку игровых камней для тестов
    LIMITED_OFFER_SHOWN = 323, // пометка о том что лимитированое предложение было показано
    GET_MONEY_FOR_BONUS_POINTS = 340, // обменять бонусные очки на кристаллы
    DAILY_QUEST_INFO_REQUEST = 350, // получить информацию о ежедневных заданиях
    DAILY_QUEST_GET_PRIZE = 351, // получить приз за ежедневный квест
    TOP_PRIZE_GET_ALL_PRIZE = 360, // забрать все призы за топы
    TOP_PRIZE_GET_ONE_PRIZE = 361, // забрать приз за конкретный топ
    MONEY_INFO_REQUEST = 401,
    TIME_INFO_REQUEST = 402
}
