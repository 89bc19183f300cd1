/*
 * Homing bomb item. It rides above its owner, then follows the target and explodes once it is
 * within one unit of it, unless the target has its shield up.
 */
using GalroVan.HoverKing.Backends.Protocols.Games;
using UnityEngine;

namespace GalroVan.HoverKing.Games
{
	public class Bomb : AbstractConsumeItem
	{
		protected override void OnInitalized ()
		{
			base.OnInitalized ();


		}
		
		protected override bool CanExplosion ()
		{
			HoverController target = this.m_Argments.destHover;
			if ((null != target) && 1.0f > Vector3.Distance(transform.position, target.gameObject.transform.position))
			{
				// A shielded target blocks the explosion, so the bomb keeps following it until its
				// life runs out.
				return (true == target.IsShield) ? false : true;
			}

			return false;
		}
		
		protected override bool IsExplosion ()
		{
			return true;
		}

		public override EItemCategories GetCategories ()
		{
			return EItemCategories.Bomb;
		}

		protected override bool IsFollowItem ()
		{
			return true;
		}

		protected override void OnUpdate ()
		{
			base.OnUpdate ();

			Vector3 relativePos = m_Argments.destHover.gameObject.transform.position - transform.position;
			Quaternion rotation = Quaternion.LookRotation(relativePos);

			// Rotate applies the look angles on top of the current rotation.
			transform.Rotate(rotation.eulerAngles);
		}

		protected override bool IsOwned ()
		{
			return true;
		}
	}
}
