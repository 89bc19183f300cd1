using System.Collections.Generic;
using System.IO;
using GalroVan.Models;
using UnityEngine;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// The consumable item table (missiles, shields, bombs, item boxes).
    /// </summary>
    public class ItemManager : AbstractGameAssetsManager
    {
        private List<ConsumeItemItem> m_Items = new List<ConsumeItemItem>();

        public override string GetSubFolder()
        {
            return GameAssetsManager.SubFolder;
        }

        public override string GetJsonName()
        {
            return "Items.json";
        }

        /// <summary>
        /// Reads the table at once from DocumentDir, so its rows can be looked up as soon as this
        /// returns.
        /// </summary>
        public override void LoadGameAssets()
        {
            string json = File.ReadAllText(Path.Combine(DocumentDir(), GetJsonName()));
            m_Items = new List<ConsumeItemItem>(JsonUtility.FromJson<GameAssetJsonData<ConsumeItemItem>>(json).Data);
        }

        public List<ConsumeItemItem> Items
        {
            get { return m_Items; }
        }

        public ConsumeItemItem FindItem(int id)
        {
            return m_Items.Find(item => item.ID == id);
        }
    }
}
