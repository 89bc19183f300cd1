/*
 * Sets up one store offer, once. StorePurchaseItemId selects a store-purchase entry whose sprite
 * becomes the content image and whose payment drives the StorePayment price widget. Store payments
 * take their price text from the Unity IAP Product passed in, while other payments show their
 * configured cost. A purchase click hands the offer id to the callback, which is stored only after
 * the entry is found.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

using GalroVan.HoverKing.Utils;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.Scenes;
using GalroVan.Models;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;


namespace GalroVan.HoverKing.UserInterfaces
{
    public class StorePurchaseContentControl : MonoBehaviour
    {
        public delegate void OnDoItClickedPurchase(int storeProductItemId);

        [SerializeField]
        private Image m_Content;
        
        [SerializeField]
        private StorePayment m_StorePaymentInfom;

        [SerializeField]
        private GameObject prefabProductContent;
        
        // 중복 초기화 방지
        private bool bInitalized = false;
        
        /// <summary>
        /// Must be set before InitalizeControl, because the lookup reads it then.
        /// </summary>
        public int StorePurchaseItemId = 0;

        private OnDoItClickedPurchase m_OnDoItClickedPurchase;

        // Use this for initialization
        public void InitalizeControl(Product product, OnDoItClickedPurchase onDoItClickedPurchase)
        {
            if(true == bInitalized)
            {
                return;
            }

            // The flag is set before the lookups, so a failed lookup is not retried by a later
            // call.
            bInitalized = true;

            // get element from master data.
            var element = GameAssetsManager.Instance.GetStoreMarket().FindStorePurchase(this.StorePurchaseItemId);
            if(null == element)
            {
                Debug.LogError(String.Format("StorePurchaseContentControl, Store Purchase is not found. Id : {0}", this.StorePurchaseItemId));
                return;
            }
            // If the entry is missing, this is never stored and purchase clicks do nothing.
            m_OnDoItClickedPurchase = onDoItClickedPurchase;            
            
            // set content image..
            this.m_Content.sprite = ResourceLoader.GetSpriteFromSpriteAtlas(element);

            if(null == m_Content.sprite)
            {
                Debug.LogError(string.Format("Content sprite is not found. StorePurchase Id : {0}, Name : {1}", element.ID, element.Name));
            }
            
            if(null == m_StorePaymentInfom)
            {
                Debug.LogError(string.Format("Store Payment Inform is not found. StorePurchase Id: {0}, Name : {1}", element.ID, element.Name));
                return;
            }

            var payment = GameAssetsManager.Instance.GetPayments().FindPayment(element.PaymentId);
            if(null == payment)
            {
                Debug.LogError(string.Format("StorePurchaseContentControl, Payment is not found. StorePurchase Id : {0}, Name : {1}", element.ID, element.Name));
                return;
            }

            // content info component
            if(payment.PaymentKind == ePaymentKind.PaymentStore)
            {
                // not found market product iap
                if(null != product)
                {
                    // The base first writes the configured cost, and SetCost then replaces it with
                    // the store's localized price string from the IAP metadata.
                    m_StorePaymentInfom.Initalize(payment.ID);
                    m_StorePaymentInfom.SetCost(product.metadata.localizedPriceString);
                }
            }
            else
            {
                // Non-store payments keep the cost text that the base SetPayment writes.
                m_StorePaymentInfom.Initalize(payment.ID);
            }
        }

        public void OnClickedPurchase()
        {
            if(null != this.m_OnDoItClickedPurchase)
            {
                m_OnDoItClickedPurchase(StorePurchaseItemId);
            }
        }
    }
}
