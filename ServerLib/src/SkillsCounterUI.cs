/*
 * Shows the viewer's skill points from GlobalCache, rewriting the text every frame in Update, so a
 * change appears on the next frame without any event; animateSkillsPoints briefly pulses the
 * text's scale.
 */
using UnityEngine;

/// <summary>
/// The viewer's skill points.
/// </summary>
public class SkillsCounterUI : MonoBehaviour
{
    public tk2dTextMesh tk_points;

    private void Update()
    {
        tk_points.text = string.Format(CharEditS.SKILL_POINTS, GlobalCache.p_viewer.skill_points);
    }

    public void animateSkillsPoints()
    {
        StartCoroutine(TweenUI.scaleOriginalToNewAndBack(tk_points.gameObject, 1f, 1.2f, 0.2f, 0.2f, 0f));
    }

    public void animateSkillsPointsToDestination(Vector3 dest, float time)
    {
    }
}
