using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tutorial's layer over the screens: its fingers, each a child "Finger" whose text is the path
/// of what it points at.
/// </summary>
public class TutorialPanel : SingletonMonoBehaviour<TutorialPanel>
{
    public static readonly Vector2 SIZE_SQUARE_100 = new Vector2(100f, 100f);

    private readonly List<KeyValuePair<FingerId, GameObject>> fingers = new List<KeyValuePair<FingerId, GameObject>>();

    public void addHelperFinger(FingerId finger_id, Transform target)
    {
        GameObject go_finger = new GameObject("Finger");
        go_finger.transform.SetParent(transform, false);
        string path = target.name;
        for (Transform t = target.parent; t != null; t = t.parent) path = t.name + "/" + path;
        go_finger.AddComponent<tk2dTextMesh>().text = path;
        fingers.Add(new KeyValuePair<FingerId, GameObject>(finger_id, go_finger));
    }

    /// <summary>
    /// NO_FINGER_ID deletes them all.
    /// </summary>
    public void deleteHelperFinger(FingerId finger_id)
    {
        foreach (KeyValuePair<FingerId, GameObject> finger in fingers.FindAll(f => finger_id == FingerId.NO_FINGER_ID || f.Key == finger_id))
        {
            Destroy(finger.Value);
            fingers.Remove(finger);
        }
    }

    public void deleteAllHelperFingers()
    {
        deleteHelperFinger(FingerId.NO_FINGER_ID);
    }
}
