/// <summary>
/// Ushort opcodes for server messages, grouped by numeric band. Player profile values sit at 1–20,
/// units and items at 30–42, missions at 50–57 and battles at 60–64. Arenas take 80–96, bosses and
/// crusades 110–119, and shop, barracks and workshop 150–185. Tasks, awards, chests, tops, runes,
/// souls, potions and names fall in 190–250, and payments, offers, purchases, quests and top prizes
/// in 310–372. System messages, static data and errors come last. Many values coincide with
/// CommandFromClient codes, such as 320 and 321 for payments, so a number alone does not say which
/// enum it belongs to. ALL_MAIN_SERVER_INFO has no explicit value, so it takes 1005, one past
/// INCORRECT_PARAMS.
/// </summary>
public enum CommandFromServer : ushort {
    PRIMARY_VIEWER_INFO = 1,
    TUTORIAL_TASK = 4,
    RECONNECT_REQUIRED = 5,
    CHAT_SERVER_INFO = 7,
    NEW_LEVEL = 10,
    THE_LEVEL = 11,
    THE_RATE = 12,
    THE_MONEY = 13,
    THE_STONES = 15,
    THE_PLACE_IN_TOP = 16,
    THE_VIP = 17,
    ANOTHER_PERSON_INFO = 18,
    PERSON_NOT_FOUND = 19,
    PERSON_TICKETS_INFO = 20,
    VIEWER_UNIT = 30,
    UNIT_INFO = 31,
    UNIT_LEVEL = 32,
    UNIT_ENERGY = 33,
    RUNE_IS_INSERTED = 34,
    COLOR_LEVEL_WAS_UP = 35,
    UNIT_COLOR_LEVEL = 36,
    USER_UNITS = 37,
    UNIT_AS_PRESENT = 38,
    UNIT_ITEMS = 39,
    USER_ITEMS = 40,
    USER_RUNES = 41,
    USER_ITEM_LEVEL = 42,
    AVALIABLE_MAPS_INFO = 50,
    ALL_VIEWER_MISSIONS = 51,
    MISSIONS_MID_LEVELS = 52,
    ONE_MISSION_DONE_INFO = 53,
    TASK_MISSION_AWARD_GOT = 54,
    TASK_MISSION_OPENED = 55,
    PORTAL_MISSION_ENTERED = 56,
    MISSION_MAP_PASSED_AWARD_INFO = 57,
    BATTLE_BASE_INFO = 60,
    BATTLE_MAIN_RESULT = 61,
    BATTLE_IS_TERMINATED = 62,
    NO_CONNECTED_BATTLE_SERVERS = 63,
    RAID_BATTLE_AWARDS = 64,
    OFFLINE_ARENA_VARIANTS = 80,
    OFFLINE_ARENA_NO_VARIANTS_FOUND = 81,
    OFFLINE_ARENA_MY_BRIGADE = 82,
    ARENA_OFFLINE_FREE_INFO = 83,
    ARENA_OFFLINE_REFLECTED_ATTACKS = 84,
    ARENA_OFFLINE_WON_YOU_COUNT = 85,
    ARENA_OFFLINE_PAID_BATTLES_PER_DAY = 87,
    ARENA_1X1_NO_BATTLE = 91,
    ARENA_1X1_COUNTS = 92,
    ARENA_1X1_ARE_YOU_READY = 93,
    ARENA_1X1_STATUS_CHANGED = 94,
    ARENA_1X1_BATTLE_FOUND = 95,
    ARENA_1X1_ALL_WEIGHTS = 96,
    BOSSES_WON_COUNT = 110,
    BOSSES_TIME_LIMIT = 111,
    BOSSES_PRIZE_LIMIT = 112,
    BOSSES_PRIZE = 113,
    BOSSES_INFO = 114,
    CRUSADE_WON_COUNT = 115,
    CRUSADE_PRIZE = 116,
    CRUSADE_UNITS_STATE = 117,
    CRUSADES_STARTED_TODAY = 118,
    CRUSADE_PLAYER_BRIGADE = 119,
    SHOP_ITEM_BOUGHT = 150,
    USER_ITEM_MOVED = 151,
    NEW_USER_ITEM = 152,
    DELETED_USER_ITEM = 153,
    BARRACKS_UNIT_BOUGHT = 160,
    SKILL_POINTS_INFO = 161,
    UNIT_STATS = 170,
    USER_ITEM_STATS = 171,
    NEW_WORK = 180,
    WORK_ADDED = 181,
    WORK_SPEED_UP = 182,
    WORK_RESULT_GOT = 183,
    WORKSHOP_SLOT_OPENED = 185,
    TASK_DONE = 190,
    AWARD_GOT = 191,
    TASK_INFO = 192,
    USER_AWARDS = 193,
    PRIZE_CALENDAR_AWARD_GOT = 195, // получен приз календаря
    PRIZE_CALENDAR_UPDATED = 196,
    CHEST_PRIZE_INFO = 205,
    CHEST_PRIZES = 206,
    CRYSTAL_CHESTS_BOUGHT_TODAY = 207,
    GEM_CHESTS_BOUGHT_TODAY = 208,
    TOP_INFO = 210,
    ADDED_USER_RUNES = 220,
    RUNE_IS_ASSEMBLED = 221,
    USER_RUNE_COUNT = 222,
    ADDED_SOULS = 230,
    ALL_SOULS = 231,
    GOT_SOULS_ADAY = 232,
    ADDED_POTIONS = 240,
    ALL_POTIONS = 241,
    PLAYER_NAME = 250,
    ALCHEMIES_TODAY = 310, // превращения камней сегодня
    SUBSCRIPTIONS = 311, // информация о текущих подписках
    SUBSCRIPTIONS_BONUSES_INFO = 312, // указывает какие бонусы нужно получить по подпискам
    OFFERS = 315, // предложения
    PAYMENT_INITIATED = 320, // начаты действия по покупке игровых камней (из INITIATE_PAYMENT)
    PAYMENT_COMPLETED = 321, // покупки игровых камней состоялась
    PAYMENT_REFUNDED = 322, // покупки игровых камней отменена
    ENERGY_PURCHASES_PER_DAY = 331,
    SKILL_POINTS_PURCHASES_PER_DAY = 332,
    CURRENT_DARK_ENERGY = 341, // темная энергия
    CURRENT_TIME = 351,
    DAILY_QUEST_ALL_INFO = 361, // информация о всех дневных квестах
    DAILY_QUEST_ONE_INFO = 362, // информация об одном квесте
    TOP_PRIZE_ALL_PRIZE_INFO = 371, // информация о призах за топы
    TOP_PRIZE_NEW_PRIZE = 372, // новый приз
    ADJUST_EVENT = 600,
    PRESAVED_SYSTEM_MESSAGE = 610, // системное сообщение для идентификации по Id
    ALL_STATIC_DATA = 770,
    PLAYER_NAME_ERROR = 800,
    APP_VERSION_ERROR = 801,
    DEBUG_MESSAGE_FROM_SERVER = 900,
    BAD_HANDSHAKE = 1001,
    ERROR_MSG = 1002,
    LOGGED_FROM_ANOTHER_PLACE = 1003,
    INCORRECT_PARAMS = 1004,
    ALL_MAIN_SERVER_INFO
}
