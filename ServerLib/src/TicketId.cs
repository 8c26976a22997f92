/// <summary>
/// Int-backed ticket kinds. UNKNOWN is 0, the default value, followed by RAID at 1 and CHANGE_OWNER
/// at 2.
/// </summary>
public enum TicketId : int
{
	UNKNOWN,
	RAID,
	CHANGE_OWNER
}
