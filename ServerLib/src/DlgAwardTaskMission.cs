/// <summary>
/// The awards a task mission brought.
/// </summary>
public class DlgAwardTaskMission : DlgBase
{
    protected override void Awake()
    {
        btn_ok.action_click += closeDlg;
        base.Awake();
    }

    public void init(TaskMissionDoneInfo m_state)
    {
        setTitle(MissionNames.getMissionName(m_state.getMissionId()));
        // Each award becomes one AWARD_VALUE text with its type and count, and the texts are
        // joined by commas; an empty award list gives an empty subtitle.
        setSubtitle(string.Join(", ", m_state.taskAwards.ConvertAll(a => string.Format(DialogsS.AWARD_VALUE, a.task_award_type, a.count))));
    }

    protected override void onChangeLanguage() { btn_ok.setName(BaseS.OK); }
}
