using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Managers;
using GalroVan.Models;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GalroVan.HoverKing.Games
{
    /// <summary>
    /// Holds a gamer's equipped hover, parts and consumable items. m_EquipParts keeps at most one
    /// part per EquipKind slot, and m_EquipList carries the same ids as a list.
    /// </summary>
    public class EquipManager
    {
        #region Delegates and Events

        public delegate void DoUnEquiped(List<int> unequipPartIds);

        #endregion Delegates and Events

        #region Enums

        public enum EquipStatus
        {
            None,
            Success,
            Failure,
            AlreadyEquip,
        }

        #endregion Enums

        #region Fields

        private Gamer m_Gamer;
        private EquipList m_EquipList;
        /// <summary>
        /// Slot to part id. It is filled only through Equip, not by SetEquipList, so after a new
        /// list is set it can disagree with m_EquipList.PartIds.
        /// </summary>
        private Dictionary<EquipKind, int> m_EquipParts = new Dictionary<EquipKind, int>();

        #endregion Fields

        #region Constructors

        public EquipManager(Gamer gamer, EquipList equipList)
        {
            m_Gamer = gamer;
            m_EquipList = equipList;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Swaps the list without rebuilding m_EquipParts.
        /// </summary>
        public void SetEquipList(EquipList equipList)
        {
            m_EquipList = equipList;
        }

        public EquipList GetEquipList()
        {
            return m_EquipList;
        }

        /// <summary>
        /// Determines whether [is equiped hover] [the specified hover identifier].
        /// </summary>
        /// <param name="hoverId">The hover identifier.</param>
        /// <returns>
        ///   <c>true</c> if [is equiped hover] [the specified hover identifier]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsEquipedHover(int hoverId)
        {
            return m_EquipList.HoverId == hoverId;
        }

        /// <summary>
        /// Determines whether [is equiped part] [the specified part identifier].
        /// </summary>
        /// <param name="partId">The part identifier.</param>
        /// <returns></returns>
        public bool IsEquipedPart(int partId)
        {
            bool bFoundPart = false;
            for (int i = 0; i < m_EquipList.PartIds.Count; i++)
            {
                if (m_EquipList.PartIds[i] == partId)
                {
                    bFoundPart = true;
                    break;
                }
            }

            return bFoundPart;
        }

        /// <summary>
        /// Determines whether [is equiped consume item] [the specified item identifier].
        /// </summary>
        /// <param name="itemId">The item identifier.</param>
        /// <returns></returns>
        public bool IsEquipedConsumeItem(int itemId)
        {
            var bFoundConsumeIItem = false;
            for (int i = 0; i < m_EquipList.ItemIds.Count; i++)
            {
                if (m_EquipList.ItemIds[i] == itemId)
                {
                    bFoundConsumeIItem = true;
                    break;
                }
            }

            return bFoundConsumeIItem;
        }

        /// <summary>
        /// Gets the consume items.
        /// </summary>
        /// <returns></returns>
        public List<int> GetConsumeItems()
        {
            // Returns a copy, so callers can change the list without touching the equip list.
            List<int> lstItems = new List<int>();
            foreach (var itemId in m_EquipList.ItemIds)
            {
                lstItems.Add(itemId);
            }

            return lstItems;
        }

        /// <summary>
        /// Selects the hover.
        /// </summary>
        /// <param name="hoverId">The hover identifier.</param>
        /// <param name="unequipPartIds"></param>
        /// <returns></returns>
        public bool SelectHover(int hoverId, ref List<int> unequipPartIds)
        {
            if (hoverId == m_EquipList.HoverId)
            {
                Debug.LogWarning(string.Format("Equip Hover id is equal., Equiped Hover Id : {0}", m_EquipList.HoverId));
                return false;
            }

            // The hover id is set before the lookup, so when the implementation is missing the
            // exception is thrown with the new id already stored.
            m_EquipList.HoverId = hoverId;

            // 하버에 귀속된 파츠를 착용한다.
            var foundHoverImplementation = GameAssetsManager.Instance.GetHoverImplementation().FindHoverImplementation(hoverId);
            if (null == foundHoverImplementation)
            {
                throw new KeyNotFoundException(string.Format("Hover Implementation is not found. Hover Id : {0}", m_EquipList.HoverId));
            }

            // ToDictionary throws if the implementation lists the same PartId twice.
            Dictionary<int, CanPartsItem> dicCanParts = foundHoverImplementation.CanPartsItems.ToDictionary(a => a.PartId);

            // 이 하버에 귀속되지 않은 파츠 착용 해제
            foreach (int partId in m_EquipParts.Values.ToList())
            {
                if (dicCanParts.ContainsKey(partId))
                {
                    continue;
                }

                UnEquip(partId, ref unequipPartIds);
            }
            return true;
        }

        public bool EquipItem(int consumeItemId, ref int slotId)
        {
            return false;
        }

        /// <summary>
        /// Equips the specified part.
        /// </summary>
        /// <param name="partId">The part identifier.</param>
        /// <param name="unequipedItemIds">The unequiped item ids.</param>
        /// <returns></returns>
        public bool Equip(int partId, ref List<int> unequipedItemIds)
        {
            var foundPart = GameAssetsManager.Instance.GetParts().FindPart(partId);
            if (null == foundPart)
            {
                throw new KeyNotFoundException("Dont find Part Id : " + partId);
            }

            return Equip(foundPart, ref unequipedItemIds);
        }

        /// <summary>
        /// Equips the specified part item.
        /// </summary>
        /// <param name="partItem">The part item.</param>
        /// <param name="unequipedItemIds">The unequiped item ids.</param>
        /// <returns></returns>
        public bool Equip(PartItem partItem, ref List<int> unequipedItemIds)
        {
            // 이미 착용하고 있다면 착용하고 있는 파츠를 벗는다.
            if (m_EquipParts.ContainsKey(partItem.Equip))
            {
                UnEquip(partItem, ref unequipedItemIds);
            }

            m_EquipParts[partItem.Equip] = partItem.ID;
            // This adds without checking, so equipping a part that is already in PartIds lists it
            // twice.
            m_EquipList.PartIds.Add((partItem.ID));

            return true;
        }

        /// <summary>
        /// Uns the equip.
        /// </summary>
        /// <param name="partId">The part identifier.</param>
        /// <param name="unequipedItemIds">The unequiped item ids.</param>
        /// <returns></returns>
        public bool UnEquip(int partId, ref List<int> unequipedItemIds)
        {
            var foundPart = GameAssetsManager.Instance.GetParts().FindPart(partId);
            if (null == foundPart)
            {
                throw new KeyNotFoundException("Dont find Part Id : " + partId);
            }

            return UnEquip(foundPart, ref unequipedItemIds);
        }

        /// <summary>
        /// Uns the equip.
        /// </summary>
        /// <param name="partItem">The part item.</param>
        /// <param name="unequipedItemIds">The unequiped item ids.</param>
        /// <returns></returns>
        public bool UnEquip(PartItem partItem, ref List<int> unequipedItemIds)
        {
            // Removes whatever part holds this part's slot, even if it is a different part.
            // Returns false when the slot is empty.
            if (m_EquipParts.ContainsKey(partItem.Equip))
            {
                int partId = m_EquipParts[partItem.Equip];
                unequipedItemIds.Add(partId);
                m_EquipParts.Remove(partItem.Equip);
                m_EquipList.PartIds.Remove(partId);
                return true;
            }

            return false;
        }

        #endregion Methods
    }
}
