/*
 * Interface for receiving Unity IAP purchase outcomes; each callback gets the Product and the
 * store item id.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace GalroVan.HoverKing.Scenes
{
    /// <summary>
    /// 인 앱 구매 컨트롤러
    /// </summary>
    public interface IAPControl
    {
        void OnDoItPurchaseSuccess(Product product, int storeProductItemId);
        void OnDoItPurchaseFailed(PurchaseFailureReason p, Product product, int storeProductItemId);
    }
}
