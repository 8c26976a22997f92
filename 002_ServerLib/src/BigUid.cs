/// <summary>
/// A viewer's id over all servers.
/// </summary>
public class BigUid
{
    public readonly ulong uid;

    public BigUid(ulong uid)
    {
        this.uid = uid;
    }

    public void toBytes(ByteArray bytes)
    {
        bytes.writeUnsignedLong(uid);
    }

    public override string ToString()
    {
        return uid.ToString();
    }
}
