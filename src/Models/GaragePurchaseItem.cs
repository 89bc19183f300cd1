/*
 * Describes one garage purchase row tying a hover id to a payment id, a product id and a sale
 * kind, with a sprite and atlas for display and a float Ordered edited by slider. Copy overwrites
 * this row with another row's values, and ContextName returns Name.
 */
using UnityEngine;

using GalroVan.HoverKing.Backends.Protocols.Games;

namespace GalroVan.Models
{
    [System.SerializableAttribute()]
    public class GaragePurchaseItem : TreeItem
    {
        public GaragePurchaseItem() : base() { }

        /// <summary>
        /// Overwrites every field declared in this class, eight in all, from the source; base.Copy
        /// is not called, so members inherited from TreeItem, such as ID, keep their current
        /// values.
        /// </summary>
        public override void Copy(TreeItem treeItem)
        {
            // The as cast yields null for a source of another type, and reading copySource.Name on
            // the next line then throws NullReferenceException.
            GaragePurchaseItem copySource = treeItem as GaragePurchaseItem;

            Name = copySource.Name;
            HoverId = copySource.HoverId;
            Ordered = copySource.Ordered;
            SpriteName = copySource.SpriteName;
            SpriteAtlasName = copySource.SpriteAtlasName;
            PaymentId = copySource.PaymentId;
            ProductId = copySource.ProductId;
            MarketSailKind = copySource.MarketSailKind;
        }

        /// <summary> 파일명을 파기 위한 용도 </summary>
        public override string  ContextName() { return Name; }

        [UnityEngine.SerializeField()]
        [Attributes.ColumnHeader("Purchase Name", 100, 1, Attributes.ColumnHeaderAttribute.eEditFieldKind.EditField)]
        public string Name = string.Empty;

        [Attributes.ColumnHeader("Hover Id", 60, 2, Attributes.ColumnHeaderAttribute.eEditFieldKind.HoverId)]
        public int HoverId;

        [Attributes.ColumnHeader("Ordered", 30, 3, Attributes.ColumnHeaderAttribute.eEditFieldKind.Slider)]
        public float Ordered;

        [Attributes.ColumnHeader("Sprite Name", 90, 4, Attributes.ColumnHeaderAttribute.eEditFieldKind.Sprite)]
        public string SpriteName = string.Empty;

        [Attributes.ColumnHeader("Sprite Atlas", 70, 5, Attributes.ColumnHeaderAttribute.eEditFieldKind.SpriteAtlas)]
        public string SpriteAtlasName = string.Empty;

        [Attributes.ColumnHeader("Payment Id", 80, 6, Attributes.ColumnHeaderAttribute.eEditFieldKind.PaymentId)]
        public int PaymentId;

        [Attributes.ColumnHeader("Product Id", 150, 7, Attributes.ColumnHeaderAttribute.eEditFieldKind.ProductId)]
        public int ProductId;

        [Attributes.ColumnHeader("Sale Kind", 50, 8, Attributes.ColumnHeaderAttribute.eEditFieldKind.SaleKind)]
        public SaleKind MarketSailKind;
    }
}
