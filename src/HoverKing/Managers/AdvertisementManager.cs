using System.Collections.Generic;
using System.Linq;
using GalroVan.Models;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// The daily advertisement rewards, one a round.
    /// </summary>
    public class AdvertisementManager : GameAssetsTable<AdvertisementItem>
    {
        public override string GetJsonName()
        {
            return "Advertisements.json";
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
