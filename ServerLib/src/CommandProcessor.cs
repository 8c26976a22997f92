/*
 * process first drops the two shared commands that need no reader, then routes the rest by server
 * kind. Main-server commands are read at once on the calling thread into GlobalCache and the
 * models, and their events are queued. Battle and chat commands are queued whole and read later,
 * when processEvents runs them on the main thread. Each case reads its fields in exactly the order
 * the server writes them, so adding, removing or reordering a read shifts every later field.
 * maxCommand gives the highest command number a kind can receive, shared commands included.
 */
using System;
using System.Linq;

/// <summary>
/// Hands each command from a server to the reader that the client holds for it. Runs on the
/// socket's thread: readers fill GlobalCache and raise their events through ClientEventManagerBase.
/// </summary>
public static class CommandProcessor
{
    /// <summary>
    /// Picks the enum of the kind's own commands; any kind other than MAIN or BATTLE counts as
    /// chat. Each value is converted to ushort, CommandForAll's values are added, and the largest
    /// is returned. For example, if a kind's top command were 120 and a shared one 200, the result
    /// would be 200.
    /// </summary>
    public static ushort maxCommand(ServerConst.ServerKind kind)
    {
        Type commands = kind == ServerConst.ServerKind.MAIN ? typeof(CommandFromServer)
            : kind == ServerConst.ServerKind.BATTLE ? typeof(BattleCommandFromServer) : typeof(ChatCommandsFromServer);
        // CommandForAll has at least ENABLE_GUI and PING_COMMAND, so the joined sequence is never
        // empty and Max always has a value. Convert.ToUInt16 throws OverflowException for any enum
        // value below 0 or above 65535.
        return Enum.GetValues(commands).Cast<object>().Select(Convert.ToUInt16)
            .Concat(Enum.GetValues(typeof(CommandForAll)).Cast<object>().Select(Convert.ToUInt16)).Max();
    }

    public static void process(ServerConst.ServerKind kind, ushort command, MyBinaryReader bytes)
    {
        // These shared commands are dropped before the kind is checked. Otherwise their numbers
        // would be cast into a kind's enum and reach the default warnings.
        if (command == (ushort)CommandForAll.ENABLE_GUI || command == (ushort)CommandForAll.PING_COMMAND)
            return;
        // The chat branch queues a lambda that captures the reader itself. That reader must not be
        // reused or disposed before processEvents runs the lambda, or processChat reads the wrong
        // bytes.
        if (kind == ServerConst.ServerKind.MAIN)
            processMain((CommandFromServer)command, bytes);
        else if (kind == ServerConst.ServerKind.BATTLE)
            processBattle((BattleCommandFromServer)command, bytes);
        else if (kind == ServerConst.ServerKind.CHAT)
            // The screens read the chat's lists every frame, so they are filled on the main thread.
            ClientEventManagerBase.invoke(() => processChat((ChatCommandsFromServer)command, bytes));
    }

