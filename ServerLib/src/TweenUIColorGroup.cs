using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fades the alpha of the tk2d sprites and text meshes under this object together.
/// </summary>
public class TweenUIColorGroup : MonoBehaviour
{
    // Each element's own alpha, taken the first time the group sees it.
    private readonly Dictionary<MonoBehaviour, float> original_alphas = new Dictionary<MonoBehaviour, float>();
    private Coroutine fade_coroutine;

    /// <summary>
    /// Fades every element to alpha over duration after delay. An alpha of -1 means "shown": the
    /// group starts hidden (alpha 0) and fades in to each element's own alpha.
    /// </summary>
    public void setGroupAlpha(float alpha, float duration, float delay)
    {
        List<MonoBehaviour> elements = getElements();
        if (alpha < 0f)
            foreach (MonoBehaviour element in elements) setAlpha(element, 0f);

        if (fade_coroutine != null) StopCoroutine(fade_coroutine);
        fade_coroutine = null;

        // Coroutines need an active object; otherwise the target alpha is set at once.
        if ((duration > 0f || delay > 0f) && gameObject.activeInHierarchy)
            fade_coroutine = StartCoroutine(fade(elements, alpha, duration, delay));
        else
            foreach (MonoBehaviour element in elements) setAlpha(element, targetAlpha(element, alpha));
    }

    private IEnumerator fade(List<MonoBehaviour> elements, float alpha, float duration, float delay)
    {
        if (delay > 0f) yield return new WaitForSeconds(delay);

        var from = new List<float>();
        foreach (MonoBehaviour element in elements) from.Add(getAlpha(element));

        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            for (int i = 0; i < elements.Count; ++i)
                if (elements[i] != null) setAlpha(elements[i], from[i] + (targetAlpha(elements[i], alpha) - from[i]) * t / duration);
            yield return null;
        }
        foreach (MonoBehaviour element in elements)
            if (element != null) setAlpha(element, targetAlpha(element, alpha));
        fade_coroutine = null;
    }

    private List<MonoBehaviour> getElements()
    {
        var elements = new List<MonoBehaviour>();
        elements.AddRange(GetComponentsInChildren<tk2dSlicedSprite>(true));
        elements.AddRange(GetComponentsInChildren<tk2dTextMesh>(true));
        foreach (MonoBehaviour element in elements)
            if (!original_alphas.ContainsKey(element)) original_alphas[element] = getAlpha(element);
        return elements;
    }

    private float targetAlpha(MonoBehaviour element, float alpha)
    {
        return alpha < 0f ? original_alphas[element] : alpha;
    }

    private static float getAlpha(MonoBehaviour element)
    {
        var sprite = element as tk2dSlicedSprite;
        return sprite != null ? sprite.color.a : ((tk2dTextMesh)element).color.a;
    }

    private static void setAlpha(MonoBehaviour element, float alpha)
    {
        var sprite = element as tk2dSlicedSprite;
        if (sprite != null)
        {
            Color color = sprite.color;
            color.a = alpha;
            sprite.color = color;
        }
        else
        {
            var tm = (tk2dTextMesh)element;
            Color color = tm.color;
            color.a = alpha;
            tm.color = color;
        }
    }
}
