/// <summary>
/// Packs award levels into two 32-bit words, data for levels reached and got_data for levels
/// already claimed, with a 5-bit field per award. getShift maps each AwardId to a slot from 0 to 5
/// and multiplies it by 5 to get a bit offset, so the six fields fill bits 0–29. Each level
/// therefore must fit in 0–31. Several ids map to the same slot, so they read and write the same
/// bits of a word. The set methods overwrite one field in place and the level methods read it back.
/// </summary>
public class SixAwardsHolder
{
    public uint      data;
    public uint      got_data;

    public SixAwardsHolder()
    {
    }

    public void fromBytes(MyBinaryReader bytes)
    {
        data = bytes.ReadUInt32();
        got_data = bytes.ReadUInt32();
    }

    public void setTaskDone(AwardId award_id, byte new_award_level)
    {
        changeData(award_id, new_award_level, ref data);
    }

    public byte awardLevelDone(AwardId award_id)
    {
        return awardLevel(award_id, data);
    }

    public void setAwardsGot(AwardId award_id, byte award_level)
    {
        changeData(award_id, award_level, ref got_data);
    }

    public byte awardLevelGot(AwardId award_id)
    {
        return awardLevel(award_id, got_data);
    }

    byte awardLevel(AwardId award_id, uint info)
    {
        int shift = getShift(award_id);
        // Masking with 31 keeps five bits, e.g. slot 2 reads bits 10–14.
        return (byte)((info >> shift) & 31u);
    }

    // если внутрь добавить 0 то пользователь не должен получить награду
    void changeData(AwardId award_id, byte award_level, ref uint info)
    {
        int shift = getShift(award_id);
        // Clears the old field first so the OR below does not merge old and new bits.
        info = info & ~(31u << shift);
        info = info | ((uint)award_level << shift);
    }

    int getShift(AwardId award_id)
    {
        int shift = 0;
        switch (award_id)
        {
        case AwardId.AI_CRYSTAL_SPENT:
            shift = 0;
            break;
        case AwardId.AI_GOLD_SPENT:
            shift = 1;
            break;
        case AwardId.AI_ONEND_DAYS_COUNT:
            shift = 2;
            break;
        case AwardId.AI_TOTAL_DAYS_COUNT:
            shift = 3;
            break;

        // Ids from here on reuse slots 0, 1 and 3, sharing bits with the ids above that have the
        // same slot.
        case AwardId.AI_WINS_COUNT:
            shift = 0;
            break;
        case AwardId.AI_WINS_ONEND:
            shift = 1;
            break;
        case AwardId.AI_BATTLES_WO_LOSTS:
            shift = 3;
            break;

        case AwardId.AI_MISSIONS_COUNT:
            shift = 4;
            break;
        case AwardId.AI_MISSIONS_DONE:
            shift = 5;
            break;

        case AwardId.AI_ARENA_1X1_BATTLES_COUNT:
            shift = 0;
            break;
        case AwardId.AI_GROUP_BATTLES_COUNT:
            shift = 1;
            break;
        case AwardId.AI_TOUR_BATTLES_COUNT:
            shift = 2;
            break;
        case AwardId.AI_IN_TOURTOP_COUNT:
            shift = 3;
            break;
        case AwardId.AI_TOUR_WINS_COUNT:
            shift = 4;
            break;
        case AwardId.AI_OFFLINE_ARENA_BATTLES_COUNT:
            shift = 5;
            break;

        case AwardId.AI_MAGIC_USE_COUNT:
            shift = 0;
            break;
        case AwardId.AI_SKILL_USE_COUNT:
            shift = 1;
            break;
        case AwardId.AI_MAX_ITEM_LEVEL:
            shift = 2;
            break;
        case AwardId.AI_GOLD_WON_ARENA_1X1:
            shift = 3;
            break;
        case AwardId.AI_CRYSTALS_WON_ARENA_1X1:
            shift = 4;
            break;

        case AwardId.AI_WINS_ADAY:
            shift = 0;
            break;
        case AwardId.AI_SKILL_USE_ADAY:
            shift = 1;
            break;
        case AwardId.AI_ARENA_1X1_WINS_ADAY:
            shift = 3;
            break;
        case AwardId.AI_ENERGY_SPENT_ADAY:
            shift = 4;
            break;

        case AwardId.AI_USER_ITEM_LVL_UP_AWEEK:
            shift = 0;
            break;
        case AwardId.AI_STONES_GOT_BY_WORK_AWEEK:
            shift = 1;
            break;
        case AwardId.AI_STONES_GOT_BY_CHEST_AWEEK:
            shift = 2;
            break;
        case AwardId.AI_SKILL_LVL_UP_AWEEK:
            shift = 3;
            break;
        // An unknown id is logged and keeps shift 0, so it falls on slot 0.
        default:
            Dbg.logErr("SixAwardsHolder.getShift( award_id {0} )   wrong award_id", award_id);
            break;
        }

        // Example: AI_MISSIONS_DONE is slot 5, giving offset 25 and bits 25–29.
        shift *= 5; // FIELDS_LEN;

        return shift;
    }
}
