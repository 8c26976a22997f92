using UnityEngine;

/// <summary>
/// Sorting layers of the tk2d renderers.
/// </summary>
public static class LayersManager
{
    public static void changeSortingLayer(GameObject go, string sorting_layer_name)
    {
        foreach (tk2dSlicedSprite sprite in go.GetComponentsInChildren<tk2dSlicedSprite>(true))
            sprite.SortingLayer = sorting_layer_name;
        foreach (tk2dTextMesh tm in go.GetComponentsInChildren<tk2dTextMesh>(true))
            tm.SortingLayer = sorting_layer_name;
    }

    // The layer (camera) a model is drawn on; there is no camera here.
    public static void changeLayer(GameObject go, string layer_name)
    {
        Dbg.logFormat("LayersManager.changeLayer( {0}, {1} )", go.name, layer_name);
    }
}
