/*
 * Builds the payloads for battle-server commands and sends each through the battle overloads of
 * Send, returning Send's result unchanged. Each method writes its arguments into a fresh ByteArray
 * in a fixed order that the server reads back. Commands such as surrender and escape send no
 * payload at all. The handshake is the only call here that passes force, which lets it skip Send's
 * per-command check.
 */
using System;
using UnityEngine;

public class ServerBattle
{
    public static bool sendClientIsReadyForBattle(int battle_id)
    {
        Dbg.logFormat("ServerBattle.sendClientIsReadyForBattle( battle_id {0} )", battle_id);
        ByteArray bytes = new ByteArray();
        bytes.writeInt(battle_id);
        return Send.call(BattleCommandFromClient.CLIENT_IS_READY_FOR_BATTLE, bytes);
    }

    public static bool sendBattleServerHandshake()
    {
        Dbg.logFormat("ServerBattle.sendBattleServerHandshake()   GlobalCache.viewer_id {0}", GlobalCache.viewer_id);
        ByteArray bytes = new ByteArray();
        GlobalCache.viewer_id.toBytes(bytes);
        // force is true so the handshake is not held back by Send's check; the viewer id
        // serialises itself into the buffer first.
        return Send.call(BattleCommandFromClient.BSERVER_HANDSHAKE, bytes, 0, true);
    }

    public static bool hitAnimationEnded(ushort hit_idx)
    {
        ByteArray bytes = new ByteArray();
        bytes.writeUnsignedShort(hit_idx);
        // The hit index goes out as an unsigned 16-bit value, so indices range from 0 to 65535.
        return Send.call(BattleCommandFromClient.HIT_ANIMATION_ENDED, bytes);
    }

    public static bool makeHit(byte target_idx)
    {
        Dbg.logFormat("ServerBattle.makeHit( target_idx {0} )", target_idx);
        ByteArray bytes = new ByteArray();
        bytes.writeByte(target_idx);
        return Send.call(BattleCommandFromClient.BATTLE_MAKE_HIT, bytes);
    }

    public static bool useSkill(byte target_idx, SkillItemId skill_id)
    {
        ByteArray bytes = new ByteArray();
        bytes.writeByte(target_idx);
        // The payload is the target byte followed by the skill id narrowed to 16 bits.
        bytes.writeShort((Int16)skill_id);
        return Send.call(BattleCommandFromClient.BATTLE_USE_SKILL, bytes);
    }

    public static bool setAutobattle(bool is_checked)
    {
        ByteArray bytes = new ByteArray();
        // Booleans are sent as one byte, 1 for checked and 0 otherwise; setPause uses the same
        // encoding.
        bytes.writeByte(is_checked ? (byte)1 : (byte)0);
        return Send.call(BattleCommandFromClient.SET_AUTOBATTLE, bytes);
    }

    public static bool setPause(bool is_checked)
    {
        ByteArray bytes = new ByteArray();
        bytes.writeByte(is_checked ? (byte)1 : (byte)0);
        return Send.call(BattleCommandFromClient.SET_PAUSE, bytes);
    }

    public static bool doFastBattle()
    {
        return Send.call_nodata(BattleCommandFromClient.BATTLE_FAST_END);
    }

    public static bool doFastWinDev(bool is_first_tutorial_battles, bool is_lose)
    {
        ByteArray bytes = new ByteArray();
        // Field order matters: the tutorial flag is written before the lose flag.
        bytes.writeBool(is_first_tutorial_battles);
        bytes.writeBool(is_lose);
        return Send.call(BattleCommandFromClient.BATTLE_FAST_WIN_DEV, bytes);
    }

    public static bool doSurrender()
    {
        return Send.call_nodata(BattleCommandFromClient.BATTLE_SURRENDER);
    }

    public static bool doEscape()
    {
        return Send.call_nodata(BattleCommandFromClient.BATTLE_ESCAPE);
    }

    public static bool tutorialMakeCurUnitHit()
    {
        return Send.call_nodata(BattleCommandFromClient.TUTORIAL_MAKE_CUR_UNIT_HIT);
    }

    public static bool tutorialUseCurUnitSkill(bool first_skill)
    {
        ByteArray bytes = new ByteArray();
        // 1 selects the first skill, 0 the other.
        bytes.writeByte(first_skill ? (byte)1 : (byte)0);
        return Send.call(BattleCommandFromClient.TUTORIAL_USE_CUR_UNIT_SKILL, bytes);
    }

    public static bool terminateTutorialBattle()
    {
        return Send.call_nodata(BattleCommandFromClient.TERMINATE_TUTORIAL_BATTLE);
    }
}
