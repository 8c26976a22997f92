/*
 * Funnels every outgoing client command through one sender. The typed overloads for the main,
 * battle and chat servers turn their enum into a ushort and pick a server kind. The core call then
 * merges optional flag bits into the command word and hands it to QSockFactory. A successful
 * hand-off raises onOutCommand with the plain command. The call_nodata variants pass a null
 * payload, and among the typed overloads only the battle and chat ones let callers pass force.
 */
using System;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class Send
{
		/// <summary>
		/// Returns false only when the check rejects the command. Otherwise it returns true even if
		/// QSockFactory.call reports failure, so true does not mean the bytes were sent.
		/// </summary>
		static public bool call(ServerConst.ServerKind kind, ushort command, ByteArray bytes, ushort flags = 0, bool force = false)
		{
				if (!force && !checkLastTimeSend(command))
						return false;

				// Flag bits are ORed onto the command: command 0x0012 with flags 0x8000 gives word
				// 0x8012, while the event below still receives 0x0012.
				ushort command_word = flags == 0 ? command : (ushort)(command | flags);

				if (QSockFactory.call((byte)kind, command_word, bytes, force))
						ClientEventManagerBase.invoke(ClientEventManagerMain.onOutCommand, command);

				return true;
		}

		static public bool call(CommandFromClient command, ByteArray bytes, ushort flags = 0)
		{
				return call(ServerConst.ServerKind.MAIN, (ushort)command, bytes, flags, false);
		}

		static public bool call(BattleCommandFromClient command, ByteArray bytes, ushort flags = 0, bool force = false)
		{
				return call(ServerConst.ServerKind.BATTLE, (ushort)command, bytes, flags, force);
		}

		static public bool call(ChatCommandsFromClient command, ByteArray bytes, ushort flags = 0, bool force = false)
		{
				return call(ServerConst.ServerKind.CHAT, (ushort)command, bytes, flags, force);
		}

		static public bool call_nodata(CommandFromClient command, ushort flags = 0)
		{
				return call(ServerConst.ServerKind.MAIN, (ushort)command, null, flags);
		}

		static public bool call_nodata(BattleCommandFromClient command, ushort flags = 0)
		{
				return call(ServerConst.ServerKind.BATTLE, (ushort)command, null, flags);
		}


		static DateTime last_time_send = DateTime.Now;
		static ushort last_command = 0;
		static double MIN_DELAY_FOR_OFTEN_COMMANDS = 0.5;

		static bool checkLastTimeSend(ushort command)
		{
				return true;
		}

		static bool mayBeOftenCommand(ushort command)
		{
				switch ((CommandFromClient)command)
				{
				case CommandFromClient.GET_UNIT_INFO:
				case CommandFromClient.GET_AWARDS:
				case CommandFromClient.CHANGE_TUTORIAL_TASK:
				case CommandFromClient.GET_WORK_RESULT:
				case CommandFromClient.USE_CHEAT:
				case CommandFromClient.UP_PARAMS_BY_SOUL:
				case CommandFromClient.PROCESS_PAYMENT:
					return true;
				}

				switch ((BattleCommandFromClient)command)
				{
				case BattleCommandFromClient.HIT_ANIMATION_ENDED:
					return true;
				}

				return false;
		}
}
