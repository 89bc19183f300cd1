using System.Collections.Generic;
using System.IO;
using GalroVan.Models;
using UnityEngine;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// The market offers.
    /// </summary>
    public class StoreMarketManager : AbstractGameAssetsManager
    {
        private List<StorePurchaseItem> m_Items = new List<StorePurchaseItem>();

        public override string GetSubFolder()
        {
            return GameAssetsManager.SubFolder;
        }

        public override string GetJsonName()
        {
            return "StorePurchases.json";
        }

        /// <summary>
        /// Reads the table at once from DocumentDir, so its rows can be looked up as soon as this
        /// returns.
        /// </summary>
        public override void LoadGameAssets()
        {
            string json = File.ReadAllText(Path.Combine(DocumentDir(), GetJsonName()));
            m_Items = new List<StorePurchaseItem>(JsonUtility.FromJson<GameAssetJsonData<StorePurchaseItem>>(json).Data);
        }

        public List<StorePurchaseItem> Items
        {
            get { return m_Items; }
        }

        public StorePurchaseItem FindStorePurchase(int id)
        {
            return m_Items.Find(item => item.ID == id);
        }
    }
}
