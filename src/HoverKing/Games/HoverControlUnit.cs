/*
 * Ties a hover's vehicle and controller together. Start switches on engine ignition, and each
 * physics step holds the parking e-brake while the controller reports no game room control.
 */
using RVP;
using UnityEngine;

namespace GalroVan.HoverKing.Games
{
	public class HoverControlUnit : MonoBehaviour
	{
		[SerializeField]
		private Hover m_Hover;

		public Hover Hover
		{
			get
			{
				return this.m_Hover;
			}
		}

		[SerializeField]
		private VehicleParent m_Parent;
	
		public VehicleParent Parent
		{
			get
			{
				return this.m_Parent;
			}
		}

		[SerializeField]
		private HoverController m_Controller;

		void Start ()
		{
			// The components on this object replace any values set in the Inspector.
			this.m_Parent = this.GetComponent<VehicleParent>();
			this.m_Controller = this.GetComponent<HoverController>();

			this.m_Parent.engine.ignition = true;
		}

		private void FixedUpdate ()
		{
			if (!this.m_Controller.GetGameRoomControl())
			{
				this.m_Parent.holdEbrakePark = true;
				this.m_Parent.SetEbrake(1f);
			}
		}
	}
}
