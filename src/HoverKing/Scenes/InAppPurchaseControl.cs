/*
 * Wraps Unity IAP for the game. Initailize registers the store products and starts
 * UnityPurchasing, whose OnInitialized callback fills the static controller and extension provider
 * that the other methods check through IsInitalized. PurchaseProduct checks a store item against
 * the payment table and the store catalogue, records its ID as the one purchase in flight, and
 * starts the purchase. ProcessPurchase or OnPurchaseFailed later clears that ID and hands it to
 * the success or failure delegate stored at initialization.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Events;

using GalroVan.Models;
using GalroVan.HoverKing.Managers;

namespace GalroVan.HoverKing.Scenes
{
    /// <summary>
    /// Passed as the IStoreListener to UnityPurchasing.Initialize, so Unity IAP calls its
    /// OnInitialized, OnInitializeFailed, ProcessPurchase and OnPurchaseFailed methods.
    /// </summary>
    public class InAppPurchaseControl : MonoBehaviour, IStoreListener
    {
        public delegate void             OnDoItPurchaseFailed(PurchaseFailureReason p, Product product, int storeProductItemId);
        public delegate void             OnDoItPurchaseSuccess(Product product, int storeProductItemId);

        /// <summary>
        /// Both callbacks are stored by Initailize and are invoked from OnPurchaseFailed and
        /// ProcessPurchase respectively.
        /// </summary>
        private OnDoItPurchaseFailed       m_OnDoItPurchaseFailed = null;
        private OnDoItPurchaseSuccess      m_OnDoItPurchaseSuccess = null;

        /// <summary>
        /// Static, so every instance shares them; both stay null until OnInitialized runs, which is
        /// what IsInitalized tests.
        /// </summary>
        public static IStoreController     Controller = null;
        public static IExtensionProvider   Extensions;

        /// <summary>
        /// Holds the ID of the store item whose purchase is in flight, or 0 when none is. Because
        /// it is static, only one purchase can be in flight across all instances. For example, a
        /// purchase of item 7 sets it to 7, and further calls return false until a store callback
        /// resets it to 0.
        /// </summary>
        private static int                 m_StoreProductItemId = 0;

        /// <summary>
        /// Returns true only when the store purchase was actually started. Each early exit returns
        /// false without changing state, and the store's answer arrives later through
        /// ProcessPurchase or OnPurchaseFailed, not through this return value.
        /// </summary>
        public bool PurchaseProduct(StorePurchaseItem storePurchaseItem, UnityAction onPurchaseProcess)
        {
            if (m_StoreProductItemId > 0)
            {
                Debug.LogError("Already Purchase is processed. StoreProductItemId : " + m_StoreProductItemId);
                return false;
            }

            bool bInitialized       = IsInitalized();
            if (!bInitialized)
            {
                Debug.LogError("Purchase is not initalized.");
                return false;
            }

            // The payment entry found through PaymentId carries the platform store product ID that
            // the controller knows.
            PaymentItem paymentItem = GameAssetsManager.Instance.GetPayments().FindPayment(storePurchaseItem.PaymentId);
            if (null == paymentItem)
            {
                Firebase.Analytics.FirebaseAnalytics.LogEvent(
                    FirebaseEvents.InAppPurchase,
                    new Firebase.Analytics.Parameter(FirebaseEvents.ParamsSuccess, "Payment Id is Not Found"),
                    new Firebase.Analytics.Parameter("StoreProductItemId", storePurchaseItem.ID),
                    new Firebase.Analytics.Parameter("StorePurchaseName", storePurchaseItem.Name),
                    new Firebase.Analytics.Parameter("PaymentId", storePurchaseItem.PaymentId),
                    new Firebase.Analytics.Parameter(FirebaseEvents.ParamsPlatform, Application.platform.ToString())
                );
                Debug.LogErrorFormat("[IAP] Payment is not found. StoreProductId : {0}, PaymentId : {1}", storePurchaseItem.ID, storePurchaseItem.PaymentId);
                return false;
            }

            // WithID yields null for an ID that was not registered at initialization, for example
            // one whose payment kind was not PaymentStore.
            Product product = Controller.products.WithID(paymentItem.StoreProductId);
            if (null == product)
            {
                Firebase.Analytics.FirebaseAnalytics.LogEvent(
                    FirebaseEvents.InAppPurchase,
                    new Firebase.Analytics.Parameter(FirebaseEvents.ParamsSuccess, "StoreProduct Id is Not Found"),
                    new Firebase.Analytics.Parameter("StoreProductItemId", storePurchaseItem.ID),
                    new Firebase.Analytics.Parameter("StorePurchaseName", storePurchaseItem.Name),
                    new Firebase.Analytics.Parameter("PaymentId", storePurchaseItem.PaymentId),
                    new Firebase.Analytics.Parameter("StoreProductId", paymentItem.StoreProductId),
                    new Firebase.Analytics.Parameter(FirebaseEvents.ParamsPlatform, Application.platform.ToString())
                );
                Debug.LogErrorFormat("[IAP] payment is not found. StoreProductItemId : ({0}), {1}, Payment Id : {2}, StoreProductId : {3}", storePurchaseItem.ID, storePurchaseItem.Name, storePurchaseItem.PaymentId, paymentItem.StoreProductId);
                return false;
            }

            if (!product.availableToPurchase)
            {
                Debug.LogErrorFormat(string.Format("[IAP] StoreProduct is not available for purchase. StoreProduct Id : {0}, Name : {1}", storePurchaseItem.ID, storePurchaseItem.Name));
                return false;
            }

            // Set before InitiatePurchase so the ID is already recorded when the store callbacks
            // fire.
            m_StoreProductItemId     = storePurchaseItem.ID;

            onPurchaseProcess?.Invoke();
            Controller.InitiatePurchase(product);
            return true;
        }

        public bool IsInitalized()
        {
            return (null != Controller && null != Extensions);
        }
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            Controller          = controller;
            Extensions          = extensions;

            Debug.Log("InAppPurchase on initailized.");
        }

        /// <summary>
        /// Controller stays null here, so IsInitalized keeps returning false and PurchaseProduct
        /// and RestorePurchase refuse to act.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent(
                FirebaseEvents.InAppPurchase,
                new Firebase.Analytics.Parameter(FirebaseEvents.ParamsSuccess, error.ToString()),
                new Firebase.Analytics.Parameter(FirebaseEvents.ParamsPlatform, Application.platform.ToString())
            );
            Debug.LogFormat("InAppPurchase initalized error : {0}", error.ToString());
        }

        /// <summary>
        /// Reads and clears the in-flight ID before calling the delegate, so a new purchase may
        /// start from inside it; the delegate receives the old ID.
        /// </summary>
        public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
        {
            int storeProductItemId   = m_StoreProductItemId;
            m_StoreProductItemId     = 0;

            Firebase.Analytics.FirebaseAnalytics.LogEvent(
                FirebaseEvents.InAppPurchase,
                new Firebase.Analytics.Parameter(FirebaseEvents.ParamsSuccess, p.ToString()),
                new Firebase.Analytics.Parameter(FirebaseEvents.ParamsKind, i.definition.id),
                new Firebase.Analytics.Parameter(FirebaseEvents.ParamsPlatform, Application.platform.ToString())
            );
            Debug.LogErrorFormat("[IAP] Purchase Failed. Product Id : {0}, reason : {1}", i.definition.id, p.ToString());

            m_OnDoItPurchaseFailed(p, i, storeProductItemId);
        }

        /// <summary>
        /// Uses the same read-and-clear as OnPurchaseFailed. A purchase delivered without a
        /// PurchaseProduct call in this session, such as a restored or redelivered one, reaches the
        /// success delegate with item ID 0.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            Product completedProduct = e.purchasedProduct;
            int storeProductItemId   = m_StoreProductItemId;
            m_StoreProductItemId     = 0;

            m_OnDoItPurchaseSuccess(e.purchasedProduct, storeProductItemId);

            // Pending leaves the transaction unconfirmed until ConfirmPendingPurchase is called
            // for the product; until then Unity IAP may deliver it again.
            return PurchaseProcessingResult.Pending;
        }

        /// <summary>
        /// Coroutine. On its first pass it waits one fixed update if not yet initialized, then
        /// calls Initailize with the store market items and the GameManager purchase control's
        /// handlers. Later passes only poll IsInitalized each fixed update until OnInitialized has
        /// run.
        /// </summary>
        public System.Collections.IEnumerator DoItInitalize()
        {
            bool        bInitialized    = false;
            bool        bCompleted      = false;
            while (!bCompleted)
            {
                bCompleted = IsInitalized();
                if (!bCompleted)
                {
                    yield return new WaitForFixedUpdate();
                }

                if (!bInitialized)
                {
                    List<StorePurchaseItem> items   = GameAssetsManager.Instance.GetStoreMarket().Items;
                    Initailize(items, GameManager.Instance.PurchaseControl.OnDoItPurchaseSuccess, GameManager.Instance.PurchaseControl.OnDoItPurchaseFailed);

                    bInitialized    = true;
                }
            }
        }

        /// <summary>
        /// Confirms a product that ProcessPurchase left pending.
        /// </summary>
        private void ComplatedPurchase(Product product)
        {
            Controller.ConfirmPendingPurchase(product);
        }

        /// <summary>
        /// Returns at once when already initialized, so delegates from the first call are kept.
        /// Only payments of kind PaymentStore are registered, all as consumables, and items with no
        /// payment entry are logged and skipped. The result arrives asynchronously through
        /// OnInitialized or OnInitializeFailed.
        /// </summary>
        public void Initailize(List<StorePurchaseItem> items, OnDoItPurchaseSuccess onDoItPurchaseSuccess, OnDoItPurchaseFailed onDoItPurchaseFailed)
        {
            if (IsInitalized())
            {
                return;
            }

            m_OnDoItPurchaseSuccess = onDoItPurchaseSuccess;
            m_OnDoItPurchaseFailed  = onDoItPurchaseFailed;

            var builder = ConfigurationBuilder.Instance( StandardPurchasingModule.Instance() );
            foreach (StorePurchaseItem storePurchaseItem in items)
            {
                PaymentItem paymentItem = GameAssetsManager.Instance.GetPayments().FindPayment(storePurchaseItem.PaymentId);
                if (null == paymentItem)
                {
                    Debug.LogErrorFormat("Payment is not found. StorePurchaseId : {0}, StorePaymentId : {1}", storePurchaseItem.ID, storePurchaseItem.PaymentId);
                    continue;
                }

                if (Backends.Protocols.Cosmos.ePaymentKind.PaymentStore == paymentItem.PaymentKind)
                {
                    Debug.LogFormat("[IAP] AddProduct. StoreProductItemId : {0}, StoreProductId : {1}", paymentItem.ID, paymentItem.StoreProductId);
                    builder.AddProduct(paymentItem.StoreProductId, UnityEngine.Purchasing.ProductType.Consumable);
                }
            }
            UnityPurchasing.Initialize(this, builder);
            Debug.Log("InAppPurchaseControl, UnityPurchasing.Initalized.");
        }

        public Product FindProduct(string storeProductId)
        {
            if (!IsInitalized())
            {
                return null;
            }

            return Controller.products.WithID(storeProductId);
        }

        /// <summary>
        /// Starts a restore only on iOS players; restored transactions arrive through
        /// ProcessPurchase, and OnDoItCompletedRestore only reports whether the request finished.
        /// </summary>
        public void RestorePurchase()
        {
            if (!IsInitalized())
            {
                return;
            }

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Debug.Log("RestorePurchases started ...");

                var apple = Extensions.GetExtension<IAppleExtensions>();
                apple.RestoreTransactions(OnDoItCompletedRestore);
            }
        }

        private void OnDoItCompletedRestore(bool bSuccess)
        {
            Debug.Log(string.Format("RestorePurchases continuing: {0} If no further messages, no purchases available to restore.", bSuccess));
        }
    }
}
