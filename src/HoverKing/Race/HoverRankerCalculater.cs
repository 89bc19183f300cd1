using UnityEngine;

namespace GalroVan.HoverKing.Race
{
	/// <summary>
	/// Keeps a hover's progress for the ranking: the last race point it passed and how far it
	/// still is from the point after it.
	/// </summary>
	public class HoverRankerCalculater : MonoBehaviour
	{
		private RacePoint m_RacePoint;

		/// <summary>
		/// The path id of the last point passed, 0 before the first one.
		/// </summary>
		public int PathId
		{
			get { return (null != m_RacePoint) ? m_RacePoint.PathId : 0; }
		}

		public void SetRacePoint(RacePoint racePoint)
		{
			m_RacePoint = racePoint;
		}

		/// <summary>
		/// Distance to the point after the last one passed (before any, the road's first point);
		/// 0 when there is none.
		/// </summary>
		public float GetNextDistance()
		{
			RacePoint next = null;
			if (null != m_RacePoint)
				next = m_RacePoint.Next;
			else
			{
				var road = FindObjectOfType<RoadAIManager>();
				if (null != road)
					next = road.GetFirstRacePoint();
			}

			return (null != next) ? Vector3.Distance(transform.position, next.transform.position) : 0f;
		}
	}
}
