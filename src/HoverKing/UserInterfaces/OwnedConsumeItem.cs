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
            m_InventoriesItem = item;
        }

        /// <summary>
        /// Equip
        /// </summary>
        /// <param name="inventoriesItem"></param>
        public void Equip(InventoriesItem inventoriesItem)
        {
            InitalizeOwned(inventoriesItem);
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
