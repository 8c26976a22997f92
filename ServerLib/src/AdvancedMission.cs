/*
 * Shows star markers and a flag to match the star count in mission_state, after the base mission
 * handling has run. Each star fewer than five hides one more level object, counting down from
 * level_5. level_1 is never hidden, so at least one marker always stays visible.
 */
using UnityEngine;

public class AdvancedMission : MissionScript
{
    public GameObject level_1;
    public GameObject level_2;
    public GameObject level_3;
    public GameObject level_4;
    public GameObject level_5;
    public GameObject flag;

	public override void onMissions ()
	{
		base.onMissions ();
        // Markers are only switched off here, so all must start active; a count matching no case
        // leaves everything shown.
        switch ((MissionStarsTD)mission_state.stars)
        {
            // Only five stars keeps the flag.
            case MissionStarsTD.Five:
                break;
            case MissionStarsTD.Four:
                // With four stars, only level_5 and the flag are hidden, leaving level_1 to
                // level_4 shown.
                level_5.SetActive (false);
                flag.SetActive(false);
                break;
            case MissionStarsTD.Three:
                level_5.SetActive(false);
                level_4.SetActive(false);
                flag.SetActive(false);
                break;
            case MissionStarsTD.Two:
                level_5.SetActive(false);
                level_4.SetActive(false);
                level_3.SetActive(false);
                flag.SetActive(false);
                break;
            // With one star, every level marker except level_1 is hidden.
            case MissionStarsTD.One:
                level_5.SetActive(false);
                level_4.SetActive(false);
                level_3.SetActive(false);
                level_2.SetActive(false);
                flag.SetActive(false);
                break;
        }

	}
}
