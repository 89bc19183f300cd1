/*
 * Pairs an equip kind with a part id in one row; HoverImplementationItem keeps an array of these,
 * and ContextName returns an empty string, so the row has no name of its own.
 */
using UnityEngine;

using GalroVan.HoverKing.Backends.Protocols.Games;

namespace GalroVan.Models
{
    [System.SerializableAttribute()]
    public class CanPartsItem : TreeItem
    {
        public CanPartsItem() : base() { }

        /// <summary> 파일명을 파기 위한 용도 </summary>
        public override string ContextName() { return string.Empty; }

        [Attributes.ColumnHeader("Equip Kind", 60, 1, Attributes.ColumnHeaderAttribute.eEditFieldKind.EquipKind)]
        public EquipKind equip;

        [Attributes.ColumnHeader("Part Id", 100, 2, Attributes.ColumnHeaderAttribute.eEditFieldKind.PartId)]
        public int PartId;
    }
}
