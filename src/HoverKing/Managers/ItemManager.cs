using System.Collections.Generic;
using GalroVan.Models;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// The consumable item table (missiles, shields, bombs, item boxes).
    /// </summary>
    public class ItemManager : GameAssetsTable<ConsumeItemItem>
    {
        public override string GetJsonName()
        {
            return "Items.json";
        }

        public List<ConsumeItemItem> Items
        {
            get { return m_Items; }
        }

        public ConsumeItemItem FindItem(int id)
        {
            return FindById(id);
        }
    }
}
