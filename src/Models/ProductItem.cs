using GalroVan.HoverKing.Backends.Protocols.Games;

namespace GalroVan.Models
{
    /// <summary>
    /// What a purchase or reward gives: ItemCount of the resource, hover, item or part whose id is
    /// ContentId, as ProductKind tells.
    /// </summary>
    [System.SerializableAttribute()]
    public class ProductItem : TreeItem
    {
        public ProductItem() : base() { }

        /// <summary> 파일명을 파기 위한 용도 </summary>
        public override string ContextName() { return Name; }

        [Attributes.ColumnHeader("Product Name", 100, 1, Attributes.ColumnHeaderAttribute.eEditFieldKind.EditField)]
        public string Name = string.Empty;

        [Attributes.ColumnHeader("Product Kind", 80, 2, Attributes.ColumnHeaderAttribute.eEditFieldKind.MarketProductKinds)]
        public MarketProductKind ProductKind;

        /// <summary>
        /// A resource, hover, item or part id, by ProductKind.
        /// </summary>
        [Attributes.ColumnHeader("Content Id", 100, 3, Attributes.ColumnHeaderAttribute.eEditFieldKind.ContentIdInProduct)]
        public int ContentId;

        [Attributes.ColumnHeader("Count", 50, 4, Attributes.ColumnHeaderAttribute.eEditFieldKind.ItemCountField)]
        public int ItemCount;

        [Attributes.ColumnHeader("Sprite Name", 90, 5, Attributes.ColumnHeaderAttribute.eEditFieldKind.Sprite)]
        public string SpriteName = string.Empty;

        [Attributes.ColumnHeader("Sprite Atlas", 70, 6, Attributes.ColumnHeaderAttribute.eEditFieldKind.SpriteAtlas)]
        public string SpriteAtlasName = string.Empty;
    }
}
