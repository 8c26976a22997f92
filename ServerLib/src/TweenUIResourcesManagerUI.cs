using UnityEngine;

/// <summary>
/// Runs the flying tweens, so they go on when the panel that started them hides.
/// </summary>
public class TweenUIResourcesManagerUI : MonoBehaviour
{
    private static TweenUIResourcesManagerUI instance;

    public static TweenUIResourcesManagerUI instanse
    {
        get
        {
            if (instance == null)
                instance = new GameObject("TweenUIResourcesManagerUI").AddComponent<TweenUIResourcesManagerUI>();
            return instance;
        }
    }

    public static TweenUIResources getFreeTweenResources()
    {
        return instanse.gameObject.AddComponent<TweenUIResources>();
    }
}
