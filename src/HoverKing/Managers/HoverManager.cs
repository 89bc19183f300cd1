/*
 * Loads the hover rows from Hovers.json in the shared game asset folder and finds a hover by its
 * id.
 */
using System.Collections.Generic;
using GalroVan.Models;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// The hover table.
    /// </summary>
    public class HoverManager : GameAssetsTable<HoverItem>
    {
        public override string GetJsonName()
        {
            return "Hovers.json";
        }

        public List<HoverItem> Hovers
        {
            get { return m_Items; }
        }

        /// <summary>
        /// Returns null when no row has the id.
        /// </summary>
        public HoverItem FindHover(int id)
        {
            return FindById(id);
        }
    }
}
