/*
 * Encodes unit management commands for the main server. Almost every payload starts with the
 * unit's user id as a 32-bit int, followed by the action's arguments, while the energy and
 * skill-point purchases carry none. Each method returns Send's result unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class ServerUnits
{
    public static bool moveUnit(int unit_user_id, UnitPos pos)
    {
        ByteArray bytes = new ByteArray();
        bytes.writeInt(unit_user_id);
        // The position enum is narrowed to a signed byte, so its values must fit in -128 to 127.
        bytes.writeSignedByte((SByte)pos);
        return Send.call(CommandFromClient.BARRACKS_MOVE_UNIT, bytes);
    }

    public static bool getUnitInfo(BigUid owner_uid, int unit_id)
    {
        ByteArray bytes = new ByteArray();
        // The owner uid writes itself before the unit id.
        owner_uid.toBytes(bytes);
        bytes.writeInt(unit_id);
        return Send.call(CommandFromClient.GET_UNIT_INFO, bytes);
    }

    public static bool incUnitSkill(int unit_user_id, SkillItemId skill_item_id)
    {
        ByteArray bytes = new ByteArray();
        bytes.writeInt(unit_user_id);
        bytes.writeShort((Int16)skill_item_id);
        return Send.call(CommandFromClient.IMPROVE_SKILL, bytes);
    }

    public static bool insertRune(int unit_user_id, byte runeset_idx)
    {
        ByteArray bytes = new ByteArray();
        bytes.writeInt(unit_user_id);
        // Same layout as insertRunes with a one-element list: a count of 1, then the index.
        bytes.writeByte(1);           // runeset_idx.size()
        bytes.writeByte(runeset_idx);
        return Send.call(CommandFromClient.INSERT_RUNES, bytes);
    }

    public static bool insertRunes(int unit_user_id, List<byte> runeset_idxs)
    {
        ByteArray bytes = new ByteArray();
        bytes.writeInt(unit_user_id);
        // The count is cast to byte, so the list must hold at most 255 indices for the count to
        // match the bytes that follow.
        bytes.writeByte((byte)runeset_idxs.Count);
        foreach (byte runeset_idx in runeset_idxs)
        {
            bytes.writeByte(runeset_idx);
        }
        return Send.call(CommandFromClient.INSERT_RUNES, bytes);
    }

    public static bool upParamsBySoul(int unit_user_id, byte stats_type)
    {
        ByteArray bytes = new ByteArray();
        bytes.writeInt(unit_user_id);
        bytes.writeByte(stats_type);
        return Send.call(CommandFromClient.UP_PARAMS_BY_SOUL, bytes);
    }

    public static bool usePotionToUnit(int unit_user_id, byte potion_type)
    {
        ByteArray bytes = new ByteArray();
        bytes.writeInt(unit_user_id);
        bytes.writeByte(potion_type);
        return Send.call(CommandFromClient.USE_POTION, bytes);
    }

    public static bool colorLevelUp(int unit_user_id)
    {
        ByteArray bytes = new ByteArray();
        bytes.writeInt(unit_user_id);
        return Send.call(CommandFromClient.COLOR_LEVEL_UP, bytes);
    }


    public static bool buyEnergyForUnits()
    {
        return Send.call_nodata(CommandFromClient.BUY_ENERGY);
    }

    public static bool buySkillPoints()
    {
        return Send.call_nodata(CommandFromClient.BUY_SKILL_POINTS);
    }
}
