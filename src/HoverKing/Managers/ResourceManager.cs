/*
 * Loads wallet resource rows from Resources.json and finds one either by its resource kind or by
 * its own row id.
 */
using System.Collections.Generic;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.Models;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// The wallet resource table (diamond, coin, battery).
    /// </summary>
    public class ResourceManager : GameAssetsTable<ResourceItem>
    {
        public override string GetJsonName()
        {
            return "Resources.json";
        }

        public List<ResourceItem> Items
        {
            get { return m_Items; }
        }

        /// <summary>
        /// Returns the first row of that kind, or null if none.
        /// </summary>
        public ResourceItem FindItem(EResourceKind kind)
        {
            return m_Items.Find(item => item.ResourceKind == kind);
        }

        /// <summary>
        /// Looks up by row id instead.
        /// </summary>
        public ResourceItem FindItem(int id)
        {
            return FindById(id);
        }
    }
}
