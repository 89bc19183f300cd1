using GalroVan.HoverKing.Backends.Protocols.Cosmos;

namespace GalroVan.Models
{
    /// <summary>
    /// Price row: what is paid (diamonds, coins or a store product bought with real money) and
    /// how much.
    /// </summary>
    [System.SerializableAttribute()]
    public class PaymentItem : TreeItem
    {
        public PaymentItem() : base() { }

        /// <summary> 파일명을 파기 위한 용도 </summary>
        public override string ContextName() { return Name; }

        [Attributes.ColumnHeader("Payment Name", 100, 1, Attributes.ColumnHeaderAttribute.eEditFieldKind.EditField)]
        public string Name = string.Empty;

        [Attributes.ColumnHeader("Payment Kind", 80, 2, Attributes.ColumnHeaderAttribute.eEditFieldKind.PaymentKinds)]
        public ePaymentKind PaymentKind;

        /// <summary>
        /// Diamonds or coins to pay; a store payment is priced by the store instead.
        /// </summary>
        [Attributes.ColumnHeader("Cost", 60, 3, Attributes.ColumnHeaderAttribute.eEditFieldKind.ItemCountField)]
        public int PaymentCost;

        /// <summary>
        /// The store's product id, used only by store payments.
        /// </summary>
        [Attributes.ColumnHeader("Store Product Id", 150, 4, Attributes.ColumnHeaderAttribute.eEditFieldKind.EditField)]
        public string StoreProductId = string.Empty;

        [Attributes.ColumnHeader("Sprite Name", 90, 5, Attributes.ColumnHeaderAttribute.eEditFieldKind.Sprite)]
        public string SpriteName = string.Empty;

        [Attributes.ColumnHeader("Sprite Atlas", 70, 6, Attributes.ColumnHeaderAttribute.eEditFieldKind.SpriteAtlas)]
        public string SpriteAtlasName = string.Empty;
    }
}
