/*
 * Shows the resource rewards of a race. Each product id is looked up and must be a resource
 * product. Its resource kind then picks the coin, battery or diamond text, which receives the
 * product's item count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GalroVan.Models;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.Utils;


namespace GalroVan.HoverKing.UserInterfaces
{
    public class RaceWinnerRewardContentControl : MonoBehaviour
    {
        [SerializeField]
        private Text diamondCountText;

        [SerializeField]
        private Text coinCountText;

        [SerializeField]
        private Text batteryCountText;

        public void Initalize(List<int> productIds)
        {
            // A null list hides the whole reward block; a list shows it again, an empty one
            // with its previous texts.
            if (null == productIds)
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);

            foreach (var item in productIds)
            {
                var productItem = GameAssetsManager.Instance.GetProduct().FindProduct(item);

                if(productItem == null)
                {
                    Debug.LogError(String.Format("Product is not found. ProductId : {0}", item));
                    continue;
                }

                // Products of any other kind are logged and skipped, so they never reach a count
                // text.
                if(productItem?.ProductKind != MarketProductKind.ResourcesProduct)
                {
                    Debug.LogError(String.Format("PRoduct Kind is not resource. Product : {0}", productItem));
                    continue;
                }
                
                var resItem = GameAssetsManager.Instance.GetResource().FindItem(productItem.ContentId);

                // A missing resource, or a kind other than coin, battery or diamond, matches no
                // case and leaves the texts unchanged.
                switch(resItem?.ResourceKind)
                {
                    case EResourceKind.Coin:
                        // Texts are replaced, not summed. Two coin products of 50 and then 20
                        // leave the coin text at "20", the last one in the list.
                        coinCountText.text = productItem.ItemCount.ToString();
                        break;
                    case EResourceKind.Battery:
                        batteryCountText.text = productItem.ItemCount.ToString();
                        break;
                    case EResourceKind.Diamond:
                        diamondCountText.text = productItem.ItemCount.ToString();
                        break;
                }
            }            
        }
    }
}
