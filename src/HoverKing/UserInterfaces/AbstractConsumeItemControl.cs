/*
 * Maps consumable item ids onto a fixed row of item slots so that a derived screen can equip,
 * stack, use up and react to clicks on them. Start keys each serialized slot by (index + 1) * 10
 * and hooks the slot's click to a private handler. EquipConsumeItem records which slot key each
 * item id landed in, and later calls for the same id find that slot through the id map. Usage and
 * clicks are translated from item id to slot key before they reach the slot or the derived class's
 * OnClickedConsumeItem.
 */
namespace GalroVan.HoverKing.UserInterfaces
{
    using System.Linq;
    using System.Collections.Generic;
    using UnityEngine;
    using GalroVan.HoverKing.Utils;
    using GalroVan.HoverKing.Managers;
    using GalroVan.HoverKing.Backends;


    public abstract class AbstractConsumeItemControl : MonoBehaviour
    {
        protected abstract void OnClickedConsumeItem(int ordered, int consumeItemId);
        protected abstract bool IsOwned();

        [SerializeField]
        protected ConsumeItemElement[] m_ConsumeItems;
        /// <summary>
        /// Slot key to slot element, filled once in Start; with three slots the keys are 10, 20 and
        /// 30.
        /// </summary>
        private Dictionary<int, ConsumeItemElement> m_OrderedConsumeItems = new Dictionary<int, ConsumeItemElement>();
        /// <summary>
        /// Item id to slot key. An entry is added on the first equip, and nothing in this class
        /// except RemoveOrdered takes it out, so an emptied slot is found again for the same id.
        /// </summary>
        private Dictionary<int, int> m_OrderedConsumeItemIds = new Dictionary<int, int>();


        private void Start()
        {
            for (int index = 0; index < m_ConsumeItems.Length; ++index)
            {
                var ordered = (index + 1) * 10;
                m_OrderedConsumeItems[ordered] = m_ConsumeItems[index];

                // SetClicked takes a one-int delegate, so this binds the private
                // OnClickedConsumeItem(int) overload, not the abstract two-argument one.
                m_ConsumeItems[index].SetClicked(OnClickedConsumeItem);
            }

        }

        protected virtual void OnUnEquipConsumeItem(int consumeItemId, int consumeItemCount)
        {   
            Debug.Log(string.Format("AbstractConsumeItemControl, UnEquiped, ConsumeItemId : {0}, Count : {1}", consumeItemId, consumeItemCount));
        }

        /// <summary>
        /// Two tweens run on the slot: a 0.6 s pop to 1.25x scale, then, after a 0.6 s delay, a 0.6
        /// s return to normal scale.
        /// </summary>
        protected virtual void OnEquipComsumeItem(ConsumeItemElement element, int consumeItemId, int consumeItemCount)
        {
            var hash = iTween.Hash("scale", new Vector3(1.25f, 1.25f, 1.25f),
                                    "time", .6f,
                                    "easetype", iTween.EaseType.easeInOutBack
                                    );
            var hash2 = iTween.Hash("scale", Vector3.one,
                                    "time", 0.6f,
                                    "delay", 0.6f
                                    );
            
            iTween.ScaleTo(element.gameObject, hash);
            iTween.ScaleTo(element.gameObject, hash2);

            Debug.Log(string.Format("AbstractConsumeItemControl, Equiped, ConsumeItemId : {0}, Count : {1}", consumeItemId, consumeItemCount));
        }

