/*
 * Trigger that looks up a HoverController on the parent of each entering collider and returns when
 * there is none.
 */
using GalroVan.HoverKing.Backends.Protocols.Games;
using UnityEngine;
using GalroVan.HoverKing.Games;

namespace GalroVan.HoverKing.Items
{
	public class LuckbagItemObject : MonoBehaviour
	{
		private void OnTriggerEnter(Collider other)
		{
			HoverController hover = other.transform.parent.GetComponent<HoverController>();
			if (null == hover)
				return ;
		}
	}
}