    static void processMain(CommandFromServer command, MyBinaryReader bytes)
    {
        // Logs on the socket thread, before anything is read.
        Dbg.logFormat("CommandProcessor.processMain( {0} )   {1} bytes", command, bytes.BaseStream.Length);
        switch (command)
        {
            case CommandFromServer.ALL_MAIN_SERVER_INFO:
                // ServerChooser receives the reader as it stands and reads the server list itself.
                ServerChooser.onAllMainServerInfoObtained(bytes);
                break;
            case CommandFromServer.PRIMARY_VIEWER_INFO:
                // The order is uid, then name, then level as an Int32 narrowed to short. The two
                // events are queued with the primary one first, so on the main thread its handlers
                // run first.
                GlobalCache.viewer_id = bytes.ReadBigUid();
                GlobalCache.p_viewer.uid = GlobalCache.viewer_id;
                GlobalCache.p_viewer.name = bytes.ReadString();
                GlobalCache.p_viewer.level.level = (short)bytes.ReadInt32();
                ClientEventManagerBase.invoke(ClientEventManagerMain.onPrimaryViewerInfo, GlobalCache.viewer_id);
                ClientEventManagerBase.invoke(ClientEventManagerMain.onFullViewerInfo, GlobalCache.p_viewer);
                break;
            case CommandFromServer.THE_LEVEL:
                // Stores the level and queues onViewerLevel only.
                GlobalCache.p_viewer.level.level = bytes.ReadInt16();
                raise(ClientEventManagerMain.onViewerLevel);
                break;
            case CommandFromServer.NEW_LEVEL:
            {
                // The level, then the gold bonus and the crystal bonus, each an Int16. onNewLevel
                // is queued before onViewerLevel, so its handlers run first. The level object it
                // passes is the viewer's live one, fetched when the action runs.
                GlobalCache.p_viewer.level.level = bytes.ReadInt16();
                short gold_bonus = bytes.ReadInt16();
                short crystal_bonus = bytes.ReadInt16();
                // A three-argument event has no invoke overload, so a lambda is queued. The null
                // check runs on the main thread, so a handler attached after this point but before
                // processEvents still gets the call.
                ClientEventManagerBase.invoke(() =>
                {
                    if (ClientEventManagerMain.onNewLevel != null)
                        ClientEventManagerMain.onNewLevel(GlobalCache.p_viewer.level, gold_bonus, crystal_bonus);
                });
                raise(ClientEventManagerMain.onViewerLevel);
                break;
            }
            // This case and the next few, up to the arena free info, only store what they read;
            // none of them queues an event.
            case CommandFromServer.THE_RATE:
                GlobalCache.p_viewer.rate = bytes.ReadInt32();
                break;
            case CommandFromServer.THE_STONES:
                GlobalCache.p_viewer.stones_info.fromBytes(bytes);
                break;
            case CommandFromServer.AVALIABLE_MAPS_INFO:
                MissionModel.available_maps_count = bytes.ReadByte();
                break;
            case CommandFromServer.THE_PLACE_IN_TOP:
                GlobalCache.p_viewer.arena_offline_info.place_in_top.fromBytes(bytes);
                break;
            case CommandFromServer.ARENA_OFFLINE_FREE_INFO:
                GlobalCache.p_viewer.arena_offline_info.free_info.fromBytes(bytes);
                break;
            case CommandFromServer.ARENA_OFFLINE_REFLECTED_ATTACKS:
                // The parsed data goes into the list of those who won against the viewer, and then
                // the event is queued.
                GlobalCache.p_viewer.arena_offline_info.won_you_list.parseReflectedAttacks(bytes);
                raise(ClientEventManagerArena.onArenaOfflineReflectedAttacks);
                break;
            case CommandFromServer.ARENA_OFFLINE_WON_YOU_COUNT:
                GlobalCache.p_viewer.arena_offline_info.won_you_list.parseWonYouCount(bytes);
                raise(ClientEventManagerArena.onArenaOfflineWonYouCount);
                break;
            case CommandFromServer.ARENA_1X1_COUNTS:
                // The search counts go into ArenaModel rather than into the viewer's data.
                ArenaModel.in_search_info.fromBytes(bytes);
                raise(ClientEventManagerArena.onArena1x1_Counts);
                break;
            case CommandFromServer.NEW_WORK:
                // NEW_WORK stores the work and queues no event. WORK_ADDED and WORK_SPEED_UP go
                // through the same addWork and pass on the id of the work it returns. That id is
                // read here, so the queued event gets a fixed value.
                GlobalCache.p_viewer.works.addWork(bytes);
                break;
            case CommandFromServer.WORK_ADDED:
                ClientEventManagerBase.invoke(ClientEventManagerWorks.onWorkAdded, GlobalCache.p_viewer.works.addWork(bytes).work_id);
                break;
            case CommandFromServer.WORK_SPEED_UP:
                ClientEventManagerBase.invoke(ClientEventManagerWorks.onWorkSpeedUp, GlobalCache.p_viewer.works.addWork(bytes).work_id);
                // Queued on every speed-up, and below on every result got, whatever the stone
                // counts are.
                raise(SkyViewEventManager.onChangeStoneDoneCountFromZero);
                break;
            case CommandFromServer.WORK_RESULT_GOT:
            {
                int work_id = bytes.ReadInt32();
                // Every work with that id is removed. An id the list lacks removes nothing, and
                // the event is still queued.
                GlobalCache.p_viewer.works.works.RemoveAll(w => w.work_id == work_id);
                ClientEventManagerBase.invoke(ClientEventManagerWorks.onWorkResultGot, work_id);
                raise(SkyViewEventManager.onChangeStoneDoneCountFromZero);
                break;
            }
            case CommandFromServer.WORKSHOP_SLOT_OPENED:
                // A single byte: the workshop slot count after the new slot opened.
                GlobalCache.p_viewer.works.workshop_slots = bytes.ReadByte();
                raise(ClientEventManagerWorks.onWorkshopSlotOpened);
                break;
            case CommandFromServer.PRIZE_CALENDAR_UPDATED:
                GlobalCache.p_viewer.person_prize_calendar.fromBytes(bytes);
                break;
            case CommandFromServer.TOP_PRIZE_ALL_PRIZE_INFO:
            {
                // The list is cleared and refilled from a byte count of prizes. With a count of 0
                // the list stays empty and the event still fires. The byte counter cannot wrap,
                // because the loop stops when i reaches cnt, at most 255.
                GlobalCache.p_viewer.prizes_for_top.Clear();
                byte cnt = bytes.ReadByte();
                for (byte i = 0; i < cnt; ++i)
                    GlobalCache.p_viewer.prizes_for_top.Add(readPrizeForTop(bytes));
                raise(ClientEventManagerPrizeForTop.onPrizeForTopAllPrizeInfo);
                break;
            }
            case CommandFromServer.TOP_PRIZE_NEW_PRIZE:
            {
                // A new prize is appended to the list; it never replaces an existing one.
                OnePrizeForTop prize = readPrizeForTop(bytes);
                GlobalCache.p_viewer.prizes_for_top.Add(prize);
                ClientEventManagerBase.invoke(ClientEventManagerPrizeForTop.onPrizeForTopNewPrize, prize);
                break;
            }
            case CommandFromServer.SUBSCRIPTIONS_BONUSES_INFO:
            {
                int crystal_bonus = bytes.ReadInt32();
                int raid_tickets_daily_bonus = bytes.ReadInt32();
                // The chained assignment stores the days on the viewer and keeps a copy in a
                // local. The order is crystal bonus Int32, raid tickets Int32, days Int16. The
                // locals fix the values the queued event passes.
                short for_days = GlobalCache.p_viewer.subscription_bonus_days = bytes.ReadInt16();
                ClientEventManagerBase.invoke(() =>
                {
                    if (ClientEventManagerBank.onSubscriptionsBonusesInfo != null)
                        ClientEventManagerBank.onSubscriptionsBonusesInfo(crystal_bonus, raid_tickets_daily_bonus, for_days);
                });
                break;
            }
            case CommandFromServer.DAILY_QUEST_ALL_INFO:
                // DailyQuestModel reads the whole set from the stream, and then the event is
                // queued.
                DailyQuestModel.fromBytes(bytes);
                raise(ClientEventManagerDailyQuest.onDailyQuestAllInfo);
                break;
            case CommandFromServer.DAILY_QUEST_ONE_INFO:
            {
                // The quest's id and count are read from info only when the queued action runs,
                // not now.
                DailyQuestInfo info = DailyQuestModel.updateOne(bytes);
                ClientEventManagerBase.invoke(() =>
                {
                    if (ClientEventManagerDailyQuest.onDailyQuestOneInfo != null)
                        ClientEventManagerDailyQuest.onDailyQuestOneInfo(info.daily_quest_id, info.cnt);
                });
                break;
            }
            case CommandFromServer.CHAT_SERVER_INFO:
                // C# evaluates arguments left to right, so the host string is read before the
                // UInt16 port.
                ChatModel.onChatServerInfo(bytes.ReadString(), bytes.ReadUInt16());
                break;
            // The catalogue, the viewer's units, runes, souls, skill points,
            // money and tutorial step, and the replies to its requests.
            case CommandFromServer.ALL_STATIC_DATA:
                // GlobalCache reads all the static data from this one command.
                GlobalCache.staticDataFromBytes(bytes);
                break;
            case CommandFromServer.USER_UNITS:
                // The unit list is replaced: it is cleared, then a byte count (at most 255) of
                // units follows, each read in full.
                GlobalCache.p_viewer.units.Clear();
                for (int i = bytes.ReadByte(); i > 0; i--)
                {
                    UnitHero unit = new UnitHero();
                    unit.fromBytes(bytes);
                    GlobalCache.p_viewer.units.Add(unit);
                }
                break;
            case CommandFromServer.VIEWER_UNIT:
            {
                // A unit the viewer has is read in place (its level, stats and skills after a request).
                int unit_user_id = bytes.ReadInt32();
                // The id is only peeked. Rewinding to position 0 lets unit.fromBytes read the
                // record from its start, id included. This relies on the command's payload
                // starting at position 0 of the stream.
                bytes.BaseStream.Position = 0;
                UnitHero unit = GlobalCache.p_viewer.getUnit(unit_user_id);
                // An id the viewer does not have yet adds a new unit, which is then filled from
                // the same bytes.
                if (unit == null) GlobalCache.p_viewer.units.Add(unit = new UnitHero());
                unit.fromBytes(bytes);
                ClientEventManagerBase.invoke(ClientEventManagerUnits.onUnitChanged, unit_user_id);
                break;
            }
            case CommandFromServer.UNIT_STATS:
            {
                int unit_user_id = bytes.ReadInt32();
                // The unit's total stats come first, then its total power as a UInt64.
                GlobalCache.p_viewer.getUnit(unit_user_id).total_stats.fromBytes(bytes);
                GlobalCache.p_viewer.getUnit(unit_user_id).total_power = bytes.ReadUInt64();
                ClientEventManagerBase.invoke(ClientEventManagerUnits.onUnitChanged, unit_user_id);
                break;
            }
            case CommandFromServer.USER_RUNES:
                GlobalCache.p_viewer.runes.Clear();
                // A UInt16 count of pairs, each a rune id (UInt16) and an amount (Int32). C#
                // evaluates the index before the assigned value, so within one pair the id is read
                // first.
                for (int i = bytes.ReadUInt16(); i > 0; i--) GlobalCache.p_viewer.runes[(RuneItemId)bytes.ReadUInt16()] = bytes.ReadInt32();
                ClientEventManagerBase.invoke(UIEventManager.heroInfoCollectRunes);
                break;
            case CommandFromServer.RUNE_IS_INSERTED:
            {
                int unit_user_id = bytes.ReadInt32();
                byte runeset_idx = bytes.ReadByte();
                // Sets bit runeset_idx in the unit's mask. For example, index 3 gives 1 << 3 = 8,
                // so a mask of 0b0001 becomes 0b1001. An index of 8 or more shifts past the byte,
                // the cast leaves 0, and no bit changes.
                GlobalCache.p_viewer.getUnit(unit_user_id).runes_inserted |= (byte)(1 << runeset_idx);
                // The Units events start as empty delegates, so the queued action calls this one
                // without a null check.
                ClientEventManagerBase.invoke(() => ClientEventManagerUnits.onRuneIsInserted(unit_user_id, runeset_idx));
                break;
            }
            case CommandFromServer.COLOR_LEVEL_WAS_UP:
            {
                UnitHero unit = GlobalCache.p_viewer.getUnit(bytes.ReadInt32());
                unit.color_level.the_level = bytes.ReadByte();
                // A new colour level starts with no runes inserted, so the whole mask is cleared.
                unit.runes_inserted = 0;
                ClientEventManagerBase.invoke(SkyViewEventManager.onRefreshUnitRune);
                break;
            }
            case CommandFromServer.ALL_SOULS:
                GlobalCache.p_viewer.souls.Clear();
                // A byte count of pairs, each a soul id (UInt16) and a count (Int16). The map is
                // cleared first, so souls missing from the list are dropped.
                for (int i = bytes.ReadByte(); i > 0; i--) GlobalCache.p_viewer.souls[(BarrackItemId)bytes.ReadUInt16()] = bytes.ReadInt16();
                break;
            case CommandFromServer.SKILL_POINTS_INFO:
            {
                // Compares zero before and after the update. The zero-crossing event is queued
                // only when the points move from 0 to more or from more to 0, such as 0→3 or 2→0,
                // but not 2→5. buySkillPoints is queued every time.
                bool was_zero = GlobalCache.p_viewer.skill_points == 0;
                GlobalCache.p_viewer.skill_points = bytes.ReadInt16();
                if (was_zero != (GlobalCache.p_viewer.skill_points == 0))
                    ClientEventManagerBase.invoke(SkyViewEventManager.onChangeSkillPointsFromZero);
                ClientEventManagerBase.invoke(UIEventManager.buySkillPoints);
                break;
            }
            case CommandFromServer.THE_MONEY:
                GlobalCache.p_viewer.money.fromBytes(bytes);
                // The money object is passed to the event when it is queued, and the screens read
                // it on the main thread.
                ClientEventManagerBase.invoke(ClientEventManagerMain.onViewerMoney, GlobalCache.p_viewer.money);
                break;
            case CommandFromServer.TUTORIAL_TASK:
            {
                // The task id is read now. The manager's task is set on the main thread right
                // before onTutorialTask runs, so its handlers see the new task.
                TutorialTaskId task = (TutorialTaskId)bytes.ReadByte();
                ClientEventManagerBase.invoke(() =>
                {
                    Managers.tutorialManager().tutorial_task = task;
                    ClientEventManagerUnits.onTutorialTask();
                });
                break;
            }
            // Missions, energy, tickets, VIP, a battle's start and result, raids,
            // bosses and the crusade.
            case CommandFromServer.ALL_VIEWER_MISSIONS:
                for (int i = bytes.ReadUInt16(); i > 0; i--)
                {
                    FightMissionDoneInfo info = new FightMissionDoneInfo();
                    info.fromBytes(bytes);
                    GlobalCache.p_viewer.setMissionDoneInfo(info);
                }
                // Then the task missions, a UInt16 count and each.
                for (int i = bytes.ReadUInt16(); i > 0; i--)
                {
                    TaskMissionDoneInfo info = new TaskMissionDoneInfo();
                    info.fromBytes(bytes);
                    // The key is map_id * 256 + mission_id, one key per pair while mission_id is
                    // below 256. For example, map 2, mission 5 gives 2 * 256 + 5 = 517.
                    GlobalCache.p_viewer.task_missions[info.map_id * 256 + info.mission_id] = info;
                }
                break;
            case CommandFromServer.ONE_MISSION_DONE_INFO:
            {
                FightMissionDoneInfo info = new FightMissionDoneInfo();
                info.fromBytes(bytes);
                GlobalCache.p_viewer.setMissionDoneInfo(info);
                break;
            }
            case CommandFromServer.UNIT_ENERGY:
                // The restore time in seconds (Int32), then a byte count of pairs, each a unit id
                // (Int32) and an energy byte.
                UnitsModel.energy_restore_seconds = bytes.ReadInt32();
                for (int i = bytes.ReadByte(); i > 0; i--)
                {
                    UnitHero unit = GlobalCache.p_viewer.getUnit(bytes.ReadInt32());
                    unit.energy = bytes.ReadByte();
                }
                break;
            case CommandFromServer.UNIT_ITEMS:
            {
                // the unit, its opened and most slots, then its items
                BattleItemsHolder holder = GlobalCache.p_viewer.getUnit(bytes.ReadInt32()).items_holder;
                // The opened slot count and the most slots are read before holder.fromBytes, so
                // the holder knows its slots when it reads its items.
                holder.slots_count = bytes.ReadByte();
                holder.max_slots_count = bytes.ReadByte();
                holder.fromBytes(bytes);
                break;
            }
            case CommandFromServer.PERSON_TICKETS_INFO:
                GlobalCache.p_viewer.person_tickets_info.fromBytes(bytes);
                raise(ClientEventManagerMain.onPersonTicketsInfo);
                break;
            case CommandFromServer.BATTLE_BASE_INFO:
            {
                // battle id, type, map and mission, then the battle server's host and port
                BattleType battle_type = (BattleType)bytes.ReadByte();
                // The type byte comes first, then the battle id. Only a mission battle gets the
                // BattleMission subtype.
                BattleBase battle_base = battle_type == BattleType.MISSION_BATTLE ? new BattleMission() : new BattleBase();
                battle_base.battle_type = battle_type;
                battle_base.battle_id = bytes.ReadInt32();
                // The map and mission bytes are read for every battle type to keep the stream in
                // step, but kept only for a mission.
                MissionId mission_id = new MissionId(bytes.ReadByte(), bytes.ReadByte());
                if (battle_base.isMission) ((BattleMission)battle_base).mission_id = mission_id;
                string host = bytes.ReadString();
                ushort port = bytes.ReadUInt16();
                // Queued before the connection starts. Because the queue runs in order, this
                // action runs before any battle command that arrives later, and those commands
                // read cur_battle_base.
                ClientEventManagerBase.invoke(() =>
                {
                    CurState.cur_battle_base = battle_base;
                    CurState.autobattle_mode = false;
                });
                // Set here on the socket thread, before the connection to the battle server is
                // opened.
                BattleModel.joining_battle = true;
                QSockFactory.connect(ServerConst.ServerKind.BATTLE, host, port);
                break;
            }
            case CommandFromServer.BATTLE_MAIN_RESULT:
            {
                // the result, then the battle's awards; with no battle played it is a raid's
                BattleResult result = new BattleResult();
                result.fromBytes(bytes);
                System.Collections.Generic.List<TaskAwardBase> awards = TaskAwardBase.listFromBytes(bytes);
                ClientEventManagerBase.invoke(() =>
                {
                    // Decided when the action runs. With no battle processor, the result counts as
                    // a raid's and is appended to last_raid_result; the awards read with it are
                    // not kept. Otherwise the result and the awards go on the current battle.
                    if (CurState.cur_battle_processor == null)
                        CurState.last_raid_result.Add(result);
                    else
                    {
                        CurState.battle_result = result;
                        CurState.cur_battle_base.battle_awards.mission_awards = awards;
                    }
                    if (ClientEventManagerBattle.onBattleMainResult != null) ClientEventManagerBattle.onBattleMainResult();
                });
                break;
            }
            case CommandFromServer.RAID_BATTLE_AWARDS:
            {
                System.Collections.Generic.List<TaskAwardBase> awards = TaskAwardBase.listFromBytes(bytes);
                // Each raid's awards list is appended, so successive raids build up in order.
                ClientEventManagerBase.invoke(() => CurState.last_raid_awards.Add(awards));
                break;
            }
            case CommandFromServer.BOSSES_PRIZE:
                // The prizes are read into the static Bosses data, and no event is queued.
                Bosses.prizesFromBytes(bytes);
                break;
            case CommandFromServer.BOSSES_PRIZE_LIMIT:
                // A single byte replaces the per-day prize limit.
                Bosses.BOSSES_PRIZES_PER_DAY = bytes.ReadByte();
                break;
            case CommandFromServer.BOSSES_INFO:
                GlobalCache.p_viewer.bosses.fromBytes(bytes);
                raise(ClientEventManagerBosses.onBossesInfo);
                break;
            case CommandFromServer.CRUSADE_PLAYER_BRIGADE:
                GlobalCache.p_viewer.crusade.player_brigade.fromBytes(bytes);
                raise(ClientEventManagerCrusade.onCrusadePlayerBrigade);
                break;
            case CommandFromServer.CRUSADE_UNITS_STATE:
                // The crusade reads its units' state itself, and then the event is queued.
                GlobalCache.p_viewer.crusade.unitsStateFromBytes(bytes);
                raise(ClientEventManagerCrusade.onCrusadeUnitsState);
                break;
            case CommandFromServer.CRUSADE_WON_COUNT:
                GlobalCache.p_viewer.crusade.won_count = bytes.ReadByte();
                // The won count is stored, and the same value is passed to the queued event.
                ClientEventManagerBase.invoke(ClientEventManagerCrusade.onCrusadeWonCount, GlobalCache.p_viewer.crusade.won_count);
                break;
            case CommandFromServer.CRUSADES_STARTED_TODAY:
                GlobalCache.p_viewer.crusade.crusades_started_today = bytes.ReadByte();
                ClientEventManagerBase.invoke(ClientEventManagerCrusade.onCrusadesStartedToday, GlobalCache.p_viewer.crusade.crusades_started_today);
                break;
            // VIP, the bank's offers and subscriptions, payments and chests.
            case CommandFromServer.THE_VIP:
                // VipModel reads the VIP data, and no event is queued here.
                VipModel.fromBytes(bytes);
                break;
            case CommandFromServer.OFFERS:
                // The bank's products and then the viewer's offers are read from the same stream,
                // so this order must match the server's.
                BankModel.productsFromBytes(bytes);
                GlobalCache.p_viewer.offers.fromBytes(bytes);
                raise(ClientEventManagerBank.onOffers);
                break;
            case CommandFromServer.SUBSCRIPTIONS:
                // The subscriptions go into the viewer's offers object.
                GlobalCache.p_viewer.offers.subscriptionsFromBytes(bytes);
                raise(ClientEventManagerBank.onSubscriptions);
                break;
            case CommandFromServer.PAYMENT_INITIATED:
            {
                ProductId product_id = (ProductId)bytes.ReadInt16();
                // The product id (Int16) is read now, and PaymentModel handles it on the main
                // thread.
                ClientEventManagerBase.invoke(() => PaymentModel.onPaymentInitiated(product_id));
                break;
            }
            case CommandFromServer.PAYMENT_COMPLETED:
            {
                ProductId product_id = (ProductId)bytes.ReadInt16();
                // The VIP flag follows the product id.
                bool vip_level_changed = bytes.ReadBoolean();
                ClientEventManagerBase.invoke(() => PaymentModel.onPaymentCompleted(product_id, vip_level_changed));
                break;
            }
            case CommandFromServer.CHEST_PRIZE_INFO:
                // The chest data is replaced, then the event queued here is the one the chest
                // screens redraw on.
                GlobalCache.p_viewer.chest_prize.fromBytes(bytes);
                raise(ClientEventManagerBank.onChestPrizeInfo);
                break;
            // The viewer's awards, a task's value, level done and award got, and
            // the task missions' replies.
            case CommandFromServer.USER_AWARDS:
                GlobalCache.p_viewer.awards_info.fromBytes(bytes);
                // The task order is built only after the awards are read, because it is built from
                // them.
                GlobalCache.p_viewer.awards_info.initTasksOrder();
                raise(ClientEventManagerAwards.onUserAwards);
                break;
            case CommandFromServer.TASK_INFO:
                // The award id byte is read before the Int32 value, in left-to-right argument
                // order. No event is queued.
                GlobalCache.p_viewer.awards_info.setTaskInfo((AwardId)bytes.ReadByte(), bytes.ReadInt32());
                break;
            case CommandFromServer.TASK_DONE:
            {
                AwardId award_id = (AwardId)bytes.ReadByte();
                byte award_level = bytes.ReadByte();
                // The state is updated here on the socket thread, and the event is queued with the
                // values read.
                GlobalCache.p_viewer.awards_info.setTaskDone(award_id, award_level);
                ClientEventManagerBase.invoke(() =>
                {
                    if (ClientEventManagerAwards.onTaskDone != null)
                        ClientEventManagerAwards.onTaskDone(award_id, award_level);
                });
                break;
            }
            case CommandFromServer.AWARD_GOT:
            {
                // the award and its level, then the hero that got it
                AwardId award_id = (AwardId)bytes.ReadByte();
                byte award_level = bytes.ReadByte();
                // The hero's Int32 id comes after the award and level bytes.
                int unit_user_id = bytes.ReadInt32();
                GlobalCache.p_viewer.awards_info.setAwardsGot(award_id, award_level);
                ClientEventManagerBase.invoke(() =>
                {
                    if (ClientEventManagerAwards.onAwardsGot != null)
                        ClientEventManagerAwards.onAwardsGot(award_id, award_level, unit_user_id);
                });
                break;
            }
            case CommandFromServer.TASK_MISSION_OPENED:
            case CommandFromServer.TASK_MISSION_AWARD_GOT:
            {
                // Both commands carry the same two bytes, and argument order reads the map byte
                // before the mission byte.
                TaskMissionDoneInfo info = GlobalCache.p_viewer.getTaskMissionDoneInfo(bytes.ReadByte(), bytes.ReadByte());
                // Which flag gets set, and which event fires, depends only on the command.
                bool opened = command == CommandFromServer.TASK_MISSION_OPENED;
                // The flag is set on the main thread, just before the matching event fires with
                // the mission's id.
                ClientEventManagerBase.invoke(() =>
                {
                    if (opened)
                        info.is_opened = true;
                    else
                        info.award_got = true;
                    Action<MissionId> on_state = opened ? ClientEventManagerMissions.onTaskMissionOpened : ClientEventManagerMissions.onTaskMissionAwardGot;
                    if (on_state != null) on_state(info.getMissionId());
                });
                break;
            }
            case CommandFromServer.BAD_HANDSHAKE:
            case CommandFromServer.ERROR_MSG:
                // Both commands carry a single string, which is passed on as a main-server error.
                NetworkErrorProcessor.onNetworkError(ServerConst.ServerKind.MAIN, bytes.ReadString());
                break;
            default:
                // An unhandled command is logged. Its bytes are left unread.
                Dbg.logWarning("CommandProcessor.processMain()   command {0} has no reader", command);
                break;
        }
    }

