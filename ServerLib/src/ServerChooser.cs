/*
 * Keeps the list of main servers reported by the server and picks or connects to one of them.
 * getServerInfos remembers the current server, drops every connection and reconnects to
 * production. The server list then arrives through onAllMainServerInfoObtained, which fills the
 * shared array that the lookup methods read. Those lookups must not run before the array is
 * filled, since it starts out null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public static class ServerChooser
{
		static ServerInfo last_server_info_before_disconnect = null;
		private static ServerInfo[] obtained_server_infos_arr;
		static public bool hasCurServer { get { return last_server_info_before_disconnect != null; } }

		public static void connectToCurServer()
		{
				if (last_server_info_before_disconnect == null)
				{
						Dbg.logErr("ServerChooser.connectToCurServer()   last_server_id_before_disconect == null");
						return;
				}

				ServerConnector.saveSelectedServerId_And_Connect(last_server_info_before_disconnect);
		}

		public static void connectToSelectedServer(Int32 server_id)
		{
				// An id that is not in the list yields null, which is passed on unchanged.
				ServerInfo to_connect = obtained_server_infos_arr.FirstOrDefault(x => x.server_id == server_id);
				ServerConnector.saveSelectedServerId_And_Connect(to_connect);
		}

		public static ServerInfo getRecommendedServerInfo()
		{
				if (obtained_server_infos_arr.Length == 0)
						return null;

				ServerInfo recommended = null;

				foreach (ServerInfo sinfo in obtained_server_infos_arr)
				{
						// An entry is skipped here only when it both lacks a level and is closed;
						// unconnected entries are skipped next.
						if (!sinfo.hasLevel() && sinfo.serverStatus == ServerInfo.ServerStatus.CLOSED)
								continue;

						if (!sinfo.is_connected)
								continue;

						// The highest level wins, ties go to the lower ping, and on equal ping the
						// earlier entry stays: entries at level 5 with 80 ms, level 7 with 120 ms
						// and level 7 with 60 ms pick the third.
						if (recommended == null)
								recommended = sinfo;
						else
						{
								Int32 recommended_level = recommended.level;
								Int32 tested_level = sinfo.level;
								if (recommended_level < tested_level)
										recommended = sinfo;
								else if (recommended_level == tested_level)
								{
										if (recommended.ping_time > sinfo.ping_time)
												recommended = sinfo;
								}
						}
				}

				return recommended;
		}

		public static ServerInfo getCurrentServerInfo()
		{
				return obtained_server_infos_arr.FirstOrDefault(x => x.server_id == LocalSave.server_id);
		}

		public static void getServerInfos()
		{
				if (ServerConnector.currentServerInfo != null)
						last_server_info_before_disconnect = ServerConnector.currentServerInfo;

				// The flag is raised only around disconnectAll and lowered right after, so just
				// this disconnect is marked as system-called.
				ServerConnector.system_called_disconnect = true;
				NetworkErrorProcessor.disconnectAll();
				ServerConnector.system_called_disconnect = false;

				ViewerConsts.cur_server_id = ServerConst.ServerID.SERVER_TYPE_PRODUCTION;
				NetworkErrorProcessor.doFullReconnect();
		}

		public static void onAllMainServerInfoObtained(MyBinaryReader bytes)
		{
				// The count is one byte, so at most 255 entries are read, each parsed in order
				// from the same reader.
				byte cnt = bytes.ReadByte();
				Dbg.logFormat("ServerChooser.onAllMainServerInfoObtained()   cnt {0}", cnt);
				List<ServerInfo> server_infos = new List<ServerInfo>();
				for (byte i = 0; i < cnt; i++)
				{
						ServerInfo sinfo = new ServerInfo();
						sinfo.fromBytesFull(bytes);
						server_infos.Add(sinfo);
				}

				obtained_server_infos_arr = server_infos.ToArray();
				ClientEventManagerBase.invoke(ClientEventManagerMain.onServerInfosReceived, server_infos);
		}
}
