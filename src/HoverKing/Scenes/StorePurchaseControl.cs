using Facebook.Unity;
using Firebase.Analytics;
using GalroVan.HoverKing.Backends;
using GalroVan.HoverKing.Backends.Protocols.Common;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.UserInterfaces;
using static GalroVan.HoverKing.UserInterfaces.ContentManager;
using GalroVan.HoverKing.Utils;
using GalroVan.Models;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;


namespace GalroVan.HoverKing.Scenes
{
	public class StorePurchaseControl : MonoBehaviour, IAPControl
	{
		private bool m_bProcessing = false;
		private Product m_PurchaseProduct = null;

		public void RequestMarketPurchase(StorePurchaseItem item)
		{
			Debug.Log(string.Format("MarketRoomControl, StorePurchase Item Id : {0}, Name : {1}", item.ID, item.Name));

			PaymentItem payment = GameAssetsManager.Instance.GetPayments().FindPayment(item.PaymentId);
			if (payment != null)
			{
				OwnerGamer ownerGamer = GameManager.Instance.GetOwnerGamer();

				if (ownerGamer != null)
				{
					if (payment.PaymentKind != ePaymentKind.PaymentStore)
					{
						if (PurchaseVerify.HasWallet(ownerGamer.Wallet, item.PaymentId) == false)
						{
							GameManager.Instance.CreateMessageBoxMarket(ownerGamer.Wallet, payment);

							return;
						}
					}

					if (payment.PaymentKind == ePaymentKind.PaymentStore)
					{
						GameManager.Instance.IAPController.PurchaseProduct(item, () =>
						{
							GameManager.Instance.MakeProgressCircle();
						});
					}
					else
					{
						List<IContentArgment> contents = new List<IContentArgment>();
						foreach (int id in item.ProductIds)
						{
							ProductItem product = GameAssetsManager.Instance.GetProduct().FindProduct(id);
							if (product != null)
							{
								contents.Add(new ResourceContentArgment { SpriteAtlasName = ResourceLoader.GetFilesWithoutExtension(product.SpriteAtlasName), SpriteName = ResourceLoader.GetFilesWithoutExtension(product.SpriteName), ResourceCount = product.ItemCount });
							}
						}

						GameManager.Instance.CreateMessageboxSelectionContent(contents, "STR_TITLE_PURCHASE", "STR_PURCHASE", "STR_CANCEL", null, () =>
						{
							Time.timeScale = 1.0f;

							OnDoItPurchaseSuccess(null, item.ID);
						});
					}
				}
			}
			else
			{
				Debug.LogError(string.Format("MarketRoomControl, Payment is not found. StorePurchaseItem Id : {0}, Name : {1}, PaymentId : {2}", item.ID, item.Name, item.PaymentId));
			}
		}

		private void OnDoItComplatedPurchaseSuccess(StorePurchaseMessage message)
		{
			GameManager.Instance.RemoveProgressCircle();

			if (message != null)
			{
				Product product = m_PurchaseProduct;
				m_PurchaseProduct = null;

				if (message.Result != EResponseResult.Success)
				{
					Debug.LogErrorFormat("MarketRoomControl, StoreMarket Purchase is failed.");
					return;
				}

				if (product is Product)
				{
					InAppPurchaseControl.Controller.ConfirmPendingPurchase(product);

					FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventEcommercePurchase, new Parameter[]
					{
						new Parameter(FirebaseAnalytics.ParameterItemId, product.definition.id),
						new Parameter(FirebaseAnalytics.ParameterTransactionId, product.transactionID),
						new Parameter(FirebaseAnalytics.ParameterCurrency, product.metadata.isoCurrencyCode),
					});

				}

				GameManager.Instance.MakePurchased(message.Purchased);
			}
		}

		public void OnDoItPurchaseFailed(PurchaseFailureReason p, Product product, int storeProductItemId)
		{
			GameManager.Instance.RemoveProgressCircle();

			List<IContentArgment> contents = new List<IContentArgment>();
			contents.Add(new TextContentArgment { Content = "STR_TRANSACTION_CANCELED" });

			GameManager.Instance.CreateMessageBoxContent(contents, "STR_TITLE_FAILED");
		}

		async public void OnDoItPurchaseSuccess(Product product, int storeProductItemId)
		{
			OwnerGamer ownerGamer = GameManager.Instance.GetOwnerGamer();
			if (ownerGamer != null)
			{
				m_PurchaseProduct = product;
				var accessToken = await AuthorizationServices.Instance.RequestFirebaseAccessToken();
				StorePurchaseMessage message = new StorePurchaseMessage();
				message.StorePurchaseId = storeProductItemId;

				if (product is Product)
				{
#if UNITY_EDITOR
					message.DeviceCode = EDeviceCode.Editor;
#endif
#if UNITY_ANDROID
					message.DeviceCode = EDeviceCode.Google;
#endif

					if (product is Product)
					{
						message.Receipts = new IAPReceipt();
						message.Receipts.TransactionId = product.transactionID;
						message.Receipts.Receipt = System.Convert.ToBase64String(Encoding.UTF8.GetBytes(product.receipt));
					}
				}

				GameManager.Instance.Cosmos.RequestStorePurchase(ownerGamer.GetGuid(), accessToken, message, OnDoItComplatedPurchaseSuccess);
			}
		}
	}
}