    static OnePrizeForTop readPrizeForTop(MyBinaryReader bytes)
    {
        OnePrizeForTop prize = new OnePrizeForTop();
        prize.fromBytes(bytes);
        return prize;
    }

    /// <summary>
    /// Raises an event without arguments on the main thread.
    /// </summary>
    static void raise(Action event_action)
    {
        // The delegate's current value is what gets queued. A handler added after this call does
        // not get this event, and one removed before processEvents still does.
        if (event_action != null)
            ClientEventManagerBase.invoke(event_action);
    }

    /// <summary>
    /// Runs on the main thread. A message is its person, send time, text and mentions (ChatMessage.fromBytes).
    /// </summary>
    static void processChat(ChatCommandsFromServer command, MyBinaryReader bytes)
    {
        Dbg.logFormat("CommandProcessor.processChat( {0} )   {1} bytes", command, bytes.BaseStream.Length);
        // Taken when the action runs on the main thread. The chat person set by onChatServerInfo
        // is expected to exist by then.
        ChatPerson chat_person = GlobalCache.chat_person;
        switch (command)
        {
            case ChatCommandsFromServer.CHAT_SERVER_ALL_LAST_MESSAGES:
                // the messages of the handshake's channels, in its order, then the private ones
                chat_person.readAllChannelsAllMessages(bytes);
                // The private messages follow the channels' messages in the same stream, so the
                // channels must be read first.
                chat_person.readAllPrivateMessages(bytes);
                if (ClientEventManagerChat.onAllLastMessages != null)
                    ClientEventManagerChat.onAllLastMessages();
                break;
            case ChatCommandsFromServer.CHAT_SERVER_MESSAGE_FROM_CHANNEL:
            {
                uint channel_id = bytes.ReadUInt32();
                // The message is read in full before the channel lookup, so the stream is used up
                // even when the message is dropped.
                var chat_message = new ChatMessage(ChatMessage.MessageType.NORMAL);
                chat_message.fromBytes(bytes);
                ChatChannel chat_channel = chat_person.getChannel(channel_id);
                // a message for a channel the person has left is dropped
                if (chat_channel == null)
                    break;
                // The message is appended, and the event gets the channel id and the same message
                // object.
                chat_channel.channel_messages.Add(chat_message);
                if (ClientEventManagerChat.onMessageFromChannel != null)
                    ClientEventManagerChat.onMessageFromChannel(channel_id, chat_message);
                break;
            }
            case ChatCommandsFromServer.CHAT_SERVER_MESSAGE_FROM_PERSON:
            {
                // the person is the sender
                var chat_message = new ChatMessage(ChatMessage.MessageType.PRIVATE_RECEIVED);
                chat_message.fromBytes(bytes);
                // The message goes on the received list; messages the viewer sends are kept
                // through ChatModel.
                chat_person.received_private_messages.Add(chat_message);
                if (ClientEventManagerChat.onMessageFromPerson != null)
                    ClientEventManagerChat.onMessageFromPerson(chat_message);
                break;
            }
            case ChatCommandsFromServer.CHAT_SERVER_CHANNEL_JOINED:
            {
                // the channel id, then its last messages
                uint channel_id = bytes.ReadUInt32();
                // Only a channel the person still has gets the messages.
                ChatChannel chat_channel = chat_person.getChannel(channel_id);
                // the answer to a join of a channel left since
                if (chat_channel == null)
                    break;
                // The channel reads its last messages from the rest of the stream, and then the
                // join event fires.
                chat_channel.readAllMessages(bytes);
                if (ClientEventManagerChat.onChannelJoined != null)
                    ClientEventManagerChat.onChannelJoined(channel_id);
                break;
            }
            case ChatCommandsFromServer.CHAT_SERVER_CHANNEL_LEFT:
                // Only the channel's UInt32 id is read, and no event is raised.
                chat_person.leaveChannel(bytes.ReadUInt32());
                break;
        }
    }

