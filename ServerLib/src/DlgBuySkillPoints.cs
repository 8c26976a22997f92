/// <summary>
/// Buys skill points for crystals.
/// </summary>
public class DlgBuySkillPoints : DlgBase
{
    protected override void Awake()
    {
        btn_ok.action_click += buy;
        base.Awake();
    }

    protected override void onChangeLanguage()
    {
        setTitle(DialogsS.DLG_BUY_SKILL_POINTS_TITLE);
        btn_ok.setName(DialogsS.DLG_BUY_SKILL_POINTS_BTN);
    }

    private void buy()
    {
        // The request goes to the server and the dialog closes at once, without waiting for a
        // reply.
        ServerUnits.buySkillPoints();
        closeDlg();
    }
}
