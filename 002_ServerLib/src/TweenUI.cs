using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Coroutines that change a transform over time; each ends at its target value.
/// </summary>
public static class TweenUI
{
    public static IEnumerator tweenScaleGameObj(GameObject go, float from, float to, float duration)
    {
        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            if (go == null) yield break;
            setScale(go, from + (to - from) * t / duration);
            yield return null;
        }
        if (go != null) setScale(go, to);
    }

    public static IEnumerator tweenGameObjInLocalPos(GameObject go, Vector3 from, Vector3 to, float duration)
    {
        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            if (go == null) yield break;
            go.transform.localPosition = from + (to - from) * (t / duration);
            yield return null;
        }
        if (go != null) go.transform.localPosition = to;
    }

    /// <summary>
    /// Waits delay, moves as above, then calls on_done.
    /// </summary>
    public static IEnumerator tweenGameObjInLocalPos(GameObject go, Vector3 from, Vector3 to, float duration, float delay, Action on_done)
    {
        if (delay > 0f) yield return new WaitForSeconds(delay);
        yield return tweenGameObjInLocalPos(go, from, to, duration);
        if (on_done != null) on_done();
    }

    /// <summary>
    /// Waits delay_start, scales from original to new_scale over time_to, holds delay_between,
    /// scales back over time_back, then calls on_done (may be null).
    /// </summary>
    public static IEnumerator scaleOriginalToNewAndBack(GameObject go, float original, float new_scale, float time_to, float time_back, float delay_start, float delay_between, Action on_done = null)
    {
        if (delay_start > 0f) yield return new WaitForSeconds(delay_start);
        yield return tweenScaleGameObj(go, original, new_scale, time_to);
        if (delay_between > 0f) yield return new WaitForSeconds(delay_between);
        yield return tweenScaleGameObj(go, new_scale, original, time_back);
        if (on_done != null) on_done();
    }

    // x and y take the scale; z is kept.
    static void setScale(GameObject go, float scale)
    {
        go.transform.localScale = new Vector3(scale, scale, go.transform.localScale.z);
    }
}
