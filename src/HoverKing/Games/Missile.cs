/*
 * Homing missile item. It rides above its owner, then follows the target and explodes within one
 * unit of it; unlike the bomb, it ignores shields.
 */
using GalroVan.HoverKing.Backends.Protocols.Games;
using UnityEngine;

namespace GalroVan.HoverKing.Games
{
	public class Missile : AbstractConsumeItem
	{
		public override EItemCategories GetCategories ()
		{
			return EItemCategories.Missile;
		}

		protected override void OnInitalized ()
		{
			base.OnInitalized ();
		}
		
		protected override bool CanExplosion ()
		{
			HoverController target = this.m_Argments.destHover;
			if ((null != target))
			{
				float distance = Vector3.Distance(transform.position, target.gameObject.transform.position);
				if (1.0f > distance)
				{
					return true;
				}
				// Logs the distance on every check that misses while a target exists.
				Debug.Log(string.Format("Missile Distance, Target : {0}, distance : {1}", target.gameObject.gameObject.name, distance));
			}
			
			return false;
		}
		
		protected override bool IsExplosion ()
		{
			return true;
		}

		protected override bool IsFollowItem ()
		{
			return true;
		}

		protected override bool IsOwned ()
		{
			return true;
		}
	}
}
