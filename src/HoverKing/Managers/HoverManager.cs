using System.Collections.Generic;
using System.IO;
using GalroVan.Models;
using UnityEngine;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// The hover table.
    /// </summary>
    public class HoverManager : AbstractGameAssetsManager
    {
        private List<HoverItem> m_Items = new List<HoverItem>();

        public override string GetSubFolder()
        {
            return GameAssetsManager.SubFolder;
        }

        public override string GetJsonName()
        {
            return "Hovers.json";
        }

        /// <summary>
        /// Reads the table at once from DocumentDir, so its rows can be looked up as soon as this
        /// returns.
        /// </summary>
        public override void LoadGameAssets()
        {
            string json = File.ReadAllText(Path.Combine(DocumentDir(), GetJsonName()));
            m_Items = new List<HoverItem>(JsonUtility.FromJson<GameAssetJsonData<HoverItem>>(json).Data);
        }

        public List<HoverItem> Hovers
        {
            get { return m_Items; }
        }

        public HoverItem FindHover(int id)
        {
            return m_Items.Find(item => item.ID == id);
        }
    }
}
