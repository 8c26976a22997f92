/// <summary>
/// The dialog a main menu button opens; it shows its title.
/// </summary>
public class DlgPrizeCalendar : DlgBase
{
    protected override void onChangeLanguage()
    {
        setTitle(BaseS.CALENDAR);
    }
}
