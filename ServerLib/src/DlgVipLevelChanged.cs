/// <summary>
/// Names the viewer's new VIP level.
/// </summary>
public class DlgVipLevelChanged : DlgBase
{
    protected override void Awake()
    {
        btn_ok.action_click += closeDlg;
        base.Awake();
    }

    void OnEnable()
    {
        // The level is read each time the dialog is enabled, so a reused instance shows the
        // current level rather than an earlier one.
        setSubtitle(CommonUIFuncs.vipLevel(GlobalCache.p_viewer.vip_info.vip_level));
    }

    protected override void onChangeLanguage()
    {
        setTitle(DialogsS.DLG_VIP_LEVEL_CHANGED);
        btn_ok.setName(BaseS.OK);
    }
}
