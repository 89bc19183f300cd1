/*
 * A Gamer subclass that hands its guid and equipment straight to the base and reports
 * EGamerKind.AI.
 */
using GalroVan.HoverKing.Backends.Protocols.Games;

namespace GalroVan.HoverKing.Games
{
	public class AIGamer : Gamer
	{
		public AIGamer (string guid, EquipList equipList) : base (guid, equipList)
		{
		}

		public override EGamerKind GetGamerKind ()
		{
			return EGamerKind.AI;
		}
	}
}
