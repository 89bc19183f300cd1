/*
 * Drives a remote hover from received movement messages. Movement stores the latest steer,
 * acceleration, boost and pose, with the time they arrived. Update extrapolates the position along
 * the velocity and eases toward it when close, or snaps when far. It then feeds the stored inputs
 * into the vehicle.
 */
using GalroVan.HoverKing.Backends.Protocols.Columbus;
using GalroVan.HoverKing.Utils.MessageParser;
using UnityEngine;

namespace GalroVan.HoverKing.Games
{
	[RequireComponent(typeof(HoverController))]
	public class ColumbusMovement : MonoBehaviour
	{
		[SerializeField]
		private float m_Steer;
		[SerializeField]
		private float m_Accelation;
		[SerializeField]
		private bool m_bBoost;
		[SerializeField]
		private int m_CorrectionValue = 2;
		private float m_MovementTime;
		private Vector3 m_Position = Vector3.zero;
		private Vector3 m_Rotation = Vector3.zero;
		private Vector3 m_Velocity = Vector3.zero;
		private HoverController m_Controller;
		
		private void Start()
		{
			this.m_Controller = this.GetComponent<HoverController>();
		}
		
		public void Movement (GamerMovementMessage movement)
		{
			m_MovementTime = Time.time;
			m_Steer = movement.Steer;
			m_Accelation = movement.Accelation;
			m_bBoost = movement.IsBoost;
			m_Position = movement.Position.MessageVectorToVector();
			m_Rotation = movement.Rotation.MessageVectorToVector();
			m_Velocity = movement.Velocity.MessageVectorToVector();
		}

		private void Update ()
		{
			// Nothing moves until a first message arrives; a zero position also counts as no
			// message.
			if (0.0f >= m_MovementTime)
				return ;

			if (null == m_Controller)
				return ;
			
			if (Vector3.zero == this.m_Position)
				return ;

			// Example: position (10,0,0) and velocity (5,0,0), 0.4 s after arrival, give (12,0,0).
			Vector3 pos = m_Position + (m_Velocity * (Time.time - m_MovementTime));
			Vector3 current = this.transform.position;
			
			// Beyond 15 units the hover jumps straight to the received pose instead of blending.
			if (Vector3.Distance(current, pos) < 15.0f)
			{
				// The blend factor is deltaTime times the correction: at 60 fps and the default 2,
				// about 3.3% of the gap per frame. SlerpUnclamped treats the positions as vectors
				// from the origin.
				Vector3 newPos = Vector3.SlerpUnclamped(current, pos, Time.deltaTime * m_CorrectionValue);
				this.transform.position = newPos;
				
				Quaternion newRotation = Quaternion.Euler(m_Rotation);
				this.transform.rotation =  Quaternion.Lerp (this.transform.rotation, newRotation, Time.deltaTime * m_CorrectionValue);
			}
			else
			{
				this.transform.position = this.m_Position;
				this.transform.rotation = Quaternion.Euler(m_Rotation);
			}

			// Inputs are forwarded every frame, so the vehicle's own physics keep it moving
			// between messages.
			this.m_Controller.Parent.accelInput = m_Accelation;
			this.m_Controller.Parent.steerInput = m_Steer;
			this.m_Controller.Parent.boostButton = m_bBoost;
		}
	}
}
