/*
 * Sends three main-server commands: a chest prize purchase that carries its type as one byte, plus
 * alchemy and subscription bonus requests with no payload.
 */
using System;

public static class ServerPerson
{
	public static bool buyChestPrizes(ChestPrizeType chest_prize_type)
	{
		ByteArray bytes = new ByteArray();
		bytes.writeByte((Byte)chest_prize_type);
		return Send.call(CommandFromClient.BUY_CHEST_PRIZES, bytes);
	}

	public static bool alchemy()
	{
		return Send.call_nodata(CommandFromClient.ALCHEMY);
	}

	public static bool getBonusesForSubscriptions()
	{
		return Send.call_nodata(CommandFromClient.GET_BONUSES_FOR_SUBSCRIPTIONS);
	}
}
