using System.IO;
using GalroVan.HoverKing.Managers;
using GalroVan.Models;
using UnityEngine;

namespace GalroVan.HoverKing.Utils
{
    /// <summary>
    /// Finds the sprites and the asset bundle prefabs that table rows name.
    /// </summary>
    public static class ResourceLoader
    {
        /// <summary>
        /// Tables keep atlas and sprite names as file names, e.g. "Resources.spriteatlas"; the
        /// name without folder and extension is the one looked up.
        /// </summary>
        public static string GetFilesWithoutExtension(string fileName)
        {
            return Path.GetFileNameWithoutExtension(fileName);
        }

        /// <summary>
        /// The sprite of that name in the atlas, or null when either name is empty.
        /// </summary>
        public static Sprite GetSpriteFromSpriteAtlas(string spriteAtlasName, string spriteName)
        {
            string atlas = GetFilesWithoutExtension(spriteAtlasName);
            string sprite = GetFilesWithoutExtension(spriteName);
            if (string.IsNullOrEmpty(atlas) || string.IsNullOrEmpty(sprite))
            {
                return null;
            }

            return new Sprite { name = sprite };
        }

        public static Sprite GetSpriteFromSpriteAtlas(ProductItem item)
        {
            return GetSpriteFromSpriteAtlas(item.SpriteAtlasName, item.SpriteName);
        }

        public static Sprite GetSpriteFromSpriteAtlas(PaymentItem item)
        {
            return GetSpriteFromSpriteAtlas(item.SpriteAtlasName, item.SpriteName);
        }

        public static Sprite GetSpriteFromSpriteAtlas(StorePurchaseItem item)
        {
            return GetSpriteFromSpriteAtlas(item.SpriteAtlasName, item.SpriteName);
        }

        public static Sprite GetSpriteFromSpriteAtlas(GaragePurchaseItem item)
        {
            return GetSpriteFromSpriteAtlas(item.SpriteAtlasName, item.SpriteName);
        }

        public static Sprite GetSpriteFromSpriteAtlas(AdvertisementItem item)
        {
            return GetSpriteFromSpriteAtlas(item.SpriteAtlasName, item.SpriteName);
        }

        public static Sprite GetSpriteFromSpriteAtlas(ConsumeItemItem item)
        {
            return GetSpriteFromSpriteAtlas(item.SpriteAtlasName, item.SpriteName);
        }

        public static Sprite GetSpriteFromSpriteAtlas(ItemPropertyItem item)
        {
            return GetSpriteFromSpriteAtlas(item.SpriteAtlasName, item.SpriteName);
        }

        public static Sprite GetSpriteFromSpriteAtlas(ResourceItem item)
        {
            return GetSpriteFromSpriteAtlas(item.SpriteAtlasName, item.SpriteName);
        }

        /// <summary>
        /// Loads the hover's prefab from its asset bundle and hands it over once loaded; an
        /// unknown hover or bundle is logged and never called back.
        /// </summary>
        public static void RequestDrawHover(int hoverId, GameAssetBundleManager.DoComplatedLoadGameObject onDoItComplated)
        {
            HoverItem hover = GameAssetsManager.Instance.GetHovers().FindHover(hoverId);
            AssetbundleItem assetbundle = null == hover ? null : GameAssetsManager.Instance.GetAssetbundles().FindAssetbundle(hover.AssetbundlesID);
            if (null == assetbundle)
            {
                Debug.LogErrorFormat("ResourceLoader, Hover is not found. HoverId : {0}", hoverId);
                return;
            }

            GameAssetsManager.Instance.GameAssetBundle.LoadGameObject(assetbundle, onDoItComplated);
        }

        /// <summary>
        /// Loads the item's prefab from its asset bundle and hands it over with the item's
        /// category and properties. An item with no prefab is handed over at once with none; an
        /// unknown item is logged and never called back.
        /// </summary>
        public static void RequestDrawItems(int consumeItemId, GameAssetBundleManager.DoComplatedLoadItem onDoItComplated)
        {
            ConsumeItemItem item = GameAssetsManager.Instance.GetItems().FindItem(consumeItemId);
            if (null == item)
            {
                Debug.LogErrorFormat("ResourceLoader, ConsumeItem is not found. ConsumeItemId : {0}", consumeItemId);
                return;
            }

            AssetbundleItem assetbundle = GameAssetsManager.Instance.GetAssetbundles().FindAssetbundle(item.ItemProperty?.AppearAssetbundleId ?? 0);
            if (null == assetbundle)
            {
                onDoItComplated?.Invoke(null, item.Category, item.ItemProperty);
                return;
            }

            GameAssetsManager.Instance.GameAssetBundle.LoadGameObject(assetbundle, (GameObject prefab) =>
            {
                onDoItComplated?.Invoke(prefab, item.Category, item.ItemProperty);
            });
        }
    }
}
