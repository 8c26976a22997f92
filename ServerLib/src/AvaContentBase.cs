/*
 * Shows a hero's name on the "TextName" child: init shows or hides it, setName shows it with a
 * name, setNotActive empties and hides it, and gray marks a hero that is not normal. Glow is only
 * logged.
 */
using UnityEngine;

/// <summary>
/// A hero's avatar in a team or reserve slot: its name, colour and glow.
/// </summary>
public class AvaContentBase : MonoBehaviour
{
    /// <summary>
    /// The child is found again on each access, not kept.
    /// </summary>
    protected tk2dTextMesh tmName { get { return transform.Find("TextName").GetComponent<tk2dTextMesh>(); } }

    public void init(bool is_active, bool is_interactive)
    {
        tmName.gameObject.SetActive(is_active);
    }

    /// <summary>
    /// This also shows a name that setNotActive hid.
    /// </summary>
    public void setName(string name) { tmName.gameObject.SetActive(true); tmName.text = name; }

    public void setNotActive()
    {
        tmName.text = string.Empty;
        tmName.gameObject.SetActive(false);
    }

    public void setAvaColor(bool is_normal) { tmName.color = is_normal ? Color.white : Color.gray; }

    public void setEnableGlow(bool enable, HeroAvaGlowMode glow_mode)
    {
        Dbg.logFormat("AvaContentBase.setEnableGlow( {0}, {1} )   {2}", enable, glow_mode, name);
    }
}
