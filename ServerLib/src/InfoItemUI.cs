/*
 * Finds the child text meshes named TextName and TextValue on first use and caches them, looking
 * each up again only while its cache is null.
 */
using UnityEngine;

public class InfoItemUI : MonoBehaviour 
{
	private tk2dTextMesh txt_title;
	private tk2dTextMesh txt_value;

	public tk2dTextMesh tkTitle { get { if(txt_title == null){ txt_title = transform.Find("TextName").GetComponent<tk2dTextMesh>();} return txt_title ;}}
	public tk2dTextMesh tkValue { get { if(txt_value == null){ txt_value = transform.Find("TextValue").GetComponent<tk2dTextMesh>();} return txt_value ;}}
}
