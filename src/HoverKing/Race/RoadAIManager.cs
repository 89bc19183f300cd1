/*
 * Creates race point objects under this transform. Each one gets a trigger BoxCollider and a
 * RacePoint holding its path id and speed, is registered by path id, and is linked from the
 * previous point through Next. Remove clears only the lookup; the objects themselves are destroyed
 * by the caller.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GalroVan.HoverKing.Race
{
	public class RoadAIManager : MonoBehaviour
	{
		private Dictionary<int, RacePoint> m_RacePoints = new Dictionary<int, RacePoint>();
		public List<RacePoint> RacePoints { get { return m_RacePoints.Values.ToList(); } }

		public void Remove()
		{
			m_RacePoints.Clear();
		}

		public RacePoint GetFirstRacePoint()
		{
			// Returns whichever entry the dictionary enumerates first, or null when empty.
			return ((0 < m_RacePoints.Count) ? m_RacePoints.FirstOrDefault().Value : null);
		}

		public RacePoint Find(int pathId)
		{
			if (m_RacePoints.ContainsKey(pathId))
				return m_RacePoints[pathId];

			return null;
		}

		public void MakeRoad(int pathId, Vector3 position, Vector3 eular, Vector3 colliderSize, Vector3 colliderCenter, float speed, RacePoint beforeRacePoint)
		{
			var road = new GameObject("RacePoint_" + pathId);
			road.transform.position = position;
			road.transform.eulerAngles = eular;
			road.transform.SetParent(transform);

			BoxCollider collider = road.AddComponent<BoxCollider>();
			collider.isTrigger = true;
			// A size of exactly one or zero stands for an unset collider, and gets a default 20 by
			// 20 by 1 gate centred 10 units up.
			if (Vector3.one == colliderSize || Vector3.zero == colliderSize) {
				collider.center = new Vector3(0f, 10f, 0f);
				collider.size = new Vector3(20, 20, 1f);
			}
			else {
				collider.center = colliderCenter;
				collider.size = colliderSize;
			}

			var racePoint = road.AddComponent<RacePoint>();
			racePoint.PathId = pathId;
			racePoint.Speed = speed;

			// A repeated path id replaces the earlier entry in the lookup, but the older object
			// stays under this transform.
			m_RacePoints[pathId] = racePoint;

			// Unity's bool conversion is false for null or destroyed objects, so the first point
			// of a road gets no predecessor link.
			if (beforeRacePoint)
				beforeRacePoint.Next = racePoint;
		}
	}
}
