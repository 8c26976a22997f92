// Stand-in for 2D Toolkit (headless): the sprite and text mesh components; nothing is drawn, the text is kept for the host to show.
using UnityEngine;

public class tk2dSlicedSprite : MonoBehaviour
{
    public Color color = Color.white;
    public Vector2 dimensions;
    public string SortingLayer = "Default";
    // The art is missing: the sprite's name is all that is kept.
    public string spriteName = "";

    public void SetSprite(string sprite_name) { spriteName = sprite_name; }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
    public int textureGradient;
    public int wordWrapWidth;
    public string SortingLayer = "Default";

    // The font is missing, so the estimate is an empty box.
    public Bounds GetEstimatedMeshBoundsForString(string str) { return new Bounds(Vector3.zero, Vector3.zero); }
}
