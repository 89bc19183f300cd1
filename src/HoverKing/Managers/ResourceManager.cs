using System.Collections.Generic;
using System.IO;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.Models;
using UnityEngine;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// The wallet resource table (diamond, coin, battery).
    /// </summary>
    public class ResourceManager : AbstractGameAssetsManager
    {
        private List<ResourceItem> m_Items = new List<ResourceItem>();

        public override string GetSubFolder()
        {
            return GameAssetsManager.SubFolder;
        }

        public override string GetJsonName()
        {
            return "Resources.json";
        }

        /// <summary>
        /// Reads the table at once from DocumentDir, so its rows can be looked up as soon as this
        /// returns.
        /// </summary>
        public override void LoadGameAssets()
        {
            string json = File.ReadAllText(Path.Combine(DocumentDir(), GetJsonName()));
            m_Items = new List<ResourceItem>(JsonUtility.FromJson<GameAssetJsonData<ResourceItem>>(json).Data);
        }

        public List<ResourceItem> Items
        {
            get { return m_Items; }
        }

        public ResourceItem FindItem(EResourceKind kind)
        {
            return m_Items.Find(item => item.ResourceKind == kind);
        }

        public ResourceItem FindItem(int id)
        {
            return m_Items.Find(item => item.ID == id);
        }
    }
}
