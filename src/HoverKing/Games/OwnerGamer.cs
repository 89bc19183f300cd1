/*
 * Holds the owning player's wallet, inventories and advertisements on top of the base gamer, and
 * keeps the equip state in step with the inventory. SetInventories replaces the inventory,
 * rebuilds m_HoverGuids from the owned hovers, and calls MakeEquipList. MakeEquipList derives a
 * fresh EquipList from the Equiped flags and passes it to the EquipManager. EquipedConsumeItem
 * does the same rebuild after patching a consume item. The Find and Has lookups scan the inventory
 * lists in order and return the first match. Members that read m_Inventories need SetInventories
 * to have run first, and HaveInventories reports whether it has.
 */
using System.Collections.Generic;
using UnityEngine;

using GalroVan;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Managers;
using System;
using GalroVan.Models;

namespace GalroVan.HoverKing.Games
{
    /// <summary>
    /// 이 게임의 소유권이 있는 경기자
    /// </summary>
    public class OwnerGamer : Gamer
    {
        #region Fields

        private Wallet m_Wallet;
        private Inventories m_Inventories;
        private Advertisements m_Advertisements;
        /// <summary>
        /// Unix time in seconds (UTC) stamped by SetAdvertisements; it stays 0 until that method is
        /// first called.
        /// </summary>
        private long m_AdvertisementsDateTimeSeconds;
        /// <summary>
        /// Maps a hover's ItemId to the ItemUid of the owned hover with that id; rebuilt by
        /// SetInventories.
        /// </summary>
        private Dictionary<int, string> m_HoverGuids = new Dictionary<int, string>();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// No inventory is passed here, so m_Inventories stays null and the inventory-based members
        /// cannot be used until SetInventories is called.
        /// </summary>
        public OwnerGamer(string guid, Wallet wallet, EquipList equipList)
            : base(guid, equipList)
        {
            m_Wallet = wallet;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the wallet.
        /// </summary>
        /// <value>
        /// The wallet.
        /// </value>
        public Wallet Wallet
        {
            get
            {
                return m_Wallet;
            }
        }

        /// <summary>
        /// Gets the inventories.
        /// </summary>
        /// <value>
        /// The inventories.
        /// </value>
        public Inventories Inventories
        {
            get
            {
                return m_Inventories;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [have inventories].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [have inventories]; otherwise, <c>false</c>.
        /// </value>
        public bool HaveInventories
        {
            get
            {
                return null != m_Inventories;
            }
        }

        /// <summary>
        /// Gets the advertisement date time seconds.
        /// </summary>
        /// <value>
        /// The advertisement date time seconds.
        /// </value>
        public long AdvertisementDateTimeSeconds
        {
            get
            {
                return m_AdvertisementsDateTimeSeconds;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Sets the advertisements.
        /// </summary>
        /// <param name="advertisements">The advertisements.</param>
        public void SetAdvertisements(Advertisements advertisements)
        {
            m_Advertisements = advertisements;
            // The stamp is taken when the advertisements are stored here, so it records when the
            // held copy was set.
            m_AdvertisementsDateTimeSeconds = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>
        /// Gets the advertisements.
        /// </summary>
        /// <returns></returns>
        public Advertisements GetAdvertisements()
        {
            return m_Advertisements;
        }

        /// <summary>
        /// Gets the current hover uid.
        /// </summary>
        /// <returns></returns>
        public string GetCurrentHoverUid()
        {
            // Looks up the uid of the equipped hover by its id. Returns an empty string when no
            // owned hover has that id, for example before SetInventories has filled the map.
            if (!m_HoverGuids.ContainsKey((CurrentHoverId)))
            {
                return string.Empty;
            }

            return m_HoverGuids[CurrentHoverId];
        }

        /// <summary>
        /// Sets the wallet.
        /// </summary>
        /// <param name="wallet">The wallet.</param>
        public void SetWallet(Wallet wallet)
        {
            m_Wallet = wallet;
        }

        /// <summary>
        /// Sets the inventories.
        /// </summary>
        /// <param name="inventories">The inventories.</param>
        public void SetInventories(Inventories inventories)
        {
            m_Inventories = inventories;
            // Clearing first drops hovers that are no longer owned. The equip list is rebuilt
            // afterwards so that the EquipManager matches the new inventory.
            m_HoverGuids.Clear();
            foreach (var item in m_Inventories.Hovers)
            {
                // Keyed by item id, so if two owned hovers share an id, the uid seen last in the
                // list is kept.
                m_HoverGuids[item.ItemId] = item.ItemUid;
            }

            MakeEquipList();
        }

        /// <summary>
        /// Makes the equip list.
        /// </summary>
        public void MakeEquipList()
        {
            // Builds a new EquipList instead of editing the current one, so the result depends
            // only on the Equiped flags in the inventory.
            EquipList equipList = new EquipList();

            var equipedHoverUid = string.Empty;
            // Takes the first hover flagged Equiped. If none is flagged, HoverId keeps the
            // EquipList default and equipedHoverUid stays empty.
            foreach (InventoriesItem hover in m_Inventories.Hovers)
            {
                if (hover.Equiped)
                {
                    equipList.HoverId = hover.ItemId;
                    equipedHoverUid = hover.ItemUid;
                    break;
                }
            }

            foreach (InventoriesItem part in m_Inventories.Parts)
            {
                if (false == part.Equiped)
                {
                    continue;
                }

                // A part missing from the game asset table is logged and skipped, so one bad entry
                // does not stop the rest of the rebuild.
                PartItem foundPart = GameAssetsManager.Instance.GetParts().FindPart(part.ItemId);
                if (null == foundPart)
                {
                    Debug.LogError(string.Format("OwnerGamer, Part is not found. Part Id : {0}", part.ItemId));
                    continue;
                }

                // A part with bEachPart false counts as equipped whichever hover it is on. A part
                // with bEachPart true counts only if its HoverUid equals the equipped hover's uid:
                // with hover "h1" equipped, such a part flagged Equiped on "h2" is left out.
                if (false == foundPart.bEachPart || part.HoverUid.Equals(equipedHoverUid))
                {
                    equipList.PartIds.Add(part.ItemId);
                }
            }

            foreach (InventoriesItem consume in m_Inventories.ConsumeItems)
            {
                if (consume.Equiped)
                {
                    equipList.ItemIds.Add(consume.ItemId);
                }
            }

            // Replaces the list held by the EquipManager with the one just built.
            GetEquipManager().SetEquipList(equipList);
        }

        /// <summary>
        /// Finds the hover.
        /// </summary>
        /// <param name="hoverId">The hover identifier.</param>
        /// <returns></returns>
        public InventoriesItem FindHover(int hoverId)
        {
            // Returns the first owned hover with this id, or null if none matches.
            InventoriesItem foundHover = null;
            for (int h = 0; h < m_Inventories.Hovers.Count; h++)
            {
                if (m_Inventories.Hovers[h].ItemId == hoverId)
                {
                    foundHover = m_Inventories.Hovers[h];
                    break;
                }
            }

            return foundHover;
        }

        /// <summary>
        /// Determines whether [has hover] [the specified hover identifier].
        /// </summary>
        /// <param name="hoverId">The hover identifier.</param>
        /// <returns></returns>
        public bool HasHover(int hoverId)
        {
            // Same scan as FindHover, but reports only whether a match exists.
            bool bHas = false;
            for (int h = 0; h < m_Inventories.Hovers.Count; h++)
            {
                if (m_Inventories.Hovers[h].ItemId == hoverId)
                {
                    bHas = true;
                    break;
                }
            }

            return bHas;
        }

        /// <summary>
        /// Finds the part.
        /// </summary>
        /// <param name="partId">The part identifier.</param>
        /// <returns></returns>
        public InventoriesItem FindPart(int partId)
        {
            // Returns the first owned part with this id, or null if none matches, ignoring which
            // hover the part belongs to.
            InventoriesItem foundPart = null;
            for (int i = 0; i < m_Inventories.Parts.Count; i++)
            {
                if (m_Inventories.Parts[i].ItemId == partId)
                {
                    foundPart = m_Inventories.Parts[i];
                    break;
                }
            }

            return foundPart;
        }

        /// <summary>
        /// Determines whether [has parts] [the specified hover identifier].
        /// </summary>
        /// <param name="partItem">The part item.</param>
        /// <param name="hoverId">The hover identifier.</param>
        /// <returns></returns>
        public bool HasParts(PartItem partItem, int hoverId)
        {
            string hoverUid = string.Empty;
            // For a per-hover part, the hover id is first turned into that owned hover's uid. If
            // the player does not own the hover, the method returns false at once.
            if (partItem.bEachPart)
            {
                if (false == m_HoverGuids.ContainsKey(hoverId))
                {
                    return false;
                }

                hoverUid = m_HoverGuids[hoverId];
            }

            bool bHas = false;
            for (int h = 0; h < m_Inventories.Parts.Count; h++)
            {
                InventoriesItem part = m_Inventories.Parts[h];
                if (partItem.bEachPart)
                {
                    // A per-hover part entry should carry the uid of its hover. An empty one is
                    // logged as a data error, but the scan continues.
                    if (part.HoverUid.Equals(string.Empty))
                    {
                        Debug.LogError(string.Format("OwnerGamer, PartIventoriesItem is not set HoverUid. Part Id : {0}, Item Uid : {1}", part.ItemId, part.ItemUid));
                    }

                    // Both the id and the hover uid must match, so a part owned for one hover does
                    // not count for another.
                    if (part.ItemId == partItem.ID && part.HoverUid == hoverUid)
                    {
                        bHas = true;
                        break;
                    }
                }
                else if (part.ItemId == partItem.ID)
                {
                    bHas = true;
                    break;
                }
            }

            return bHas;
        }

        /// <summary>
        /// Finds the consume item.
        /// </summary>
        /// <param name="consumeItemId">The consume item identifier.</param>
        /// <returns></returns>
        public InventoriesItem FindConsumeItem(int consumeItemId)
        {
            // Returns the first consume item with this id; the uid overload below picks one
            // specific entry.
            InventoriesItem foundItem = null;
            for (int i = 0; i < m_Inventories.ConsumeItems.Count; i++)
            {
                if (m_Inventories.ConsumeItems[i].ItemId == consumeItemId)
                {
                    foundItem = m_Inventories.ConsumeItems[i];
                    break;
                }
            }

            return foundItem;
        }

        /// <summary>
        /// Finds the consume item.
        /// </summary>
        /// <param name="consumeItemUid">The consume item uid.</param>
        /// <returns></returns>
        public InventoriesItem FindConsumeItem(string consumeItemUid)
        {
            InventoriesItem foundItem = null;
            for (int i = 0; i < m_Inventories.ConsumeItems.Count; i++)
            {
                if (m_Inventories.ConsumeItems[i].ItemUid.Equals(consumeItemUid))
                {
                    foundItem = m_Inventories.ConsumeItems[i];
                    break;
                }
            }

            return foundItem;
        }

        /// <summary>
        /// Equipeds the consume item.
        /// </summary>
        /// <param name="consumeItem">The consume item.</param>
        public bool EquipedConsumeItem(InventoriesItem consumeItem, string unEquipedConsumeItemUid)
        {
            // Replaces the stored entry whose uid matches consumeItem with the given object, so
            // the inventory takes its Equiped and Ordered values from it.
            bool bFoundConsumeItem = false;
            for (int i = 0; i < m_Inventories.ConsumeItems.Count; i++)
            {
                if (m_Inventories.ConsumeItems[i].ItemUid.Equals(consumeItem.ItemUid))
                {
                    m_Inventories.ConsumeItems[i] = consumeItem;
                    bFoundConsumeItem = true;
                    break;
                }
            }

            // When a second uid is given, that entry gets the opposite Equiped flag to consumeItem
            // and its Ordered value reset to 0. For example, equipping a new item (Equiped true)
            // together with the old item's uid marks the old one as unequipped. An empty uid skips
            // this step.
            if (false == unEquipedConsumeItemUid.Equals(string.Empty))
            {
                for (int i = 0; i < m_Inventories.ConsumeItems.Count; i++)
                {
                    if (m_Inventories.ConsumeItems[i].ItemUid.Equals(unEquipedConsumeItemUid))
                    {
                        m_Inventories.ConsumeItems[i].Equiped = !consumeItem.Equiped;
                        m_Inventories.ConsumeItems[i].Ordered = 0;
                        break;
                    }
                }
            }

            // The equip list is rebuilt only when consumeItem's uid was found. If only the second
            // entry changed, the inventory is updated but the EquipManager keeps its old list.
            if (bFoundConsumeItem)
            {
                MakeEquipList();
            }

            return bFoundConsumeItem;
        }

        /// <summary>
        /// Determines whether [has consume items] [the specified item identifier].
        /// </summary>
        /// <param name="itemId">The item identifier.</param>
        /// <returns></returns>
        public bool HasConsumeItems(int itemId)
        {
            // True if any consume entry has this id, whether it is equipped or not.
            bool bHas = false;
            for (int h = 0; h < m_Inventories.ConsumeItems.Count; h++)
            {
                if (m_Inventories.ConsumeItems[h].ItemId == itemId)
                {
                    bHas = true;
                    break;
                }
            }

            return bHas;
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Calls ToString on the wallet directly, so this needs a non-null wallet.
            return string.Format("{0}, Wallet : {1}", base.ToString(), Wallet.ToString());
        }

        #endregion Methods
    }
}
