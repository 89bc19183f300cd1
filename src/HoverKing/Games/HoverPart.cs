using System;
using UnityEngine;

using GalroVan.HoverKing.Backends.Protocols.Games;

namespace GalroVan.HoverKing.Games
{
    /// <summary>
    /// 기체 파츠 장착 위치
    /// </summary>
    [Serializable]
    public struct HoverPart
    {
        public EquipKind EquipKind;
        /// <summary>
        /// One slot can have several attach points, hence an array.
        /// </summary>
        public GameObject[] EquipLocations;
    }
}
