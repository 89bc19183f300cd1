/*
 * Defines a part with a name, an equip kind, a group order, an asset bundles id, a bEachPart flag
 * and AttributeItem rows; ContextName returns Name.
 */
using UnityEngine;

using GalroVan.HoverKing.Backends.Protocols.Games;

namespace GalroVan.Models
{
    [System.SerializableAttribute()]
    public class PartItem : TreeItem
    {
        public PartItem() : base() { }

        /// <summary> 파일명을 파기 위한 용도 </summary>
        public override string  ContextName() { return Name; }

        /// <summary>
        /// The header type is fully qualified because the Attributes field of this class would
        /// otherwise capture the simple name.
        /// </summary>
        [Attributes.ColumnHeader("Part Name", 200, 1, GalroVan.Models.Attributes.ColumnHeaderAttribute.eEditFieldKind.EditField)]
        public string Name = string.Empty;

        /// <summary>
        /// Set to 0, the enum's zero value, which the field would also get without an initializer.
        /// </summary>
        [Attributes.ColumnHeader("Equip kind", 200, 2, GalroVan.Models.Attributes.ColumnHeaderAttribute.eEditFieldKind.EquipKind)]
        public EquipKind Equip = 0;

        [Attributes.ColumnHeader("Equip Group", 100, 3, GalroVan.Models.Attributes.ColumnHeaderAttribute.eEditFieldKind.ItemCountField)]
        public int EquipGroupOrdered = 0;

        [Attributes.ColumnHeader("Assetbundle Id", 200, 4, GalroVan.Models.Attributes.ColumnHeaderAttribute.eEditFieldKind.AssetbundlesId)]
        public int AssetbundlesId = 0;

        /// <summary>
        /// Starts true, unlike the numeric fields, which start at 0.
        /// </summary>
        [Attributes.ColumnHeader("EachPart", 100, 5, GalroVan.Models.Attributes.ColumnHeaderAttribute.eEditFieldKind.BooleanKind)]
        public bool bEachPart = true;

        public AttributeItem[] Attributes;
    }
}
