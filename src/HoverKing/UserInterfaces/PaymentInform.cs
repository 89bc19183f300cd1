/*
 * Base for price widgets. SetPayment looks up a PaymentItem by id, shows an atlas icon for diamond
 * or coin payments or hides the icon for any other kind, and writes the cost unless a subclass
 * turns that off through IsUseCost. A purchase click goes through OnClickedPurchase, which needs
 * an owner gamer from GameManager and then calls the OnDoItPurchase hook that subclasses override.
 * SetPayment must run before a click, because the click log reads the stored payment.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GalroVan.HoverKing.Scenes;
using GalroVan.HoverKing.Utils;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.Models;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.Managers;

namespace GalroVan.HoverKing.UserInterfaces
{
    public abstract class PaymentInform : MonoBehaviour
    {
        [SerializeField]
        private Image m_PaymentImage;

        [SerializeField]
        private Text m_CostText;

        private PaymentItem m_Payment;
        public PaymentItem Payment { get { return m_Payment; } }

        private int m_PaymentId;
        protected int PaymentId { get { return m_PaymentId; } }

        // if return false, the cost text will be set by derived class. not basic class
        public virtual bool IsUseCost()
        {
            return true;
        }

        protected void SetPayment(int paymentId)
        {
            this.m_PaymentId = paymentId;
            this.m_Payment = GameAssetsManager.Instance.GetPayments().FindPayment(paymentId);
            if(null == this.m_Payment)
            {
                // An unknown id throws, so a caller such as InGamePayment.Initailze fails instead
                // of showing a blank price.
                throw new global::System.Collections.Generic.KeyNotFoundException("Payment is not found. Payment Id : " + paymentId);                
            }

            switch (this.m_Payment.PaymentKind)
            {
                case ePaymentKind.PaymentDiamond:
                {
                    this.m_PaymentImage.sprite = ResourceLoader.GetSpriteFromSpriteAtlas(m_Payment);
                    break;
                }
                case ePaymentKind.PaymentCoin:
                {
                    this.m_PaymentImage.sprite = ResourceLoader.GetSpriteFromSpriteAtlas(m_Payment);
                    break;
                }
                case ePaymentKind.PaymentStore:
                {
                    // 여기로 들어오면 에러이다.
                    this.m_PaymentImage.gameObject.SetActive(false);
                    this.m_PaymentImage.enabled = false;
                    break;
                }
                default:
                {
                    // Unknown kinds are handled like store payments: both the icon's GameObject
                    // and its Image component are turned off.
                    this.m_PaymentImage.gameObject.SetActive(false);
                    this.m_PaymentImage.enabled = false;
                    break;
                }
            }

            // The cost is written after the icon is set up. A derived class can still overwrite it
            // later with SetCostText, as StorePayment.SetCost does.
            if(IsUseCost())
            {
                this.SetCostText(m_Payment.PaymentCost.ToString());
            }
        }

        protected void SetCostText(string cost)
        {
            this.m_CostText.text = cost;
        }

        protected virtual void OnDoItPurchase()
        {
            
        }
        
        public void OnClickedPurchase()
        {
            OwnerGamer self = GameManager.Instance.GetOwnerGamer();
            // Without an owner gamer the click is ignored and OnDoItPurchase is never called.
            if (null == self)
            {
                return;
            }

            Debug.LogFormat("PaymentInform, OnClicked : ({0}), {1}", this.m_Payment.ID, this.m_Payment.Name);

            this.OnDoItPurchase();
        }
    }
}
