/*
 * Fills and shows a purchase popup for one consumable item. The header shows the item's sprite,
 * name and description. Each slot pairs a GarageElement with an InGamePayment for one
 * GaragePurchaseItem, matched by index. Initalize requires the element array, the payment array
 * and the purchase list to have the same length; otherwise it returns and leaves the popup as it
 * was. OnClickedExit only hides the popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GalroVan.Models;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Utils;

namespace GalroVan.HoverKing.UserInterfaces
{
    public class ItemPurchaseControl : MonoBehaviour
    {
        private int m_ConsumeItemId;

        [Header("Title")]
        [SerializeField]
        private LocalizeText m_TitleText;

        [Header("Content")]
        [SerializeField]
        private Image m_ContentImage;

        [SerializeField]
        private LocalizeText m_ContentText;

        [Header("Products")]
        [SerializeField]
        private GarageElement[] m_Elements;

        [SerializeField]
        private InGamePayment[] m_Payments;
        
        public void Initalize(int consumeItemId, List<GaragePurchaseItem> garagePurchases, GarageElement.OnDoClicked onDoItClicked)
        {
            if(null == m_Elements)
            {
                return;
            }

            if(null == m_Payments)
            {
                return;
            }

            // Slots are matched by index, so 3 purchases need exactly 3 elements and 3 payments.
            // Any mismatch aborts without a log.
            if(m_Elements.Length != m_Payments.Length)
            {
                return;
            }

            if(m_Elements.Length != garagePurchases.Count)
            {
                return;
            }            


            m_ConsumeItemId = consumeItemId;

            ConsumeItemItem consumeItemItem = GameAssetsManager.Instance.GetItems().FindItem(m_ConsumeItemId);
            // An unknown consumable id leaves the header from the previous showing, but the slots
            // are still filled.
            if(null != consumeItemItem)
            {
                this.m_ContentImage.sprite = ResourceLoader.GetSpriteFromSpriteAtlas(consumeItemItem.ItemProperty);

                this.m_TitleText.SetLocalizeName(consumeItemItem.ItemProperty.ItemNameLocalizeName);
                this.m_ContentText.SetLocalizeName(consumeItemItem.ItemProperty.ContentLocalizeName);
            }

            Debug.LogFormat("ItemPurchaseControl, ConsumeItemId : {0}", m_ConsumeItemId);

            for (int i = 0; i < m_Elements.Length; ++i)
            {
                GaragePurchaseItem garagePurchaseItem = garagePurchases[i];

                var productItem = GameAssetsManager.Instance.GetProduct().FindProduct(garagePurchaseItem.ProductId);

                GarageElement uiElement = m_Elements[i];
                InGamePayment payment = m_Payments[i];

                uiElement.Initialize(garagePurchaseItem, onDoItClicked, false);
                // The tile shows the product's item count, which ChangeItemCount caps at "99+".
                uiElement.ChangeItemCount(productItem.ItemCount);

                // With a null callback the payment tap does nothing here; only the tile's
                // onDoItClicked reacts to taps in this popup.
                payment.Initailze(garagePurchaseItem, null);
            }

            // The popup activates itself only after every slot is filled.
            this.gameObject.SetActive(true);
        }
        
        public void OnClickedExit()
        {
            this.gameObject.SetActive(false);
        }
    }
}