    /// <summary>
    /// The battle server's commands, read on the main thread (the battle's screens
    /// read its units every frame). A hit or skill is the attacker's index and each changed unit's
    /// index and state.
    /// </summary>
    static void processBattle(BattleCommandFromServer command, MyBinaryReader bytes)
    {
        // The log line is written on the socket thread; the reading waits for the queued action.
        Dbg.logFormat("CommandProcessor.processBattle( {0} )   {1} bytes", command, bytes.BaseStream.Length);
        ClientEventManagerBase.invoke(() =>
        {
            // Read when the action runs. Every case except the first needs a processor set by an
            // earlier BATTLE_PROCESSOR_INFO, and queue order makes that hold when that command
            // arrives first.
            BattleProcessor processor = CurState.cur_battle_processor;
            switch (command)
            {
                case BattleCommandFromServer.BATTLE_PROCESSOR_INFO:
                    // A new processor replaces the current one and takes its battle id from
                    // cur_battle_base, which BATTLE_BASE_INFO's action set before the connection.
                    CurState.cur_battle_processor = processor = new BattleProcessor();
                    processor.battle_id = CurState.cur_battle_base.battle_id;
                    processor.fromBytes(bytes);
                    if (ClientEventManagerBattle.onBattleProcessorInfo != null)
                        ClientEventManagerBattle.onBattleProcessorInfo();
                    break;
                case BattleCommandFromServer.ALL_PLAYERS_READY:
                    // Both this case and the next store the index of the unit whose turn it is,
                    // then pass it to their own events.
                    processor.cur_unit_idx = bytes.ReadByte();
                    if (ClientEventManagerBattle.onAllPlayersReady != null)
                        ClientEventManagerBattle.onAllPlayersReady(processor.cur_unit_idx);
                    break;
                case BattleCommandFromServer.BATTLE_CAN_ATTACK:
                    processor.cur_unit_idx = bytes.ReadByte();
                    if (ClientEventManagerBattle.onBattleCanAttack != null)
                        ClientEventManagerBattle.onBattleCanAttack(processor.cur_unit_idx);
                    break;
                case BattleCommandFromServer.BATTLE_ROUND_NUM:
                    processor.cur_round_num = bytes.ReadByte();
                    if (ClientEventManagerBattle.onBattleRoundNum != null)
                        ClientEventManagerBattle.onBattleRoundNum();
                    break;
                case BattleCommandFromServer.BATTLE_STATE:
                case BattleCommandFromServer.BATTLE_SKILL_USED:
                {
                    // The hit index (UInt16), one skipped byte, then a byte count of pairs, each a
                    // unit index (byte) and that unit's state. A skill use has the same layout.
                    ushort hit_idx = bytes.ReadUInt16();
                    bytes.ReadByte();
                    // Each index picks a unit by its position in units_order, and that unit reads
                    // its own state from the stream.
                    for (int i = bytes.ReadByte(); i > 0; i--) processor.units_order[bytes.ReadByte()].readState(bytes, false);
                    if (ClientEventManagerBattle.onBattleState != null)
                        ClientEventManagerBattle.onBattleState(hit_idx);
                    break;
                }
                case BattleCommandFromServer.BATTLE_AUTOBATTLE_MODE:
                    // The flag is stored in CurState, where BATTLE_BASE_INFO cleared it before the
                    // battle.
                    CurState.autobattle_mode = bytes.ReadBoolean();
                    if (ClientEventManagerBattle.onBattleAutobattleFlag != null)
                        ClientEventManagerBattle.onBattleAutobattleFlag();
                    break;
                case BattleCommandFromServer.BATTLE_FINISHED:
                    // One statistics block per unit, in units_order's order. No count is sent, so
                    // the client's unit count must match the server's.
                    for (int i = 0; i < processor.units_order.Count; i++) processor.units_order[i].readAfterBattleStatistics(bytes);
                    if (ClientEventManagerBattle.onBattleFinished != null)
                        ClientEventManagerBattle.onBattleFinished();
                    break;
                default:
                    // An unhandled battle command is logged, and its bytes are left unread.
                    Dbg.logWarning("CommandProcessor.processBattle()   command {0} has no reader", command);
                    break;
            }
        });
    }
}
