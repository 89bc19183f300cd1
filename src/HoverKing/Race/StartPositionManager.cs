/*
 * Creates start position objects under this transform, each with a StartPosition holding the race
 * line id and colour, and keeps them in a lookup by race line id. Remove clears only that lookup;
 * the caller destroys the objects.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GalroVan.HoverKing.Race
{
	public class StartPositionManager : MonoBehaviour
	{
		private Dictionary<int, StartPosition> m_StartPositions = new Dictionary<int, StartPosition>();
		public List<StartPosition> StartPoints { get { return m_StartPositions.Values.ToList(); } }

		public void Remove()
		{
			m_StartPositions.Clear();
		}

		public StartPosition FindStartPosition(int raceLineId)
		{
			if (m_StartPositions.ContainsKey(raceLineId))
				return m_StartPositions[raceLineId];

			return null;
		}

		public void MakeStartPostions(Vector3 position, Vector3 eular, Vector3 scale, int raceLineId, Color representationColor)
		{
			var start = new GameObject("StartPosition_" + raceLineId);
			start.transform.position = position;
			start.transform.rotation = Quaternion.Euler(eular);
			// Scale is set before parenting, and SetParent keeps the world scale.
			start.transform.localScale = scale;
			start.transform.SetParent(transform);

			var startPosition = start.AddComponent<StartPosition>();
			startPosition.RaceNumber = raceLineId;
			startPosition.RepresentationColor = representationColor;

			// A repeated race line id replaces the earlier lookup entry.
			m_StartPositions[raceLineId] = startPosition;
		}
	}
}
