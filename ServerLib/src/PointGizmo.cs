/*
 * Marks the object's position in the Scene view with a green sphere of radius 2.5.
 */
using UnityEngine;

public class PointGizmo : MonoBehaviour
{
	private void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawSphere(base.transform.position, 2.5f);
	}
}
