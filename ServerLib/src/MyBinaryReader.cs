using System.IO;
using System.Text;

/// <summary>
/// Reads the body of a command from the server, in the layout ByteArray writes.
/// </summary>
public class MyBinaryReader : BinaryReader
{
    public MyBinaryReader(byte[] bytes) : base(new MemoryStream(bytes))
    {
    }

    public MyBinaryReader(Stream stream) : base(stream)
    {
    }

    /// <summary>
    /// ByteArray.writeString's layout: Int16 UTF-8 byte length, the bytes, then an Int16 zero.
    /// </summary>
    public override string ReadString()
    {
        short length = ReadInt16();
        string s = Encoding.UTF8.GetString(ReadBytes(length));
        ReadInt16();
        return s;
    }

    public BigUid ReadBigUid()
    {
        return new BigUid(ReadUInt64());
    }
}
