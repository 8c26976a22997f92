using System.Collections.Generic;

/// <summary>
/// The viewer's tickets (PERSON_TICKETS_INFO): a byte count, then each ticket id (Int32) and count (Int32).
/// </summary>
public class PersonTicketsInfo
{
    public Dictionary<TicketId, int> tickets = new Dictionary<TicketId, int>();

    public void fromBytes(MyBinaryReader bytes)
    {
        tickets.Clear();
        for (int i = bytes.ReadByte(); i > 0; i--) tickets[(TicketId)bytes.ReadInt32()] = bytes.ReadInt32();
    }

    public int raid_tickets
    {
        get
        {
            int cnt;
            tickets.TryGetValue(TicketId.RAID, out cnt);
            return cnt;
        }
    }
}
