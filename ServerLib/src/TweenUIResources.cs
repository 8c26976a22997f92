using UnityEngine;

/// <summary>
/// Flies resources (gold, runes, stars) to a place; without art it reports the flight's time.
/// </summary>
public class TweenUIResources : MonoBehaviour
{
    private float time;

    public void setSetting(GameObject go, float time, float delay, float bending, float divider, float scale, float scale_to = 1f, bool b = false)
    {
        this.time = time + delay;
    }

    public float tweenBase(int count, Vector3 to_pos) { return time; }
    public float tweenRune(int count, RuneItem rune_item, Vector3 to_pos) { return time; }
    public float tweenGold(int count, Vector3 from_pos, System.Action on_done) { return time; }
    public float tweenCrystal(int count, Vector3 to_pos, System.Action on_done) { if (on_done != null) on_done(); return time; }
}
