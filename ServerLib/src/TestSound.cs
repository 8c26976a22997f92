/*
 * Adds a box collider on Awake so mouse clicks register, and plays the chosen UI sound on each
 * click.
 */
using UnityEngine;

public class TestSound : MonoBehaviour
{
	public SoundUIId sound_ui_id_click = SoundUIId.BIRDS_001;

	private void Awake()
	{
		base.gameObject.AddComponent<BoxCollider>();
	}

	private void OnMouseDown()
	{
		Managers.audioManager().playUI(this.sound_ui_id_click);
	}
}
