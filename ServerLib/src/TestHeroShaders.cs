/*
 * Debug IMGUI column like the base-shader tester, but aimed at character models. Init looks under
 * each child for a CharacterAnimCoef and collects the skinned and plain mesh renderers below that
 * component's object. Original and CritX8 then set the shader on every collected renderer's
 * material. Nothing changes until Init has been pressed.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestHeroShaders : MonoBehaviour
{
	public int id;

	public Shader shader_original;

	public Shader shader_critx8;

	private List<SkinnedMeshRenderer> smr = new List<SkinnedMeshRenderer>();

	private List<Renderer> mr = new List<Renderer>();

	private void Init()
	{
		for (int i = 0; i < base.transform.childCount; i++)
		{
			// GetComponentInChildren returns only the first active match, so at most one model is
			// taken per child, and children without one are skipped.
			CharacterAnimCoef animCoef = base.transform.GetChild(i).GetComponentInChildren<CharacterAnimCoef>();
			if (animCoef != null)
			{
				GameObject model = animCoef.gameObject;
				SkinnedMeshRenderer[] skinnedRenderers = model.GetComponentsInChildren<SkinnedMeshRenderer>();
				MeshRenderer[] meshRenderers = model.GetComponentsInChildren<MeshRenderer>();
				for (int j = 0; j < skinnedRenderers.Length; j++)
				{
					this.smr.Add(skinnedRenderers[j]);
				}
				for (int k = 0; k < meshRenderers.Length; k++)
				{
					this.mr.Add(meshRenderers[k]);
				}
			}
		}
	}

	private void setOriginal()
	{
		foreach (Renderer current in this.mr)
		{
			current.material.shader = this.shader_original;
		}
		// Skinned renderers are kept in their own list and get a second pass; repeated Init calls
		// only repeat the same assignment.
		foreach (SkinnedMeshRenderer skinned in this.smr)
		{
			skinned.material.shader = this.shader_original;
		}
	}

	private void setCritX8()
	{
		foreach (Renderer current in this.mr)
		{
			current.material.shader = this.shader_critx8;
		}
		foreach (SkinnedMeshRenderer skinned in this.smr)
		{
			skinned.material.shader = this.shader_critx8;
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
