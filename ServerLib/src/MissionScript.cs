using UnityEngine;

/// <summary>
/// A mission on the missions place: tapped, it opens the mission's prepare dialog (or the raid
/// dialog, when its raid child is tapped).
/// </summary>
public class MissionScript : Clicked3DItemBase
{
    public byte map_id;
    public byte mission_id;
    public FightMissionDoneInfo mission_state;

    void OnEnable()
    {
        mission_state = GlobalCache.p_viewer.getMissionDoneInfo(map_id, mission_id);
        if (mission_state != null)
            onMissions();
    }

    public virtual void onMissions()
    {
        Dbg.logFormat("MissionScript.onMissions( {0}, {1} )   stars {2}", map_id, mission_id, mission_state.stars);
    }

    public override void onColliderClick()
    {
        base.onColliderClick();
        if (mission_state != null)
            Managers.dlgManager().addDlgPrepareBattle(mission_state);
    }
}
