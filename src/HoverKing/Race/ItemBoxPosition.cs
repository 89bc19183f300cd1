using UnityEngine;

namespace GalroVan.HoverKing.Race
{
	/// <summary>
	/// Spawn point of an item box; Percent is the chance in percent that a box is made here.
	/// </summary>
	public class ItemBoxPosition : MonoBehaviour
	{
		public int ItemBoxId;
		public int Percent;
	}
}
