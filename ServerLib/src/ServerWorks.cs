/// <summary>
/// Sends workshop commands to the main server. Adding work sends a stone type and count as two
/// bytes, and speeding up or collecting a work sends its 32-bit id. Opening a slot carries no
/// payload.
/// </summary>
class ServerWorks
{
    public static bool addWork(StoneType stone_type, byte stones_count)
    {
        ByteArray bytes = new ByteArray();
        bytes.writeByte((byte)stone_type);
        bytes.writeByte(stones_count);
        return Send.call(CommandFromClient.ADD_WORK, bytes);
    }

    public static bool speedUpWork(int work_id)
    {
        ByteArray bytes = new ByteArray();
        bytes.writeInt(work_id);
        return Send.call(CommandFromClient.SPEED_UP_WORK, bytes);
    }

    public static bool getWorkResult(int work_id)
    {
        ByteArray bytes = new ByteArray();
        bytes.writeInt(work_id);
        return Send.call(CommandFromClient.GET_WORK_RESULT, bytes);
    }

    public static bool openWorkshopSlot()
    {
        return Send.call_nodata(CommandFromClient.OPEN_WORKSHOP_SLOT);
    }
}
