/// <summary>
/// Asks the main server to assemble cnt runes, sending the rune id as 16 bits and then the count as
/// 32 bits.
/// </summary>
class ServerRunes
{
    public static bool assembleRune(RuneItemId rune_item_id, int cnt)
    {
        ByteArray bytes = new ByteArray();
        bytes.writeShort((short)rune_item_id);
        bytes.writeInt(cnt);
        return Send.call(CommandFromClient.ASSEMBLE_RUNE, bytes);
    }
}
