/// <summary>
/// The dialog a main menu button opens; it shows its title.
/// </summary>
public class DlgPost : DlgBase
{
    protected override void onChangeLanguage()
    {
        setTitle(BaseS.POST);
    }
}
