/// <summary>
/// Statistics event identifiers stored as short, numbered 0 for applicationLoaded through 25 for
/// bundlesLoadingError. Adding or reordering members shifts every later value.
/// </summary>
public enum StatisticsId : short
{
	applicationLoaded,
	authenticationSuccess,
	handshakeReceived,
	newUser,
	tutorialTask,
	missionWon,
	missionLost,
	newLevel,
	soulsGot,
	runeInserted,
	shopItemBought,
	barrackItemBought,
	energyBought,
	chestGot,
	bossPrize3,
	bossPrize6,
	bossPrize9,
	bossPrize12,
	bossPrize15,
	bossPrize18,
	bankPaymentCompleted,
	bankPaymentRefunded,
	authenticationFailed,
	serverErrorMsg,
	bundlesLoaded,
	bundlesLoadingError
}
