/*
 * Fills the advertisement reward panel from the player's advertisement record and keeps a
 * countdown to the next reset on screen. Initalize marks each reward slot as watched or current
 * from the reset count, then stores the reset time. Update refreshes the countdown about once a
 * second while the panel is active.
 */
namespace GalroVan.HoverKing.UserInterfaces.MainRoom
{
    using System;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;

    using GalroVan.HoverKing.Backends;
	using GalroVan.HoverKing.Managers;
	using GalroVan.HoverKing.Backends.Protocols.Games;

    public class AdvertisementDomainControl : MonoBehaviour
    {
        [SerializeField]
        private AdvertisementReward[] m_AdvertisementRewards;
        [SerializeField]
        private AdvertisementReward m_FinalAdvertisementReward;
        [SerializeField]
        private Text m_RemainTimeText;

        /// <summary>
        /// Unix seconds of the last reset. It stays 0 until Initalize sets it, and 0 keeps the
        /// countdown idle.
        /// </summary>
        private long m_ResetDateTimeSeconds;

        string hour;
        string minute;
        string second;
        string remain;

        private void Start()
        {

        }

        public void OnClickedExitButton()
        {
            gameObject.SetActive(false);
        }

        float seconds;
        private void Update()
        {
            seconds += Time.unscaledDeltaTime;
            // Accumulates unscaled time, so the countdown keeps running when the time scale is
            // zero.
            if (1.0f < seconds) {
                CalculateRemainNextAdvertisementTime();
                seconds = 0.0f;
            }
        }

        private void CalculateRemainNextAdvertisementTime()
        {
            if (0 >= m_ResetDateTimeSeconds)
                return;

            var oneDaySeconds = 86400;
            // The next reset comes one day after the stored reset: with the reset at T and now at
            // T + 3600, 82800 s remain, shown as 23 h 0 m 0 s.
            var remainTick = m_ResetDateTimeSeconds + oneDaySeconds - DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var timespan = TimeSpan.FromSeconds(remainTick);

            m_RemainTimeText.text = string.Format("{0} {1} {2} {3} {4} {5} {6}.", 
                timespan.Hours, hour,  timespan.Minutes, minute, timespan.Seconds, second, remain);
        }

        public void Initalize(Advertisements advertisements)
        {
            hour = GameAssetsManager.Instance.GetLocalize().Find("STR_HOUR");
            minute = GameAssetsManager.Instance.GetLocalize().Find("STR_MINUTE");
            second = GameAssetsManager.Instance.GetLocalize().Find("STR_SECOND");
            remain = GameAssetsManager.Instance.GetLocalize().Find("STR_REMAIN");


            var items = GameAssetsManager.Instance.GetAdvertisement().Items;
            // Items must outnumber the reward slots so that an item is left for the final reward;
            // 3 slots need at least 4 items.
            if (m_AdvertisementRewards.Length >= items.Count)
            {
                Debug.LogErrorFormat("AdvertisementDomainControl, AdvertisementRewards count less then items count. " + 
                    "AdvertisementRewards count : {0}, Items Count : {1}", m_AdvertisementRewards.Length, items.Count);
                return;
            }

            var advertisementCount = advertisements.ResetSumCount;

            // Rewards are numbered from 1. With ResetSumCount 2, rewards 1 and 2 are marked
            // watched and reward 2 is current; with 3 slots, the final reward gets number 4.
            var order = 1;
            for(var index = 0; index < m_AdvertisementRewards.Length; ++index)
            {
                m_AdvertisementRewards[index].Initialize(items[index], order <= advertisementCount, order == advertisementCount);
                ++order;
            }    

            m_FinalAdvertisementReward.Initialize(items.LastOrDefault(), order <= advertisementCount, order == advertisementCount);


            m_ResetDateTimeSeconds = advertisements.ResetDateTimeSeconds;
            CalculateRemainNextAdvertisementTime();
        }
    }
}