        public bool EquipConsumeItem(int consumeItemId, int consumeItemCount)
        {
            bool bResult = false;
            ConsumeItemElement element = null;
            var ordered = FindOrdered(consumeItemId);

            // Unmapped id: take the first unequipped slot that the dictionary enumerates and
            // remember its key. If every slot is equipped, nothing changes and the result is
            // false.
            if (0 >= ordered)
            {
                foreach (var item in m_OrderedConsumeItems)
                {
                    element = item.Value;

                    if (false == element.IsEquiped())
                    {
                        element.Equip(consumeItemId, consumeItemCount);
                        AddOrdered(consumeItemId, item.Key);
                        
                        bResult = true;
                        break;
                    }
                }
            }
            else
            {
                // Mapped id: reuse its slot. If the slot still holds this id, its count is
                // replaced when IsOwned() is true and added to otherwise, so 3 held plus 2 gives
                // 5. An emptied slot (id 0) is equipped afresh, and a slot holding another id is
                // left alone.
                element = FindConsumeItem(ordered);   
                if (null != element)
                {
                    if (0 < element.ConsumeItemId())
                    {
                        if (element.ConsumeItemId() == consumeItemId)
                        {
                            element.Equip(element.ConsumeItemId(), IsOwned() == true ? consumeItemCount : element.ConsumeItemCount() + consumeItemCount);
                            bResult = true;
                        }    
                    }
                    else
                    {
                        element.Equip(consumeItemId, consumeItemCount);
                        bResult = true;
                    }
                }
            }
            
            if (bResult == true)
                OnEquipComsumeItem(element, consumeItemId, consumeItemCount);

            return bResult;
        }

        /// <summary>
        /// Forwards one use to the id's slot; unknown ids are ignored.
        /// </summary>
        public void UsedConsumeItem(int conusmeItemId)
        {
            var ordered = FindOrdered(conusmeItemId);
            if (0 >= ordered)
                return;

            var element = FindConsumeItem(ordered);
            if (null == element)
                return;

            element.Used();
        }

        protected ConsumeItemElement FindConsumeItem(int ordered)
        {
            ConsumeItemElement element = null;
            if (m_OrderedConsumeItems.ContainsKey(ordered))
                element = m_OrderedConsumeItems[ordered];
            
            return element;
        }

        /// <summary>
        /// Returns 0 for an unknown id, which callers read as "no slot" because keys start at 10.
        /// </summary>
        public int FindOrdered(int consumeItemId)
        {
            if (m_OrderedConsumeItemIds.ContainsKey(consumeItemId))
                return m_OrderedConsumeItemIds[consumeItemId];

            return 0;
        }

        protected bool RemoveOrdered(int consumeItemId)
        {
            if (m_OrderedConsumeItemIds.ContainsKey(consumeItemId)) {
                m_OrderedConsumeItemIds.Remove(consumeItemId);
                return true;
            }

            return false;
        }

        protected void AddOrdered(int consumeItemId, int ordered)
        {   
            if (false == m_OrderedConsumeItemIds.ContainsKey(consumeItemId))
                m_OrderedConsumeItemIds[consumeItemId] = ordered;
        }

        /// <summary>
        /// Returns the first slot key, in dictionary enumeration order, that no item id maps to, or
        /// 0 if every key is taken. With keys 10, 20 and 30 and ids mapped to 10 and 30, the result
        /// is 20.
        /// </summary>
        public int GetOrdereds()
        {
            int ordered = 0;
            var ordereds = m_OrderedConsumeItems.Keys.ToList();
            foreach (var item in ordereds)
            {
                var bExsit = false;
                var orderedIds = m_OrderedConsumeItemIds.Values.ToList();
                foreach (var orderedId in orderedIds)
                {
                    if (item == orderedId) {
                        bExsit = true;
                        break;
                    }
                }

                if (false == bExsit) {
                    ordered = item;
                    break;
                }
            }

            return ordered;
        }

        /// <summary>
        /// Converts a slot's click from item id to slot key and hands both to the derived handler;
        /// an id with no key is only logged.
        /// </summary>
        private void OnClickedConsumeItem(int consumeItemId)
        {
            var ordered = FindOrdered(consumeItemId);
            if (0 < ordered)
                OnClickedConsumeItem(ordered, consumeItemId);
            else
                Debug.LogErrorFormat("Ordered is not found. ConsumeItemId : {0}, Ordered : {1}", consumeItemId, ordered);
        }
    }
}
