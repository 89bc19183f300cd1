/*
 * A PaymentInform for an in-game purchase. Initailze shows the payment of a GaragePurchaseItem
 * through the base SetPayment and keeps a callback. When the base purchase click reaches
 * OnDoItPurchase, the stored item is passed to that callback.
 */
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
    public class InGamePayment : PaymentInform
    {
        public delegate void OnClicked(GaragePurchaseItem garagePurchaseItem);

        private GaragePurchaseItem m_GaragePurchase;

        private OnClicked m_OnDoItClicked;

        public void Initailze(GaragePurchaseItem garagePurchaseItem, InGamePayment.OnClicked onDoItClicked)
        {
            this.m_OnDoItClicked = onDoItClicked;
            this.m_GaragePurchase = garagePurchaseItem;

            // base (PaymentInform)
            this.SetPayment(garagePurchaseItem.PaymentId);
        }
        
        protected override void OnDoItPurchase()
        {
            // A null callback, which ItemPurchaseControl passes, turns a purchase tap into a
            // no-op.
            if (null == this.m_OnDoItClicked)
            {
                return;
            }

            this.m_OnDoItClicked(this.m_GaragePurchase);
        }
        
    }
}
