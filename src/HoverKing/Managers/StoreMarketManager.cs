/*
 * Loads market offer rows from StorePurchases.json and gives them whole or by id.
 */
using System.Collections.Generic;
using GalroVan.Models;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// The market offers.
    /// </summary>
    public class StoreMarketManager : GameAssetsTable<StorePurchaseItem>
    {
        public override string GetJsonName()
        {
            return "StorePurchases.json";
        }

        /// <summary>
        /// The loaded list itself; a reload swaps in a new list, leaving held references on the old
        /// rows.
        /// </summary>
        public List<StorePurchaseItem> Items
        {
            get { return m_Items; }
        }

        public StorePurchaseItem FindStorePurchase(int id)
        {
            return FindById(id);
        }
    }
}
