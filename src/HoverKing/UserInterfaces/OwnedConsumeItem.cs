using UnityEngine;

using GalroVan.HoverKing.Backends.Protocols.Games;

namespace GalroVan.HoverKing.UserInterfaces
{
    /// <summary>
    /// 장착 된 아이템.
    /// </summary>
    public class OwnedConsumeItem : ConsumeItemElement
    {
        /// <summary>
        /// Inventories Item
        /// </summary>
        InventoriesItem m_InventoriesItem = null;

        /// <summary>
        /// Initalize
        /// </summary>
        private void InitalizeOwned(InventoriesItem item)
        {
            // Never called within this class, so m_InventoriesItem stays null unless it is set
            // elsewhere.
            m_InventoriesItem = item;
        }

        /// <summary>
        /// Equip
        /// </summary>
        /// <param name="inventoriesItem"></param>
        public void Equip(InventoriesItem inventoriesItem)
        {
            // Uses the stored item, not the argument; with the stored item null this throws.
            Equip(m_InventoriesItem.ItemId, m_InventoriesItem.ItemCount);
        }

        /// <summary>
        /// UnEquip
        /// </summary>
        /// <param name="invenotriesItem"></param>
        public void Remove(InventoriesItem invenotriesItem)
        {
            // The item is cleared before the base Remove runs.
            m_InventoriesItem = null;
            Remove();
        }
    }
}
