/*
 * Debug IMGUI column of three buttons placed id*75 pixels across, used to swap the shader on the
 * mesh renderers under this object's children. Init must be pressed first: it collects the
 * MeshRenderers, tags them Static and adds a StaticBatchingHelper. Original and CritX8 then set
 * every collected material to the matching shader.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestBaseShaders : MonoBehaviour
{
	public int id;

	public Shader shader_original;

	public Shader shader_critx8;

	private List<Renderer> mr = new List<Renderer>();

	private void Init()
	{
		// Only the children and their descendants are scanned, so a renderer on this object itself
		// is skipped; pressing Init again collects each renderer a second time.
		for (int i = 0; i < base.transform.childCount; i++)
		{
			GameObject child = base.transform.GetChild(i).gameObject;
			if (child != null)
			{
				MeshRenderer[] meshRenderers = child.GetComponentsInChildren<MeshRenderer>();
				for (int j = 0; j < meshRenderers.Length; j++)
				{
					meshRenderers[j].tag = "Static";
					this.mr.Add(meshRenderers[j]);
				}
			}
		}
		base.gameObject.AddComponent<StaticBatchingHelper>();
	}

	private void setOriginal()
	{
		foreach (Renderer current in this.mr)
		{
			// Renderer.material hands each renderer its own material instance, so shared materials
			// are left unchanged.
			current.material.shader = this.shader_original;
		}
	}

	private void setCritX8()
	{
		foreach (Renderer current in this.mr)
		{
			current.material.shader = this.shader_critx8;
		}
	}

	private void OnGUI()
	{
		if (UnityEngine.GUI.Button(new Rect(this.id * 75, 75f, 75f, 75f), "Init"))
		{
			this.Init();
		}
		if (UnityEngine.GUI.Button(new Rect(this.id * 75, 150f, 75f, 75f), "Original"))
		{
			this.setOriginal();
		}
		if (UnityEngine.GUI.Button(new Rect(this.id * 75, 225f, 75f, 75f), "CritX8"))
		{
			this.setCritX8();
		}
	}
}
