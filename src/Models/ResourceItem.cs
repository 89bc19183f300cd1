/*
 * Describes one wallet resource row: which resource kind it stands for, the localise key of its
 * name, and the icon that ResourceLoader finds by atlas and sprite name. Its ID comes from
 * TreeItem.
 */
using GalroVan.HoverKing.Backends.Protocols.Games;

namespace GalroVan.Models
{
    /// <summary>
    /// Wallet resource row (diamond, coin, battery) with its icon and localised name.
    /// </summary>
    [System.SerializableAttribute()]
    public class ResourceItem : TreeItem
    {
        public ResourceItem() : base() { }

        /// <summary> 파일명을 파기 위한 용도 </summary>
        public override string ContextName() { return Name; }

        /// <summary>
        /// ContextName returns this, so it is the name that files and lists show for the row.
        /// </summary>
        [Attributes.ColumnHeader("Resource Name", 100, 1, Attributes.ColumnHeaderAttribute.eEditFieldKind.EditField)]
        public string Name = string.Empty;

        [Attributes.ColumnHeader("Resource Kind", 80, 2, Attributes.ColumnHeaderAttribute.eEditFieldKind.ResourceKind)]
        public EResourceKind ResourceKind;

        [Attributes.ColumnHeader("Localize Name", 120, 3, Attributes.ColumnHeaderAttribute.eEditFieldKind.LocalizeName)]
        public string LocalizeName = string.Empty;

        /// <summary>
        /// Either name may keep a folder and an extension, which the lookup strips. If either is
        /// empty after that, no sprite is found.
        /// </summary>
        [Attributes.ColumnHeader("Sprite Name", 90, 4, Attributes.ColumnHeaderAttribute.eEditFieldKind.Sprite)]
        public string SpriteName = string.Empty;

        [Attributes.ColumnHeader("Sprite Atlas", 70, 5, Attributes.ColumnHeaderAttribute.eEditFieldKind.SpriteAtlas)]
        public string SpriteAtlasName = string.Empty;
    }
}
