/*
 * Popup for when the player lacks enough of a resource. Initialize builds the title from a
 * localized template, with the shortfall in bold red and the resource name in upper case.
 * DrawContents then picks up to two store offers: a required one, the smallest product that covers
 * the shortfall, and a recommended one, chosen by size or at random. Each pick follows the payment
 * chain until the wallet can pay or the payment goes through the store, and each offer found is
 * instantiated under its panel.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using GalroVan.Models;
using GalroVan.HoverKing;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.UserInterfaces;

/// <summary>
/// One chosen store offer. PaymentCount holds the matching product's ItemCount, which is the amount
/// the selection compares.
/// </summary>
public class RecommandStorePurchaseItem
{
    public StorePurchaseItem Item = null;
    public PaymentItem PaymentItem = null;
    public int  PaymentCount = 0;
}

public class MessageBoxMarket : MonoBehaviour
{
    #region -- Variables ---------------------------
    [SerializeField] private Text m_TitleText = null;
	[SerializeField] private string LocalizationName = string.Empty;

    [Header("Content")]
    [SerializeField] GameObject m_Content = null;

    [Header("Audio Clips")]
    [SerializeField] AudioClip m_AudioClipAppear = null;
    [SerializeField] AudioClip m_AudioClipComfirm = null;

    [Header("Panels")]
    [SerializeField] GameObject m_Required = null;
    [SerializeField] GameObject m_Recommand = null;

    [Header("StorePurchase Element")]
    [SerializeField] GameObject m_PrefabStorePurchaseElement = null;

    UnityAction m_OnDoItClickedExit = null;
	#endregion

	#region - Functions - from Unity -----------------
	void Start()
    {
		iTween.ScaleFrom(m_Content, iTween.Hash(
            "scale"     , Vector3.zero,
            "time"      , 1.0f,
            "easetype"  , iTween.EaseType.easeOutElastic));
        
        if(null != m_AudioClipAppear)
        {
            GameManager.Instance.PlayAudioEffect(m_AudioClipAppear);
        }
	}
    #endregion

    /// <summary>
    /// Returns false with nothing drawn when the resource kind has no entry; the exit callback is
    /// already stored by then.
    /// </summary>
    public bool Initialize(EResourceKind kind, int insufficientCost, int productCost, Wallet wallet, UnityAction onDoItClickedExit)
    {
        m_OnDoItClickedExit = onDoItClickedExit;

        var insufflcientCostText = GameAssetsManager.Instance.GetLocalize().Find(LocalizationName);
        insufflcientCostText = insufflcientCostText.Replace("{0}", "<b><color=red>{0}</color></b> ");

       var resource = GameAssetsManager.Instance.GetResource().FindItem(kind);
       if( resource == null )
       {
           Debug.LogError(string.Format("MessageBoxMarket, Resource is not found. {0}", kind));
           return false;
       }
       
        var nameText = GameAssetsManager.Instance.GetLocalize().Find(resource.LocalizeName);
        // string.Format fills {0} with the grouped shortfall (1234 becomes 1,234) and {1} with the
        // upper-cased localized resource name.
        m_TitleText.text = string.Format(insufflcientCostText, insufficientCost.ToString("#,##0"), nameText.ToUpper());

        DrawContents(kind, insufficientCost, wallet);
        return true;
    }

    /// <summary>
    /// Each loop follows a chain of payments. If the chosen item's payment can't be covered by the
    /// wallet and isn't a store payment, it searches again for the payment currency's own
    /// shortfall. No matching product gives a null item, which ends the search with nothing to
    /// offer; a cycle of payments never ends.
    /// </summary>
    private void DrawContents(EResourceKind kind, int insufficientCost, Wallet wallet)
    {
        RecommandStorePurchaseItem required = null;
        RecommandStorePurchaseItem recommand = null;
        
        // 필수 충전.
        {
            // The chain starts from the requested kind and shortfall; later passes replace both
            // with the payment currency and its own shortfall.
            var checkCost = insufficientCost;
            EResourceKind checkKind = kind;
            bool findPayment = false;
            do
            {
                if(findPayment == false)
                {
                    required = GetRecommandStorePurchase(checkKind, checkCost, wallet, false);
                    if( null == required || PurchaseVerify.HasWallet(wallet, required.PaymentItem) == true || required.PaymentItem.PaymentKind == GalroVan.HoverKing.Backends.Protocols.Cosmos.ePaymentKind.PaymentStore)
                    {
                        findPayment = true;
                    }
                    else
                    {
                        // Example: a coin offer is paid in diamonds that the wallet can't cover,
                        // so the next pass looks for a diamond offer large enough for the diamond
                        // shortfall.
                        checkKind = PurchaseVerify.Convert(required.PaymentItem.PaymentKind);
                        checkCost = PurchaseVerify.InsufficientCost(wallet, required.PaymentItem);
                    }
                }
            } while (findPayment == false);
        }
        // 추천 충전.
        {
            // Same chain as the required search, but with bRecommand true, so each step may keep a
            // larger or a randomly chosen product instead of the smallest.
            var checkCost = insufficientCost;
            EResourceKind checkKind = kind;
            bool findPayment = false;
            do
            {
                if(findPayment == false)
                {
                    recommand = GetRecommandStorePurchase(checkKind, checkCost, wallet, true);
                    if( null == recommand || PurchaseVerify.HasWallet(wallet, recommand.PaymentItem) == true || recommand.PaymentItem.PaymentKind == GalroVan.HoverKing.Backends.Protocols.Cosmos.ePaymentKind.PaymentStore)
                    {
                        findPayment = true;
                    }
                    else
                    {
                        checkKind = PurchaseVerify.Convert(recommand.PaymentItem.PaymentKind);
                        checkCost = PurchaseVerify.InsufficientCost(wallet, recommand.PaymentItem);
                    }
                }
            } while (findPayment == false);
        }

        // Either pick may be null, which leaves its panel empty; both may also end up as the same
        // store entry.
        CreateStorePurchase(m_Required.transform, required);
        CreateStorePurchase(m_Recommand.transform, recommand);
    }

    /// <summary>
    /// Scans every store entry. In each one it takes only the first product that grants the wanted
    /// resource kind in at least the needed amount; products of another kind or a smaller amount
    /// are skipped.
    /// </summary>
    private RecommandStorePurchaseItem GetRecommandStorePurchase(EResourceKind kind, int insufficientCost, Wallet wallet, bool bRecommand)
    {
        RecommandStorePurchaseItem item = null;
        var items = GameAssetsManager.Instance.GetStoreMarket().Items;
        foreach( var purchaseItem in items)
        {
            var paymentItem = GameAssetsManager.Instance.GetPayments().FindPayment(purchaseItem.PaymentId);

            foreach(var productId in purchaseItem.ProductIds)
            {
                var productItem = GameAssetsManager.Instance.GetProduct().FindProduct(productId);
                if(productItem.ProductKind != MarketProductKind.ResourcesProduct)
                {
                    continue;
                }

                var itemResource = GameAssetsManager.Instance.GetResource().FindItem(productItem.ContentId);
                if(itemResource.ResourceKind != kind)
                {
                    continue;
                }

                // A single product has to cover the whole shortfall: ItemCount 100 passes for a
                // shortfall of 100, but 99 does not.
                if( productItem.ItemCount < insufficientCost )
                {
                    continue;
                }

                RecommandStorePurchaseItem newItem = new RecommandStorePurchaseItem
                {
                    Item = purchaseItem,
                    PaymentCount = productItem.ItemCount,
                    PaymentItem = paymentItem
                };

                // The first match is kept as is; the comparisons below replace it only when a
                // later entry wins.
                if(item == null)
                {
                    item = newItem;
                }

                if(bRecommand == true)
                {
                    // A later entry replaces the kept one when it grants more, or else on a coin
                    // flip. Random.Range(1, 100) gives 1 to 99, so values above 50 win 49 times in
                    // 99. On the first match, item and newItem are the same object.
                    if( item.PaymentCount < productItem.ItemCount || UnityEngine.Random.Range(1, 100) > 50 )
                        item = newItem;
                }
                else
                {
                    // Keeps the smallest granted amount; on a tie, the earlier entry stays.
                    if( item.PaymentCount > productItem.ItemCount )
                        item = newItem;
                }
                // Stops after the first qualifying product, so later products in the same store
                // entry are never compared.
                break;
            }
        }
        return item;
    }

    /// <summary>
    /// Draws nothing if item is null.
    /// </summary>
    private void CreateStorePurchase(Transform transform, RecommandStorePurchaseItem item)
    {
        if (null == item)
        {
            return;
        }

        // The element is built from the store entry alone; payment and count only steer which
        // entry is chosen.
        GameObject go = Instantiate(m_PrefabStorePurchaseElement, transform);
        StorePurchaseComponent storePurchaseItem = go.GetComponent<StorePurchaseComponent>();
        
        storePurchaseItem.Initailize(item.Item);
    }

	public void OnClicked_Exit()
    {
       // The caller's callback runs before the popup is destroyed.
       if(null != m_OnDoItClickedExit)
            m_OnDoItClickedExit();

		Destroy(this.gameObject);
    }
}
