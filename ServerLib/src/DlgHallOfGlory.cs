/// <summary>
/// The dialog a main menu button opens; it shows its title.
/// </summary>
public class DlgHallOfGlory : DlgBase
{
    protected override void onChangeLanguage()
    {
        setTitle(BaseS.HALL_OF_GLORY_PASS);
    }
}
