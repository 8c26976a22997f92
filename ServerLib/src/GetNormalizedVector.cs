/*
 * Draws a stacked IMGUI button like the active toggle, but a click only flips the label flag and
 * logs the target's local rotation, world rotation and normalized Euler angles.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class GetNormalizedVector : MonoBehaviour
{
	public int id;

	public GameObject go;

	public GameObject go_light;

	public string btn_name = string.Empty;

	public bool active = true;

	public void setActiveGO()
	{
		this.active = !this.active;
		// Treats the Euler angles in degrees as a plain vector scaled to length 1, e.g. (0, 90, 0)
		// gives (0, 1, 0); go must be assigned.
		Vector3 normalized_angles = this.go.transform.eulerAngles.normalized;
		Dbg.log("localPosition.localRotation: " + this.go.transform.localRotation, true);
		Dbg.log("localPosition.rotation: " + this.go.transform.rotation, true);
		Dbg.log("localPosition.Normalize: " + normalized_angles, true);
	}

	private void OnGUI()
	{
		if (!UnityEngine.GUI.Button(new Rect(0f, this.id * 75, 75f, 75f), this.btn_name + ": " + this.active))
		{
			return;
		}
		this.setActiveGO();
	}
}
