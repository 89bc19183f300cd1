/*
 * Serializable tree item for an advertisement reward: a name, a round count, sprite and atlas
 * names, and a product id. Each field carries a ColumnHeader giving its column label and
 * edit-field kind for an editor table.
 */
using GalroVan.Models.Attributes;
using System;
using UnityEngine;

namespace GalroVan.Models
{
    [Serializable]
    public class AdvertisementItem : TreeItem
    {
        [ColumnHeader("Advertisement Name", 100, 1, ColumnHeaderAttribute.eEditFieldKind.EditField)]
        [SerializeField]
        public string Name = string.Empty;

        [ColumnHeader("Round", 50, 2, ColumnHeaderAttribute.eEditFieldKind.ItemCountField)]
        public int Round;

        [ColumnHeader("Reward Sprite Name", 90, 3, ColumnHeaderAttribute.eEditFieldKind.Sprite)]
        public string SpriteName = string.Empty;

        [ColumnHeader("Reward Sprite Atlas", 70, 4, ColumnHeaderAttribute.eEditFieldKind.SpriteAtlas)]
        public string SpriteAtlasName = string.Empty;

        [ColumnHeader("Product Item Id", 300, 5, ColumnHeaderAttribute.eEditFieldKind.ProductId)]
        public int ProductId;

        public override string ContextName()
        {
            return Name;
        }

        public override void Copy(TreeItem treeItem)
        {
            // Copies the five fields declared here and nothing of TreeItem's own state. A treeItem
            // that is not an AdvertisementItem leaves item null, so the next line throws
            // NullReferenceException.
            AdvertisementItem item = treeItem as AdvertisementItem;
            Name = item.Name;
            Round = item.Round;
            SpriteName = item.SpriteName;
            SpriteAtlasName = item.SpriteAtlasName;
            ProductId = item.ProductId;
        }
    }

}
