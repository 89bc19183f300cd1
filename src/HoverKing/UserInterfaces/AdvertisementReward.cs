/*
 * Fills one advertisement reward slot. Initialize stores the item and its completed and current
 * flags, then throws a UnityException if any of four view references is unset. OnStart then shows
 * the round number and sprite, sets the completed and current markers from the flags, and passes
 * the matching product to productContentControl. If the product table has no such id, it logs the
 * item's id, name and product id and leaves the product display as it was.
 */
using UnityEngine;
using UnityEngine.UI;
using GalroVan.HoverKing.Managers;
using GalroVan.Models;
using GalroVan.HoverKing.Utils;

namespace GalroVan.HoverKing.UserInterfaces
{
    public class AdvertisementReward : MonoBehaviour
    {
        [SerializeField]
        Text m_RoundText = null;

        [SerializeField]
        Image m_RoundContent = null;
        
        [SerializeField]
        ProductContentControl productContentControl = null;

        [SerializeField]
        GameObject m_CurrentObj = null;

        [SerializeField]
        GameObject m_ComplatedObj = null;

        [SerializeField]
        Button m_Button = null;

        AdvertisementItem m_AdvertisementItem = null;

        /// <summary>
        /// These two flags only drive the visibility of the completed and current markers, each set
        /// independently.
        /// </summary>
        bool m_bComplated = false;
        bool m_bCurrent = false;

        /// <summary>
        /// Initalize
        /// </summary>
        /// <param name="advertisementItem"></param>
        public void Initialize(AdvertisementItem advertisementItem, bool bComplated, bool bCurrent)
        {
            m_AdvertisementItem = advertisementItem;
            m_bComplated = bComplated;
            m_bCurrent = bCurrent;

            // The checks run after the fields are stored but before OnStart uses them, so an unset
            // reference fails here with a named message.
            if (null == m_RoundText)
            {
                throw new UnityException("AdvertisementReward, RoundText is not set.");
            }

            if (null == m_RoundContent)
            {
                throw new UnityException("AdvertisementReward, RewardContent is not set.");
            }

            if (null == m_CurrentObj)
            {
                throw new UnityException("AdvertisementReward, m_CurrentObj is not set.");
            }

            if (null == m_ComplatedObj)
            {
                throw new UnityException("AdvertisementReward, ComplatedObj is not set.");
            }

            OnStart();
        }

        private void OnStart()
        {
            m_RoundText.text = m_AdvertisementItem.Round.ToString();
            m_RoundContent.sprite = ResourceLoader.GetSpriteFromSpriteAtlas(m_AdvertisementItem);

            m_ComplatedObj.SetActive(m_bComplated);
            m_CurrentObj.SetActive(m_bCurrent);

            var productItem = GameAssetsManager.Instance.GetProduct().FindProduct(m_AdvertisementItem.ProductId);
            if (productItem == null)
            {
                Debug.LogErrorFormat(
                    "AdvertisementReward, Product is not found. AdvertisementItem : ({0}) {1}, Product Id : {2}",
                     m_AdvertisementItem.ID, m_AdvertisementItem.Name, 
                    m_AdvertisementItem.ProductId);

                return;
            }

            // 보상 정보.
            productContentControl.Initalize(productItem);
        }
    }
}
