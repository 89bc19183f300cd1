/*
 * Describes a consumable item row: a name, an item category, and the sprite and atlas names used
 * to show it, with ContextName returning Name.
 */
using UnityEngine;

using GalroVan.HoverKing.Backends.Protocols.Games;

namespace GalroVan.Models
{
    [System.SerializableAttribute()]
    public class ConsumeItemItem : TreeItem
    {
        public ConsumeItemItem() : base() { }

        /// <summary> 파일명을 파기 위한 용도 </summary>
        public override string  ContextName() { return Name; }

        [UnityEngine.SerializeField]
        [Attributes.ColumnHeader("Item Name", 100, 1, Attributes.ColumnHeaderAttribute.eEditFieldKind.EditField)]
        public string Name = string.Empty;

        [Attributes.ColumnHeader("Category", 100, 2, Attributes.ColumnHeaderAttribute.eEditFieldKind.ItemCategories)]
        public EItemCategories Category;

        [Attributes.ColumnHeader("Sprite Name", 150, 3, Attributes.ColumnHeaderAttribute.eEditFieldKind.Sprite)]
        public string SpriteName = string.Empty;

        [Attributes.ColumnHeader("Sprite Atlas", 100, 4, Attributes.ColumnHeaderAttribute.eEditFieldKind.SpriteAtlas)]
        public string SpriteAtlasName = string.Empty;

        /// <summary>
        /// Has no column header, so it is not one of the tagged columns; it nests an
        /// ItemPropertyItem and has no initializer.
        /// </summary>
        public ItemPropertyItem ItemProperty;
    }
}
