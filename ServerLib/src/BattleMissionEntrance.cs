/*
 * The mission model's check runs first, and only a start request that returns true closes the
 * dialogs and blocks the screen for loading. showWhyCantStartBattle is a separate path that adds a
 * tooltip to the tapped item.
 */
using UnityEngine;

/// <summary>
/// Starts a mission's battle or explains by tooltip why it cannot start (no heroes, no energy).
/// </summary>
public class BattleMissionEntrance : MonoBehaviour
{
    public void startFightMission(byte map_id, byte mission_id)
    {
        if (!MissionModel.canStartFightMission(map_id, mission_id))
            return;
        if (ServerMissions.startMissionBattle(map_id, mission_id))
        {
            Managers.dlgManager().CloseAllDlg();
            Managers.blockedGUI().blockLoading(LoadingTipS.TITLE_BATTLE);
        }
    }

    public void showWhyCantStartBattle(byte map_id, tk2dUIItem uiitem)
    {
        // An empty brigade is reported before missing energy, so at most one tooltip is added, and
        // none if both checks pass.
        if (MissionModel.brigadeNoUnits())
            Managers.tipManager().AddTooltipInfo(string.Format(BaseS.NOT_ENOUGH_HEROES_IN_SQUAD_BTN, DialogsS.DLG_PREPARE_BATTLE_BTN_BRIGADE), uiitem);
        else if (!UnitsModel.hasBrigadeUnitsEnergy())
            Managers.tipManager().AddTooltipInfo(DialogsS.DLG_PREPARE_BATTLE_NO_ENERGY, uiitem);
    }
}
