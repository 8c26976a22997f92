/// <summary>
/// Byte values follow declaration order, so inserting a prize renumbers every later one.
/// </summary>
public enum ChestPrizeType : byte
{
	/// <summary>
	/// Each chest kind has a free, single and ten-chest prize, in that order.
	/// </summary>
	CHEST_PRIZE_FREE_GOLD = 0,	// бесплатная награда золотом
	CHEST_PRIZE_ONE_GOLD,	    // приз 1
	CHEST_PRIZE_10_GOLD,	    // приз 2
	
	CHEST_PRIZE_FREE_CRYSTAL,	// бесплатная награда
	CHEST_PRIZE_ONE_CRYSTAL,	// приз при нажатии на кнопку 1
	CHEST_PRIZE_10_CRYSTAL,	    // приз при нажатии на кнопку 2
	/// <summary>
	/// Only crystal and gem have a leftovers prize; gold has none.
	/// </summary>
	CHEST_PRIZE_LEFTOVERS_CRYSTAL,
	
	CHEST_PRIZE_FREE_GEM,	    // бесплатная награда
	CHEST_PRIZE_ONE_GEM,	    // приз при нажатии на кнопку 1
	CHEST_PRIZE_10_GEM,	 	    // приз при нажатии на кнопку 2
	CHEST_PRIZE_LEFTOVERS_GEM
};
