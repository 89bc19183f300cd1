using GalroVan.HoverKing.Backends.Protocols.Games;

namespace GalroVan.Models
{
    /// <summary>
    /// Market offer: the products it gives for one payment, in a store section.
    /// </summary>
    [System.SerializableAttribute()]
    public class StorePurchaseItem : TreeItem
    {
        public StorePurchaseItem() : base() { }

        /// <summary> 파일명을 파기 위한 용도 </summary>
        public override string ContextName() { return Name; }

        [Attributes.ColumnHeader("Purchase Name", 100, 1, Attributes.ColumnHeaderAttribute.eEditFieldKind.EditField)]
        public string Name = string.Empty;

        [Attributes.ColumnHeader("Store Section", 80, 2, Attributes.ColumnHeaderAttribute.eEditFieldKind.StoreSectionKind)]
        public EStoreSectionKind StoreSection;

        /// <summary>
        /// Offers of a section are shown by ascending Ordered.
        /// </summary>
        [Attributes.ColumnHeader("Ordered", 30, 3, Attributes.ColumnHeaderAttribute.eEditFieldKind.Slider)]
        public float Ordered;

        [Attributes.ColumnHeader("Best", 30, 4, Attributes.ColumnHeaderAttribute.eEditFieldKind.BooleanKind)]
        public bool IsBest;

        [Attributes.ColumnHeader("Sprite Name", 90, 5, Attributes.ColumnHeaderAttribute.eEditFieldKind.Sprite)]
        public string SpriteName = string.Empty;

        [Attributes.ColumnHeader("Sprite Atlas", 70, 6, Attributes.ColumnHeaderAttribute.eEditFieldKind.SpriteAtlas)]
        public string SpriteAtlasName = string.Empty;

        [Attributes.ColumnHeader("Payment Id", 80, 7, Attributes.ColumnHeaderAttribute.eEditFieldKind.PaymentId)]
        public int PaymentId;

        /// <summary>
        /// Not a column; every product listed is given by the one payment.
        /// </summary>
        public int[] ProductIds;
    }
}
