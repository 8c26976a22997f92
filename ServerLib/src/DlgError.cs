/*
 * Error box whose OK button runs every action registered by initDlgError, clears them and closes
 * the dialog. The optional cancel button, shown for choosing another server, clears the actions
 * and requests the server list without closing.
 */
using System;
using System.Collections.Generic;

public class DlgError : DlgBase
{
    private List<Action> actions_click = new List<Action>();

    protected override void Awake()
    {
        btn_ok.action_click += onBtnClick;
        btn_cancel.action_click += onBtnCancelClick;

        base.Awake();
    }

    public void initDlgError(string title, string message, string btn_name, System.Action action_click, bool show_choose_server_btn)
    {
        setTitle(title);
        setSubtitle(message);
        btn_ok.setName(btn_name);
        btn_cancel.gameObject.SetActive(show_choose_server_btn);
        // OK moves to -160 on x when the cancel button is shown, and stays at 0 otherwise.
        btn_ok.moveInsideAnchorX(show_choose_server_btn ? -160 : 0);

        if (action_click != null)
        {
            Dbg.logFormat("DlgError.initDlgError( title {0}, message {1}, action_click.name {2} )", title, message, action_click.Method.Name);
            // Actions pile up across calls until OK or cancel clears them.
            actions_click.Add(action_click);
        }

        btn_ok.setInteractive(true);
        printSomeLogs();
    }

    private void onBtnClick()
    {
        foreach (Action action in actions_click)
            action();

        clear();
        closeDlg();
    }

    private void onBtnCancelClick()
    {
        clear();
        ServerChooser.getServerInfos();
    }

    private void clear()
    {
        btn_ok.setInteractive(false);
        actions_click.Clear();
    }

    protected override void onChangeLanguage()
    {
        btn_cancel.setName(DialogsS.DLG_ERROR_BTN_CANCEL);
    }

    private void printSomeLogs()
    {
        MyTime.print();
    }
}
