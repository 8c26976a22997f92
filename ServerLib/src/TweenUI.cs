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

    public static IEnumerator scaleOriginalToNewAndBack(GameObject go, float original, float new_scale, float time_to, float time_back, float delay_start = 0f)
    {
        return scaleOriginalToNewAndBack(go, original, new_scale, time_to, time_back, delay_start, 0f, null);
    }

    /// <summary>
    /// Waits delay, scales as above, then calls on_done.
    /// </summary>
    public static IEnumerator tweenScaleGameObj(GameObject go, float from, float to, float duration, float delay, Action on_done)
    {
        if (delay > 0f) yield return new WaitForSeconds(delay);
        yield return tweenScaleGameObj(go, from, to, duration);
        if (on_done != null) on_done();
    }

    public static IEnumerator tweenGameObjInLocalAngl(GameObject go, Vector3 from, Vector3 to, float duration)
    {
        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            if (go == null) yield break;
            go.transform.localEulerAngles = from + (to - from) * (t / duration);
            yield return null;
        }
        if (go != null) go.transform.localEulerAngles = to;
    }

    /// <summary>
    /// Waits time, then frames more frames, then calls action.
    /// </summary>
    public static IEnumerator waitAndDo(float time, Action action, int frames = 0)
    {
        yield return new WaitForSeconds(time);
        for (int i = 0; i < frames; i++) yield return null;
        action();
    }

    public static IEnumerator setActiveObj(GameObject go, bool active, float delay)
    {
        yield return new WaitForSeconds(delay);
        go.SetActive(active);
    }

    /// <summary>
    /// A copy of go flying from from to to after delay; there is no copy to draw here, so this
    /// waits the flight out, then calls on_done.
    /// </summary>
    public static IEnumerator moveDuplicate(GameObject go, Vector3 from, Vector3 to, float duration, float delay, bool destroy_copy, Action on_done = null)
    {
        yield return new WaitForSeconds(delay + duration);
        if (on_done != null) on_done();
    }

    // Bars, numbers and typed texts.
    public static IEnumerator tweenBar(tk2dSlicedSprite spr, float from, float to, float duration, float delay)
    {
        spr.dimensions = new Vector2(from, spr.dimensions.y);
        yield return new WaitForSeconds(delay + duration);
        spr.dimensions = new Vector2(to, spr.dimensions.y);
    }

    public static IEnumerator tweenNumber(tk2dTextMesh tm, int from, int to, float duration, float delay)
    {
        tm.text = from.ToString();
        yield return new WaitForSeconds(delay + duration);
        tm.text = to.ToString();
    }

    public static IEnumerator tweenTypewriter(tk2dTextMesh tm, string text, float char_time)
    {
        return tweenTypewriter(tm, text, char_time, 0f, null);
    }

    /// <summary>
    /// The text appears one character each char_time after delay; then on_done.
    /// </summary>
    public static IEnumerator tweenTypewriter(tk2dTextMesh tm, string text, float char_time, float delay, Action on_done)
    {
        yield return new WaitForSeconds(delay);
        for (int i = 1; i <= text.Length; i++)
        {
            tm.text = text.Substring(0, i);
            yield return new WaitForSeconds(char_time);
        }
        tm.text = text;
        if (on_done != null) on_done();
    }

    public static IEnumerator waitTimeAndDoFuncWithParams(float delay, Action<object[]> func, params object[] args)
    {
        yield return new WaitForSeconds(delay);
        func(args);
    }
}
