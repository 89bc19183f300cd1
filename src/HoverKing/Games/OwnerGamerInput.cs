/*
 * Turns the local player's steer value and button states into vehicle input each frame.
 * Acceleration eases off while the steer is held at full lock.
 */
using UnityEngine;

namespace GalroVan.HoverKing.Games
{
	public class OwnerGamerInput : MonoBehaviour
	{
		private bool m_LeftPressed;
		private bool m_RightPressed;

		public void SetLeftButton (bool bRet)
		{
			this.m_LeftPressed = bRet;
		}
	
		public void SetRightButton (bool bRet)
		{
			this.m_RightPressed = bRet;
		}
	
		private float m_SteerInput
		{
			get;
			set;
		}

		private RVP.VehicleParent m_Parent;
	
		private void Start ()
		{
			m_Parent = this.GetComponent<RVP.VehicleParent>();
		}

		public void SetSteerInput (float value)
		{
			m_SteerInput = value;
		}

		private float m_SteerTime;
		private void Update ()
		{
			m_Parent.SetSteer (m_SteerInput);

			// The steer counts only while a button is held; otherwise it is set back to zero.
			if (!m_LeftPressed && !m_RightPressed)
				m_Parent.SetSteer (0.0f);

			float accel = 1.0f;
			if (0 != m_Parent.steerInput)
			{
				if (Mathf.Abs(m_SteerInput) == 1)
				{
					m_SteerTime += Time.deltaTime;
				}
				else
				{
					m_SteerTime = 0;
				}

				float steerValue = 2.0f;
				// Example: full lock held for 1 s gives accel 0.5. From 2 s on, accel stays 0
				// because Lerp clamps.
				accel = Mathf.Lerp(1.0f, 0.0f, m_SteerTime / steerValue);
			}
			else
			{
				m_SteerTime = 0;
			}

			m_Parent.SetAccel (accel);
		}
	}
}
