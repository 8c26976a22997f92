using System.Collections.Generic;
using UnityEngine;

public class TestHeroShaders : MonoBehaviour
{
	public int id;

	public Shader shader_original;

	public Shader shader_critx8;

	private List<SkinnedMeshRenderer> smr = new List<SkinnedMeshRenderer>();

	private List<Renderer> mr = new List<Renderer>();

	/// <summary>
	/// Only children that have a CharacterAnimCoef are used, taking renderers under the first one
	/// found in each child. The lists grow on every press.
	/// </summary>
	private void Init()
	{
		for (int i = 0; i < base.transform.childCount; i++)
		{
			CharacterAnimCoef componentInChildren = base.transform.GetChild(i).GetComponentInChildren<CharacterAnimCoef>();
			if (componentInChildren != null)
			{
				GameObject gameObject = componentInChildren.gameObject;
				SkinnedMeshRenderer[] componentsInChildren = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
				MeshRenderer[] componentsInChildren2 = gameObject.GetComponentsInChildren<MeshRenderer>();
				for (int j = 0; j < componentsInChildren.Length; j++)
				{
					this.smr.Add(componentsInChildren[j]);
				}
				for (int k = 0; k < componentsInChildren2.Length; k++)
				{
					this.mr.Add(componentsInChildren2[k]);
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
		// Skinned renderers are kept in their own list; both lists must be swapped to change the
		// whole hero.
		foreach (SkinnedMeshRenderer current2 in this.smr)
		{
			current2.material.shader = this.shader_original;
		}
	}

	private void setCritX8()
	{
		foreach (Renderer current in this.mr)
		{
			current.material.shader = this.shader_critx8;
		}
		foreach (SkinnedMeshRenderer current2 in this.smr)
		{
			current2.material.shader = this.shader_critx8;
		}
	}

	private void OnGUI()
	{
		// Same column layout as TestBaseShaders; a distinct id keeps the columns apart.
		if (UnityEngine.GUI.Button(new Rect((float)(this.id * 75), 75f, 75f, 75f), "Init"))
		{
			this.Init();
		}
		if (UnityEngine.GUI.Button(new Rect((float)(this.id * 75), 150f, 75f, 75f), "Original"))
		{
			this.setOriginal();
		}
		if (UnityEngine.GUI.Button(new Rect((float)(this.id * 75), 225f, 75f, 75f), "CritX8"))
		{
			this.setCritX8();
		}
	}
}
