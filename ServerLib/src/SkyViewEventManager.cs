/*
 * A static event hub of public Action fields. Each starts as an empty delegate, so invoking one
 * with no subscribers does nothing instead of throwing, and handlers join with +=, as SoulPartUI
 * and Starter do.
 */
using System;

/// <summary>
/// Events of the game's screens, raised on the main thread.
/// </summary>
public static class SkyViewEventManager
{
    public static Action onChangeLanguage = delegate { };
    public static Action<DlgBase> closeDlg = delegate { };
    public static Action onGameWasInitFromStarter = delegate { };
    public static Action onAddDlg = delegate { };
    public static Action<bool> onMainMenuCaptionsEnable = delegate { };
    public static Action onChangeSkillPointsFromZero = delegate { };
    public static Action onChangeStoneDoneCountFromZero = delegate { };

    public static Action onRefreshUnitRune = delegate { };
    public static Action<DlgBase> openDlg = delegate { };
}
