/*
 * Groups an item's sprite and localization names, its Appear and Boom asset bundle and effect ids,
 * a duration in seconds, item-box rewards and attributes as plain fields. It is not a TreeItem,
 * has no column headers, and ConsumeItemItem embeds it.
 */
using UnityEngine;

namespace GalroVan.Models
{
    [System.SerializableAttribute()]
    public class ItemPropertyItem
    {
        public string SpriteAtlasName;
        public string SpriteName;

        public string ContentLocalizeName;
        public string ItemNameLocalizeName;

        public int AppearAssetbundleId;
        public int AppearEffectId;

        public int BoomAssetbundleId;
        public int BoomEffectId;
        public float DurationSeconds;

        public int ItemBoxGiveItemId;
        public int ItemBoxGiveItemCount;

        public int ItemBoxGiveDiamondCount;
        public int ItemBoxGiveCoinCount;
        public int ItemBoxGiveBatteryCount;

        public AttributeItem[] Attributes;
    }
}
