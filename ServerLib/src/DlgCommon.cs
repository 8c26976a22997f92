/*
 * Message box: initDlgCommon fills the title and text, OK closes the dialog, and the OK label
 * follows language changes.
 */
using UnityEngine;

public class DlgCommon : DlgBase
{
    protected override void Awake()
    {
        base.Awake();

        btn_ok.action_click += closeDlg;
    }

    public void initDlgCommon(string title, string message)
    {
        setTitle(title);
        setSubtitle(message);
    }

    protected override void onChangeLanguage()
    {
        btn_ok.setName(BaseS.OK);
    }
}
