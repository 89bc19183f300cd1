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
	}
}
