/// <summary>
/// A length-prefixed byte block (Int16 byte count, then the bytes) that its subclass parses once read.
/// </summary>
public abstract class DORDAVIOString
{
    protected byte[] bytes = new byte[0];
    protected int len;

    public void fromBytes(MyBinaryReader reader)
    {
        len = reader.ReadInt16();
        bytes = reader.ReadBytes(len);
        justReadedFromBytes();
    }

    public void toBytes(ByteArray byte_array)
    {
        byte_array.writeShort((short)len);
        byte_array.writeBytes(bytes, 0, len);
    }

    protected abstract void justReadedFromBytes();
}
