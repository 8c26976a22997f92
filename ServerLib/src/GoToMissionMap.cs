/// <summary>
/// Switches to a mission map. Map 0 while the current map is also 0 goes to the main menu; any
/// other case loads the main map scene and moves to the requested map.
/// </summary>
public class GoToMissionMap{
	public static void gotoNewMap(byte new_map_id) {
		if(new_map_id == 0 && Managers.missionRootUI().curMapId == 0) {
			Managers.scnManager().setViewScene(SceneLocationId.LOC_MAINMENU, SceneLocationId.LOC_MAINMENU);
		}
		else {
			forceGotoNewMap(new_map_id);
		}
	}
	
	public static void forceGotoNewMap(byte new_map_id) {
		Managers.scnManager().setViewScene(SceneLocationId.LOC_MAINMAP, SceneLocationId.LOC_MAINMENU);
		Managers.mapOfMapsController().goToMap(new_map_id);
	}
}
