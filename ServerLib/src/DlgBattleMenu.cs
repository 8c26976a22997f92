/// <summary>
/// The battle's menu: surrender, escape or a fast end of the battle.
/// </summary>
public class DlgBattleMenu : DlgBase
{
    ButtonScript btn_fast_battle;

    protected override void Awake()
    {
        // Find returns null when no child is named btn_fast_battle, and GetComponent then throws,
        // so the prefab must have that child.
        btn_fast_battle = transform.Find("btn_fast_battle").GetComponent<ButtonScript>();
        // Each button sends its request to the server and then closes the menu: OK surrenders,
        // Cancel escapes, and the third button ends the battle fast.
        btn_ok.action_click += () =>
        {
            ServerBattle.doSurrender();
            closeDlg();
        };
        btn_cancel.action_click += () =>
        {
            ServerBattle.doEscape();
            closeDlg();
        };
        btn_fast_battle.action_click += () =>
        {
            ServerBattle.doFastBattle();
            closeDlg();
        };
        base.Awake();
    }

    protected override void onChangeLanguage()
    {
        setTitle(DialogsS.DLG_BATTLE_MENU_TITLE);
        btn_ok.setName(DialogsS.DLG_BATTLE_MENU_SURRENDER);
        btn_cancel.setName(DialogsS.DLG_BATTLE_MENU_ESCAPE);
        btn_fast_battle.setName(DialogsS.DLG_BATTLE_MENU_FAST);
        btn_close.setName(BaseS.CLOSE);
    }
}
