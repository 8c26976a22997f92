/*
 * Places are registered by id with addPlace and switched with setViewScene, which records the
 * target and back ids, hides every other registered place, shows the target if it is registered,
 * and turns the main menu captions on only for the main menu. A target never registered leaves
 * every place hidden.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one place at a time: the place's object is active, the others are hidden, and the way back
/// is remembered.
/// </summary>
public class ScnManager : SingletonMonoBehaviour<ScnManager>
{
    private readonly Dictionary<SceneLocationId, GameObject> places = new Dictionary<SceneLocationId, GameObject>();

    public SceneLocationId cur_location = SceneLocationId.LOC_MAINMENU;
    public SceneLocationId back_location = SceneLocationId.LOC_MAINMENU;
    public bool up_menu_visible = true;

    public void addPlace(SceneLocationId location_id, GameObject go_place)
    {
        places[location_id] = go_place;
        // Matched against cur_location, so a place registered after the switch to it still shows.
        go_place.SetActive(location_id == cur_location);
    }

    public void setViewScene(SceneLocationId to, SceneLocationId back)
    {
        Dbg.logFormat("ScnManager.setViewScene( {0}, back {1} )", to, back);
        cur_location = to;
        back_location = back;
        foreach (KeyValuePair<SceneLocationId, GameObject> place in places)
        {
            if (place.Key != to)
                place.Value.SetActive(false);
        }
        if (places.ContainsKey(to))
            places[to].SetActive(true);
        SkyViewEventManager.onMainMenuCaptionsEnable(to == SceneLocationId.LOC_MAINMENU);
    }

    public void forciblySetUpMenuVisible(bool visible)
    {
        up_menu_visible = visible;
    }

    /// <summary>
    /// Throws KeyNotFoundException for an id never added.
    /// </summary>
    public GameObject placeObject(SceneLocationId location_id) { return places[location_id]; }
}
