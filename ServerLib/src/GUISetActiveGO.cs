/*
 * Draws a 75-pixel IMGUI button placed id*75 pixels down and labelled with the flag; each click
 * flips the flag and shows or hides the target object.
 */
using UnityEngine;

public class GUISetActiveGO : MonoBehaviour
{
	public int id;

	public GameObject go;

	public string btn_name = string.Empty;

	public bool active = true;

	public void setActiveGO()
	{
		this.active = !this.active;
		// The flag still flips when no target is set.
		if (this.go != null)
		{
			this.go.SetActive(this.active);
		}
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
