/// <summary>
/// Holds chest counts, prices, free-prize limits, reset times and delays as compile-time constants,
/// so code using them must be rebuilt after a change. Each currency has two price tiers, the second
/// three times the first (1000 and 3000 gold, 50 and 150 crystals, 25 and 75 gems), matching the
/// jump from 3 to 10 chests. The statistics counts alias the plain counts and change with them. The
/// delays are in seconds, as 300 seconds is five minutes.
/// </summary>
public static class ChestPrizeConsts
{
	public const byte CHESTS_COUNT_1                    = 3;
	public const byte CHESTS_COUNT_2                    = 10;
	public const byte CHESTS_COUNT_1_FOR_STATISTICS     = ChestPrizeConsts.CHESTS_COUNT_1;
	public const byte CHESTS_COUNT_2_FOR_STATISTICS     = ChestPrizeConsts.CHESTS_COUNT_2;
	public const byte GOLD_CHEST_PRIZE_RESET_TIME_1     = 6;  
	public const byte GOLD_CHEST_PRIZE_RESET_TIME_2     = 12; 
	public const byte GOLD_CHEST_PRIZE_RESET_TIME_3     = 18; 
	public const byte MAX_FREE_GOLD_CHEST_PRIZES        = 3;
	public const int  GOLD_CHEST_DELAY                  = 300;    // 5 минут
	public const int  CRYSTAL_CHEST_DELAY               = 172800; // 2 дня
	public const int  GEM_CHEST_DELAY                   = 86400;  // 1 день

	public const int  PRICE_OF_GOLD_CHESTS_1            = 1000;
	public const int  PRICE_OF_GOLD_CHESTS_2            = 3000;

	public const int  PRICE_OF_CRYSTAL_CHESTS_1         = 50;
	public const int  PRICE_OF_CRYSTAL_CHESTS_2         = 150;
	public const int  PRICE_OF_CRYSTAL_CHESTS_STEP      = 2;

	public const int  PRICE_OF_GEM_CHESTS_1             = 25;
	public const int  PRICE_OF_GEM_CHESTS_2             = 75;
	public const int  PRICE_OF_GEM_CHESTS_STEP          = 2;
};
