/*
 * Defines a hover with a name, an asset bundles id and an array of AttributeItem rows; ContextName
 * returns Name.
 */
using UnityEngine;

using GalroVan.HoverKing.Backends.Protocols.Games;

namespace GalroVan.Models
{
    [System.SerializableAttribute()]
    public class HoverItem : TreeItem
    {
        public HoverItem() : base() { }

        /// <summary> 파일명을 파기 위한 용도 </summary>
        public override string  ContextName() { return Name; }

        /// <summary>
        /// The header type is written fully qualified because inside this class the simple name
        /// Attributes refers to the field of that name.
        /// </summary>
        [UnityEngine.SerializeField]
        [Attributes.ColumnHeader("Hover Name", 100, 1, GalroVan.Models.Attributes.ColumnHeaderAttribute.eEditFieldKind.EditField)]
        public string Name = string.Empty;

        [Attributes.ColumnHeader("Assetbundles ID", 300, 2, GalroVan.Models.Attributes.ColumnHeaderAttribute.eEditFieldKind.AssetbundlesId)]
        public int AssetbundlesID;

        public AttributeItem[] Attributes;
    }
}
