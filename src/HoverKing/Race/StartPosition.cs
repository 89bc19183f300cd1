using UnityEngine;

namespace GalroVan.HoverKing.Race
{
	/// <summary>
	/// The starting grid slot of one race line.
	/// </summary>
	public class StartPosition : MonoBehaviour
	{
		public int RaceNumber;
		public Color RepresentationColor;

		private void OnDrawGizmos()
		{
			Gizmos.color = RepresentationColor;
			Gizmos.DrawRay(transform.position, transform.forward * 5f);
		}
	}
}
