using System.Collections.Generic;
using System.IO;
using System.Linq;
using GalroVan.Models;
using UnityEngine;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// The daily advertisement rewards, one a round.
    /// </summary>
    public class AdvertisementManager : AbstractGameAssetsManager
    {
        private List<AdvertisementItem> m_Items = new List<AdvertisementItem>();

        public override string GetSubFolder()
        {
            return GameAssetsManager.SubFolder;
        }

        public override string GetJsonName()
        {
            return "Advertisements.json";
        }

        /// <summary>
        /// Reads the table at once from DocumentDir, so its rows can be looked up as soon as this
        /// returns.
        /// </summary>
        public override void LoadGameAssets()
        {
            string json = File.ReadAllText(Path.Combine(DocumentDir(), GetJsonName()));
            m_Items = new List<AdvertisementItem>(JsonUtility.FromJson<GameAssetJsonData<AdvertisementItem>>(json).Data);
        }

        public List<AdvertisementItem> Items
        {
            get { return m_Items; }
        }

        /// <summary>
        /// The last round of the day; no more advertisements are shown once it is reached.
        /// </summary>
        public int MaxRound
        {
            get { return 0 < m_Items.Count ? m_Items.Max(item => item.Round) : 0; }
        }
    }
}
