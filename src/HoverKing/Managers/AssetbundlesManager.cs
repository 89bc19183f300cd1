using System.Collections.Generic;
using System.IO;
using GalroVan.Models;
using UnityEngine;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// The asset bundle table: where each hover, part, item and effect asset is found.
    /// </summary>
    public class AssetbundlesManager : AbstractGameAssetsManager
    {
        private List<AssetbundleItem> m_Items = new List<AssetbundleItem>();

        public override string GetSubFolder()
        {
            return GameAssetsManager.SubFolder;
        }

        public override string GetJsonName()
        {
            return "Assetbundles.json";
        }

        /// <summary>
        /// Reads the table at once from DocumentDir, so its rows can be looked up as soon as this
        /// returns.
        /// </summary>
        public override void LoadGameAssets()
        {
            string json = File.ReadAllText(Path.Combine(DocumentDir(), GetJsonName()));
            m_Items = new List<AssetbundleItem>(JsonUtility.FromJson<GameAssetJsonData<AssetbundleItem>>(json).Data);
        }

        /// <summary>
        /// Returns null for an unknown id.
        /// </summary>
        public AssetbundleItem FindAssetbundle(int id)
        {
            return m_Items.Find(item => item.ID == id);
        }
    }
}
