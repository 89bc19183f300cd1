/*
 * A PaymentInform set up by payment id, with SetCost to overwrite the shown price, for example
 * with a store's localized price string.
 */
using UnityEngine;
using UnityEngine.UI;
using GalroVan.HoverKing.Scenes;
using GalroVan.HoverKing.Utils;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.Models;


namespace GalroVan.HoverKing.UserInterfaces
{
    public class StorePayment : PaymentInform
    {
        public void Initalize(int paymentId)
        {
            this.SetPayment(paymentId);
        }

        public void SetCost(string cost)
        {
            this.SetCostText(cost);
        }
    }
}
