using UnityEngine;

/// <summary>
/// The missions place: the map shown.
/// </summary>
public class MissionRootUI : MonoBehaviour
{
    public byte curMapId = 0;

    public void setMap(byte map_id)
    {
        Dbg.logFormat("MissionRootUI.setMap( {0} )", map_id);
        curMapId = map_id;
    }
}
