/// <summary>
/// Sends crusade commands to the main server: the prize request and new crusade carry no payload,
/// the brigade call serialises a BrigadeSet, and starting a battle sends a single zero byte.
/// </summary>
public class ServerCrusade
{
		public static bool crusadePrizeRequest()
		{
				return Send.call_nodata(CommandFromClient.CRUSADE_PRIZE_REQUEST);
		}

		public static bool startNewCrusade()
		{
				return Send.call_nodata(CommandFromClient.START_NEW_CRUSADE);
		}

		public static bool setCrusadeBrigade(BrigadeSet crusade_brigade)
		{
				ByteArray bytes = new ByteArray();
				crusade_brigade.toBytes(ref bytes);
				return Send.call(CommandFromClient.SET_CRUSADE_BRIGADE, bytes);
		}

		public static bool startCrusadeBattle()
		{
				Dbg.logFormat("ServerArena.startCrusadeBattle()");
				ByteArray bytes = new ByteArray();
				bytes.writeByte(0);
				return Send.call(CommandFromClient.START_CRUSADE_BATTLE, bytes);
		}
}
