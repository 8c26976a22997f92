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

    // A unit's owner is compared with the viewer by its id.
    public static bool operator ==(BigUid a, BigUid b) { return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && !ReferenceEquals(b, null) && a.uid == b.uid); }
    public static bool operator !=(BigUid a, BigUid b) { return !(a == b); }
    public override bool Equals(object obj) { return obj is BigUid && ((BigUid)obj).uid == uid; }
    public override int GetHashCode() { return uid.GetHashCode(); }
}
