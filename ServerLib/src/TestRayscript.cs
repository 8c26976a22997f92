/*
 * Debug component that logs mouse clicks on its collider with the configured message. Its onDown
 * and onUp darken or restore the tint of every tk2d sliced sprite beneath it, and NewEvent logs
 * the integer it receives.
 */
using UnityEngine;

public class TestRayscript : MonoBehaviour
{
	public string message;

	private void OnMouseDown()
	{
		Dbg.log("TestRayscript.OnMouseDown()   msg = " + this.message, true);
	}

	public void onDown()
	{
		Dbg.log("TestRayscript.onDown()", true);
		tk2dSlicedSprite[] sprites = base.gameObject.GetComponentsInChildren<tk2dSlicedSprite>();
		for (int i = 0; i < sprites.Length; i++)
		{
			// Tints to 30% grey; onUp restores full white.
			sprites[i].color = new Color(0.3f, 0.3f, 0.3f);
		}
	}

	public void onUp()
	{
		Dbg.log("TestRayscript.onUp()", true);
		tk2dSlicedSprite[] sprites = base.gameObject.GetComponentsInChildren<tk2dSlicedSprite>();
		for (int i = 0; i < sprites.Length; i++)
		{
			sprites[i].color = new Color(1f, 1f, 1f);
		}
	}

	public void NewEvent(int i)
	{
		Dbg.log("anim: " + i, true);
	}
}
