/*
 * One store tile. Initailze starts a looping punch effect, then shows the price, its payment icon,
 * a BEST badge and the item image for a StorePurchaseItem. Pointer down plays a confirm sound and
 * shrinks the tile, and pointer up scales it back. A click asks the purchase control to buy the
 * item, at most once per second of unscaled time. OnActivated plays a scale-from pop-in.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GalroVan.Models;
using GalroVan.HoverKing;
using GalroVan.HoverKing.Utils;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;

public class StorePurchaseComponent : MonoBehaviour
{
    [SerializeField]
    private Image m_Content;

    [SerializeField]
    private Image m_PaymentContent;

    [SerializeField]
    private Text m_Text;

    [SerializeField]
    private Image m_BestContent;

    [Header("Animations")]
    [SerializeField]
    private Image m_EffecContent;

    [Header("Audio")]
    [SerializeField]
    private AudioClip m_AudioComfirm;

    // 더블클릭 버그픽스.
    bool m_bClicked = false;
    /// <summary>
    /// Starts at 0, so a click within the first second after startup is dropped.
    /// </summary>
    float m_LastClickedTime = 0.0f;
    
    private StorePurchaseItem m_Item;
    
    public void Initailize(StorePurchaseItem item)
    {
        // Each tile draws a loop length between 5 and 10 seconds, so tiles pulse out of step.
        DoAnimation();

        this.m_Item = item;

        // Payment
        PaymentItem payment = GameAssetsManager.Instance.GetPayments().FindPayment(item.PaymentId);
        // Store payments show the IAP localized price and hide the currency icon. If the IAP
        // product is missing, the method stops here and the badge and content image are never set.
        if(payment.PaymentKind == ePaymentKind.PaymentStore)
        {
            var iapProduct = GameManager.Instance.IAPController.FindProduct(payment.StoreProductId);

            if (null == iapProduct)
            {
                Debug.LogError(String.Format("StorePurchaseComponent, IAPProduct is not found : StoreProductId : {0}", payment.StoreProductId));
                return;
            }
            m_Text.text = iapProduct.metadata.localizedPriceString;

            m_PaymentContent.gameObject.SetActive(false);
        }
        else
        {
            m_Text.text = payment.PaymentCost.ToString();
            m_PaymentContent.sprite = ResourceLoader.GetSpriteFromSpriteAtlas(payment);
        }

        // BEST 이미지
        m_BestContent.gameObject.SetActive(item.IsBest);

        // 중앙 컨텐츠.
        m_Content.sprite = ResourceLoader.GetSpriteFromSpriteAtlas(item);
    }

    public void OnActivated()
    {
        iTween.ScaleFrom(this.gameObject, iTween.Hash("scale", new Vector3(0.7f, 0.7f, 0.7f), "time", 0.6f));
    }

    private void DoAnimation()
    {
        iTween.PunchScale(
            m_EffecContent.gameObject, 
            iTween.Hash("amount", new Vector3(1.7f, 1.7f, 1.7f), "time", UnityEngine.Random.Range(5f, 10f), "looptype", iTween.LoopType.loop));
    }


    public void OnEventTrigger_PointerUp(UnityEngine.EventSystems.BaseEventData eventData)
    {
        Debug.Log("StorePurchaseComponent, PointerUp.");

        // Running tweens on the tile are stopped first so the new scale does not compete with the
        // pop-in or the earlier press.
        iTween.Stop(this.gameObject);
        iTween.ScaleTo(this.gameObject, Vector3.one, 0.6f);
    }


    public void OnEventTrigger_PointerDown(UnityEngine.EventSystems.BaseEventData eventData)
    {
        Debug.Log("StorePurchaseComponent, PointerDown.");

        GameManager.Instance.PlayAudioEffect(m_AudioComfirm);

        iTween.Stop(this.gameObject);
        iTween.ScaleTo(this.gameObject, new Vector3(0.85f, 0.85f, 0.85f), 0.6f);
    }

    public void OnEventTrigger_PointerClick(UnityEngine.EventSystems.BaseEventData eventData)
    {
        Debug.Log("StorePurchaseComponent, PointerClick.");

        float now = Time.unscaledTime;

        Debug.Log(string.Format("StorePurchaseComponent, Current : {0}, LastClickedTime : {1}", now, m_LastClickedTime));

        // Clicks within one second of the last accepted click are dropped. If a click is accepted
        // at 10.2, a click at 10.9 is ignored and one at 11.3 passes. Unscaled time keeps this
        // working while the game is paused or slowed.
        if (now - m_LastClickedTime > 1.0f)
        {
            m_LastClickedTime = now;

            GameManager.Instance.PurchaseControl.RequestMarketPurchase(m_Item);            
        }
    }
}
