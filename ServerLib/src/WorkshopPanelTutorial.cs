using UnityEngine;

/// <summary>
/// The workshop's tutorial, added to the panel when the tutorial asks for it.
/// </summary>
public class WorkshopPanelTutorial : MonoBehaviour
{
}
