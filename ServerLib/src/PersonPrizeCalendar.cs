/// <summary>
/// The viewer's prize calendar: whether the next day's award can be got (PRIZE_CALENDAR_UPDATED).
/// </summary>
public class PersonPrizeCalendar
{
    public byte awards_got;
    public bool isNextAwardAvailable;

    public void fromBytes(MyBinaryReader bytes)
    {
        awards_got = bytes.ReadByte();
        isNextAwardAvailable = bytes.ReadBoolean();
    }
}
