using UnityEngine;
using UnityEngine.Events;

namespace GalroVan.HoverKing.Race
{
	/// <summary>
	/// Drives a hover along the race points: it passes them in order and reports each one, steers
	/// toward the next one while the player does not steer, and puts a stuck hover back on the
	/// last point passed.
	/// </summary>
	public class HoverRacer : MonoBehaviour
	{
		/// <summary>
		/// True while the player holds a steer button; the racer then leaves the steering alone.
		/// </summary>
		public bool IsOwnerControl { get; set; }
		/// <summary>
		/// How many times the hover has been put back since it was counted from zero.
		/// </summary>
		public int resetReverseCount;

		private HoverController m_Hover;
		private RacePoint m_NextRacePoint;
		private RacePoint m_LastRacePoint;
		private int m_ResetSeconds;
		private UnityAction<RacePoint> m_OnDoItPassRacePoint;
		private float m_StuckSeconds;
		private Vector3 m_StartPosition;
		private Quaternion m_StartRotation;

		/// <summary>
		/// resetSeconds is how long the hover may stand still or face away from its next point
		/// before it is put back.
		/// </summary>
		public void Initialize(HoverController hover, RacePoint firstRacePoint, int resetSeconds, UnityAction<RacePoint> onDoItPassRacePoint)
		{
			m_Hover = hover;
			m_NextRacePoint = firstRacePoint;
			m_ResetSeconds = resetSeconds;
			m_OnDoItPassRacePoint = onDoItPassRacePoint;
		}

		private void Start()
		{
			// Before any point is passed, a reset goes back to where the hover started.
			m_StartPosition = transform.position;
			m_StartRotation = transform.rotation;
		}

		private void FixedUpdate()
		{
			// Before the start the hover holds itself with the e-brake, so the racer's throttle does
			// not move it.
			if (null == m_Hover || m_Hover.IsRaceCompleted)
				return;

			if (null != m_NextRacePoint && IsPassed(m_NextRacePoint))
			{
				m_LastRacePoint = m_NextRacePoint;
				m_NextRacePoint = m_NextRacePoint.Next;
				// The ranking counts the points this hover passes (the room's messages set only other racers').
				m_Hover.SetRacePoint(m_LastRacePoint);
				m_OnDoItPassRacePoint?.Invoke(m_LastRacePoint);
			}

			var parent = m_Hover.Parent;
			// Aims through the next gate on the hover's own line, kept inside the gate's width; with
			// no point left the hover keeps going straight on to the finish.
			var direction = transform.forward;
			if (null != m_NextRacePoint)
			{
				var box = m_NextRacePoint.GetComponent<BoxCollider>();
				var local = m_NextRacePoint.transform.InverseTransformPoint(transform.position);
				var half = box.size.x * 0.4f;
				direction = m_NextRacePoint.transform.TransformPoint(new Vector3(Mathf.Clamp(local.x, box.center.x - half, box.center.x + half), 0f, box.center.z)) - transform.position;
			}
			direction.y = 0f;

			float limit = (null != m_NextRacePoint) ? m_NextRacePoint.Speed : 0f;
			parent.SetAccel((0f >= limit || m_Hover.CurrentSpeed() < limit) ? 1f : 0f);
			if (!IsOwnerControl)
				parent.SetSteer(Mathf.Clamp(Vector3.SignedAngle(transform.forward, direction, Vector3.up) / 30f, -1f, 1f));

			m_StuckSeconds = (parent.velMag < 1f || Vector3.Dot(transform.forward, direction) < 0f) ? m_StuckSeconds + Time.fixedDeltaTime : 0f;
			if (m_StuckSeconds >= m_ResetSeconds)
				RequestResetPosition();
		}

		/// <summary>
		/// A point is passed once the hover reaches the front face of its gate box, within the
		/// gate's width and height.
		/// </summary>
		private bool IsPassed(RacePoint racePoint)
		{
			var box = racePoint.GetComponent<BoxCollider>();
			var local = racePoint.transform.InverseTransformPoint(transform.position) - box.center;
			return Mathf.Abs(local.x) <= box.size.x * 0.5f && Mathf.Abs(local.y) <= box.size.y * 0.5f && local.z >= -box.size.z * 0.5f;
		}

		/// <summary>
		/// Puts the hover back, stopped, on the last race point passed, facing along that point.
		/// </summary>
		public void RequestResetPosition()
		{
			++resetReverseCount;
			m_StuckSeconds = 0f;

			if (null != m_LastRacePoint)
				transform.SetPositionAndRotation(m_LastRacePoint.transform.position, m_LastRacePoint.transform.rotation);
			else
				transform.SetPositionAndRotation(m_StartPosition, m_StartRotation);

			var rigidbody = GetComponent<Rigidbody>();
			if (null != rigidbody)
				rigidbody.velocity = Vector3.zero;
		}
	}
}
