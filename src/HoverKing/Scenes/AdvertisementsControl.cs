/*
 * Rewarded video ads through Unity Ads, with Firebase Analytics events around each show. Start
 * clears the stored callback and initializes the ad service with the Google Play game id, in test
 * mode only inside the Windows editor. ShowRewardedAdvertisement stores the caller's callback and,
 * if the placement is ready, logs a show event and plays it. The ad service then calls
 * OnDoItComplatedShowAdvertisement, which passes the outcome to that callback and logs the result.
 */
using System;

using UnityEngine;
using UnityEngine.Advertisements;
using Firebase.Analytics;

namespace GalroVan.HoverKing.Scenes
{
    /// <summary>
    /// Rewarded video.
    /// </summary>
    public class AdvertisementsControl : MonoBehaviour
    {
        public delegate void OnDoComplatedShowAdvertisement(bool bSuccess);


        private const string RewardedVideoId = "rewardedVideo";


        /// <summary>
        /// Held between Show and the ad result; each ShowRewardedAdvertisement call replaces it, so
        /// only the latest caller is told.
        /// </summary>
        private OnDoComplatedShowAdvertisement m_OnDoComplatedShowAdvertisement;


        private const int AppleAppStoreGameId = 0;
        private const int GooglePlayStoreGameId = 0;


        private void Start()
        {
            m_OnDoComplatedShowAdvertisement = null;

            this.Initalize();
        }



        private void Initalize()
        {
            string strGameId = AdvertisementsControl.GooglePlayStoreGameId.ToString();

            bool bAppTestMode = (Application.platform == RuntimePlatform.WindowsEditor);
            Advertisement.Initialize(strGameId, bAppTestMode);
            
            Debug.Log("AdvertisementsControl, " + 
                string.Format("Advertisement.Initialized. Version : {0}, GameId : {1}, ", Advertisement.version, strGameId) +
                string.Format("TestMode : {0}, State : {1}, ", bAppTestMode, Advertisement.GetPlacementState(AdvertisementsControl.RewardedVideoId)) +
                string.Format("Supported : {0}", Advertisement.isSupported)
            );

        }



        public bool IsAdvertisementReady()
        {
            return Advertisement.IsReady( AdvertisementsControl.RewardedVideoId );
        }


        /// <summary>
        ///   Advertisment get from unity service.
        /// </summary>
        public void ShowRewardedAdvertisement( OnDoComplatedShowAdvertisement onDoItComplatedShow )
        {
            m_OnDoComplatedShowAdvertisement = onDoItComplatedShow;

            bool bReady = Advertisement.IsReady( AdvertisementsControl.RewardedVideoId );
            // When not ready, the caller gets false at once and no analytics event is logged.
            if (bReady)
            {
                // resultCallback sends the outcome back to OnDoItComplatedShowAdvertisement once
                // the video ends.
                var options = new ShowOptions() { resultCallback = OnDoItComplatedShowAdvertisement };

                FirebaseAnalytics.LogEvent(
                    FirebaseEvents.Ads,
                    FirebaseEvents.ParamsResult,
                    FirebaseEvents.ParamShow
                    );

                Advertisement.Show(AdvertisementsControl.RewardedVideoId, options);
            }
            else
                onDoItComplatedShow?.Invoke(false);

            Debug.LogFormat("AdvertisementsControl, {0} is Ready, bReady : {1}", 
                AdvertisementsControl.RewardedVideoId, bReady);
        }



        // ///////////////////////////////////////////////////////////////////////////////
        // Utility

        /// <summary>
        ///   Advertisement callback function.
        /// </summary>
        private void OnDoItComplatedShowAdvertisement( ShowResult result )
        {
            // Only ShowResult.Finished counts as success, so a skipped or failed video gives
            // false; the null check covers a null callback passed to Show.
            if (m_OnDoComplatedShowAdvertisement != null)
                m_OnDoComplatedShowAdvertisement(result == ShowResult.Finished);

            // The result name, such as Finished or Skipped, is logged even when no callback is
            // stored.
            FirebaseAnalytics.LogEvent(
                FirebaseEvents.Ads,
                FirebaseEvents.ParamsSuccess,
                result.ToString()
                );

            Debug.Log("Advertisement result. Result : " + result);
        }


    }


}
