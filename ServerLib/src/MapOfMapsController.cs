using UnityEngine;

/// <summary>
/// The main map: the mission maps, one of which is in view.
/// </summary>
public class MapOfMapsController : MonoBehaviour
{
    public byte cur_map_id = 0;

    public void goToMap(byte map_id)
    {
        Dbg.logFormat("MapOfMapsController.goToMap( {0} )", map_id);
        cur_map_id = map_id;
    }
}
