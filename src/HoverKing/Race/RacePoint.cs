using UnityEngine;

namespace GalroVan.HoverKing.Race
{
	/// <summary>
	/// One gate of the route; Next is the gate after it, and PathId rises along the route.
	/// </summary>
	public class RacePoint : MonoBehaviour
	{
		public RacePoint Next;
		public int PathId;
		// Speed in km/h that a racer keeps to on its way to this point; 0 means no limit.
		public float Speed;
	}
}
