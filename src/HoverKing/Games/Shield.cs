/*
 * Shield item. At start it sets its owner's shield time to the item's duration, then follows the
 * owner's position and rotation for its life.
 */
using GalroVan.HoverKing.Backends.Protocols.Games;
using UnityEngine;

namespace GalroVan.HoverKing.Games
{
	public class Shield : AbstractConsumeItem
	{
		protected override void OnInitalized ()
		{
			HoverController hover = this.m_Argments.sourceHover;
			if (null != hover)
			{
				hover.SetShieldSeconds(Properties.DurationSeconds);
			}
		}

		public override EItemCategories GetCategories ()
		{
			return EItemCategories.Shield;
		}
		
		protected override bool IsFollowSource ()
		{
			return true;
		}
	}
}
