/*
 * A Gamer subclass that hands its guid and equipment straight to the base and reports its kind as
 * EGamerKind.Multi.
 */
using GalroVan.HoverKing.Backends.Protocols.Games;

namespace GalroVan.HoverKing.Games
{
	public class OtherGamer : Gamer
	{
		public OtherGamer (string guid, EquipList equipList) : base (guid, equipList)
		{
		}

		public override EGamerKind GetGamerKind ()
		{
			return EGamerKind.Multi;
		}
	}
}
