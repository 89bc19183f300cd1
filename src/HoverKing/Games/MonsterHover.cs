/*
 * Hover subtype with no members of its own; all of its behaviour comes from Hover.
 */
using Firebase.Auth;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Utils.MessageParser;
using UnityEngine;

namespace GalroVan.HoverKing.Games
{
	public class MonsterHover : Hover
	{

	}
}
