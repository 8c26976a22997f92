/// <summary>
/// The crystals a mission's star brought.
/// </summary>
public class DlgAwardPassedMission : DlgBase
{
    protected override void Awake()
    {
        // The handler is attached before base.Awake() so the OK button closes the dialog.
        btn_ok.action_click += closeDlg;
        base.Awake();
    }

    public void init(MissionId mission_id, byte stars, int crystals)
    {
        setTitle(MissionNames.getMissionName(mission_id));
        // Stars go into the format as argument 0 and crystals as argument 1.
        setSubtitle(string.Format(DialogsS.DLG_AWARD_PASSED_MISSION, stars, crystals));
    }

    protected override void onChangeLanguage() { btn_ok.setName(BaseS.OK); }
}
