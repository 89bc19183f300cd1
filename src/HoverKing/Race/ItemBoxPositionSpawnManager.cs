/*
 * Creates item box marker objects as children of this component's transform, each carrying an
 * ItemBoxPosition with its id and percent, and keeps each created marker in a list that callers
 * read through ItemBoxs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GalroVan.HoverKing.Race
{
	public class ItemBoxPositionSpawnManager : MonoBehaviour
	{
		private List<ItemBoxPosition> m_ItemBoxs = new List<ItemBoxPosition>();

		public List<ItemBoxPosition> ItemBoxs { get { return m_ItemBoxs; } }

		public ItemBoxPosition MakeItemBoxPosition(Vector3 position, Vector3 eular, Vector3 colliderSize, int itemBoxId, int percent)
		{
			// The name comes from the id, so id 7 gives a GameObject named Item_7.
			var spawn = new GameObject("Item_" + itemBoxId);
			spawn.transform.position = position;
			spawn.transform.rotation = Quaternion.Euler(eular);
			// SetParent keeps the world position and rotation set above, so the marker stays where
			// the course data put it.
			spawn.transform.SetParent(transform);

			var itemBoxPosition = spawn.AddComponent<ItemBoxPosition>();
			itemBoxPosition.ItemBoxId = itemBoxId;
			itemBoxPosition.Percent = percent;

			m_ItemBoxs.Add(itemBoxPosition);

			return itemBoxPosition;
		}
	}
}
