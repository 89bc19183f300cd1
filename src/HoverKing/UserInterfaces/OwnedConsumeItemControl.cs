/*
 * Tracks the consumable items equipped into the owned item control. Equip calls AddOrdered when
 * the item has a positive order, then EquipConsumeItem, and on success records the inventory item
 * under its order. UnEquip finds the order for the item id, clears the slot element and the
 * record, then calls OnUnEquipConsumeItem only if RemoveOrdered succeeds. Clicks arrive through
 * OnClickedConsumeItem and are forwarded to the registered callback along with the recorded
 * inventory item.
 */
using System.Collections.Generic;
using UnityEngine;

using GalroVan.HoverKing.Backends.Protocols.Games;

namespace GalroVan.HoverKing.UserInterfaces
{
    /// <summary>
    /// 아이템 장착 관리 컨트롤.
    /// </summary>
    public class OwnedConsumeItemControl : AbstractConsumeItemControl
    {
        /// <summary>
        /// Keyed by slot order and holding one inventory item per order. A second add for an order
        /// that is already taken is logged and ignored.
        /// </summary>
        private Dictionary<int, InventoriesItem> m_InventroiesItems = new Dictionary<int, InventoriesItem>();

        public delegate void OnClickedOwnedConsumeItem(int ordered, int consumeItemId, InventoriesItem inventoriesItem);

        OnClickedOwnedConsumeItem m_OnDoItClicked = null;

        /// <summary>
        /// Delegate C# Action과 같다.
        /// </summary>
        /// <param name="onClicked"></param>
        public void Register(OnClickedOwnedConsumeItem onClicked)
        {
            if (onClicked != null)
            {
                // Wraps the given delegate's Invoke in a new delegate, replacing any earlier
                // registration. A null argument leaves the current one in place.
                m_OnDoItClicked = new OnClickedOwnedConsumeItem(onClicked.Invoke);
            }
        }

        /// <summary>
        /// 컨소머블 아이템 장착.
        /// </summary>
        /// <param name="inventoriesItem"></param>
        public void Equip(InventoriesItem inventoriesItem)
        {
            /// 추가적인 아이템.
            if (0 < inventoriesItem.Ordered)
            {
                // 해당 순서에 중복 아이템을 여분으로 추가 시킨다.
                AddOrdered(inventoriesItem.ItemId, inventoriesItem.Ordered);
            }

            // 장착할 수 있도록 설정 시키기.
            if (EquipConsumeItem(inventoriesItem.ItemId, inventoriesItem.ItemCount))
            {
                // Recorded only when EquipConsumeItem returns true. The key is the item's Ordered
                // value, even when that is zero or below.
                Add(inventoriesItem.Ordered, inventoriesItem);
            }
        }

        /// <summary>
        /// 컨소머블 아이템 장착 해제.
        /// </summary>
        /// <param name="inventoriesItem"></param>
        public void UnEquip(InventoriesItem inventoriesItem)
        {
            // Slot 번호를 찾는다.
            int ordered = FindOrdered(inventoriesItem.ItemId);
            // An order of zero or below leaves the control unchanged.
            if (0 >= ordered)
            {
                /// 중복 아이템일 경우.
                return;
            }

            // 해당 OwnedItem을 찾는다.
            OwnedConsumeItem consumeItemElement = FindConsumeItem(ordered) as OwnedConsumeItem;
            if (null == consumeItemElement)
            {
                // 해당 ID가 없는 경우.
                return;
            }

            // The record is removed and the slot cleared before RemoveOrdered. If RemoveOrdered
            // returns false, OnUnEquipConsumeItem is skipped, though the slot is already empty.
            Remove(ordered);
            consumeItemElement.Remove(inventoriesItem);

            // 해당 Ordered를 제거.
            if (!RemoveOrdered(inventoriesItem.ItemId))
            {
                return;
            }

            // 해제
            OnUnEquipConsumeItem(inventoriesItem.ItemId, inventoriesItem.ItemCount);
        }

        /// <summary>
        /// Sends the recorded inventory item for that order, or null when none is recorded.
        /// </summary>
        protected override void OnClickedConsumeItem(int ordered, int consumeItemId)
        {
            if (m_OnDoItClicked != null)
            {
                m_OnDoItClicked(ordered, consumeItemId, Find(ordered));
            }
        }

        private void Add(int ordered, InventoriesItem inventoriesItem)
        {
            // 해당 순서가 없다.
            if (!m_InventroiesItems.ContainsKey(ordered))
            {
                m_InventroiesItems[ordered] = inventoriesItem;
            }
            else
            {
                Debug.LogError(string.Format("OwnedConsumeItemControl, Add failed, Order : {0}, InventoriesItem Id: {1}", ordered, inventoriesItem.ItemId));
            }
        }

        private void Remove(int ordered)
        {
            if (m_InventroiesItems.ContainsKey(ordered))
            {
                m_InventroiesItems.Remove(ordered);
            }
        }

        private InventoriesItem Find(int ordered)
        {
            if (m_InventroiesItems.ContainsKey(ordered))
            {
                return m_InventroiesItems[ordered];
            }

            return null;
        }

        protected override bool IsOwned()
        {
            return true;
        }
    }
}
