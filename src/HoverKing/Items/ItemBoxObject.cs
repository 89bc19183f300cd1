/*
 * Pickup box that fires the callback given to SetItemBox when a hover enters its trigger. It
 * passes the box id and the hover's gamer, and counts as collected once the callback returns true.
 */
using GalroVan.HoverKing.Backends.Protocols.Games;
using UnityEngine;
using GalroVan.HoverKing.Games;

namespace GalroVan.HoverKing.Items
{
	[RequireComponent(typeof(BoxCollider))]
	public class ItemBoxObject : MonoBehaviour
	{
		public delegate bool OnDoCollectedCreatedItem (int createdItemId, Gamer collectGamer);
		
		private int m_CreatedItemBoxId;
		private OnDoCollectedCreatedItem m_OnDoItCollectedCreatedItem;

		public int CreatedItemBoxId ()
		{
			return m_CreatedItemBoxId;
		}

		public void RemoveItemBoxObject ()
		{
			GameObject.Destroy(this.gameObject);
		}

		public void SetItemBox (int createdItemBoxId, OnDoCollectedCreatedItem onDoCollectedCreatedItem)
		{
			m_CreatedItemBoxId = createdItemBoxId;
			m_OnDoItCollectedCreatedItem = new OnDoCollectedCreatedItem(onDoCollectedCreatedItem);
		}

		private bool m_bCollected;
		private void OnTriggerEnter(Collider other)
		{
			Rigidbody otherRigidbody = other.attachedRigidbody;
			if (null == otherRigidbody)
				return ;

			// Only colliders whose rigidbody carries a HoverController count.
			HoverController hover = otherRigidbody.GetComponent<HoverController>();
			if (null == hover)
				return ;

			if (m_bCollected)
				return ;

			if (m_OnDoItCollectedCreatedItem != null)
			{
				// A false result leaves the box open, so a later entry tries again. After true,
				// all later entries are ignored. Destroying the box is left to
				// RemoveItemBoxObject.
				if (m_OnDoItCollectedCreatedItem(m_CreatedItemBoxId, hover.OwnerGamer))
				{
					m_bCollected = true;
				}
			}
		}
	}
}
