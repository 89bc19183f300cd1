using UnityEngine;

namespace GalroVan.HoverKing.Race
{
	/// <summary>
	/// The finish area: the box of the BoxCollider on the same object.
	/// </summary>
	public class FinishPosition : MonoBehaviour
	{
		public Color RepresentationColor;

		/// <summary>
		/// True when the position lies inside the collider's box, in the box's own rotation.
		/// </summary>
		public bool IsFinished(Vector3 position)
		{
			var box = GetComponent<BoxCollider>();
			var local = transform.InverseTransformPoint(position) - box.center;
			var half = box.size * 0.5f;
			return Mathf.Abs(local.x) <= half.x && Mathf.Abs(local.y) <= half.y && Mathf.Abs(local.z) <= half.z;
		}
	}
}
