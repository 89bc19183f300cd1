/*
 * Drives the main menu scene. On start it fetches the owner's advertisement record from the
 * backend, and its buttons load the garage, market or wait-room scenes or open the platform social
 * screens. Watching a rewarded ad is a chain of callbacks: a daily-limit check, a server request,
 * showing the ad, reporting completion to the server, then drawing the updated record and granting
 * the reward purchase. A progress circle is raised before each backend round trip, and each early
 * return in the chain removes it, as does the last callback on success. Every server reply stores
 * its advertisement record on the owner gamer, and IsFinishedAdvertisements reads that record for
 * the daily limit.
 */
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.UserInterfaces;
using GalroVan.HoverKing.UserInterfaces.MainRoom;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GalroVan.HoverKing.Scenes
{
    public class MainMenuSceneControl : SceneControl
    {
        [SerializeField]
        private AdvertisementDomainControl m_AdvertisementDomainControl;
        [SerializeField]
        private Button btnAdvertisement;

        [Header("Social Achievement, Leaderboard")]
        [SerializeField]
        private RectTransform socialForAndroid;
        [SerializeField]
        private RectTransform socialForiOS;

        /// <summary>
        /// Set on the first garage click and never cleared in this class, so repeated taps while
        /// inventories are requested start only one request and one scene load.
        /// </summary>
        private bool bClickedGarage = false;

        protected override void DoStart()
        {
            // Without an owner gamer the scene sets nothing up: the social panels keep their scene
            // state and no advertisement request is made.
            OwnerGamer ownerGamer = GameManager.Instance.GetOwnerGamer();
            if (null == ownerGamer)
                return;

            // Both social panels are hidden first, then the Android one is shown on every
            // platform.
            socialForAndroid.gameObject.SetActive(false);
            socialForiOS.gameObject.SetActive(false);

            socialForAndroid.gameObject.SetActive(true);

            // check advertisement
            GameManager.Instance.MakeProgressCircle();
            // The reply arrives in OnDoItResponseAdvertisementGet's counterpart below, which
            // removes the progress circle raised just above.
            GameManager.Instance.Cosmos.RequestAdvertisementGet(ownerGamer.GetGuid(), OnDoItResponseAdvertisement);
            // Started without waiting for the reply, so the advertisement button appears whether
            // or not the record has arrived.
            StartCoroutine(DoItAdvertisement());
        }

        /// <summary>
        /// Re-activates the ad button once a second for as long as this component runs, so anything
        /// else that hides it is undone within a second.
        /// </summary>
        private IEnumerator DoItAdvertisement()
        {
            while(true)
            {
                btnAdvertisement.gameObject.SetActive(true);
                yield return new WaitForSeconds(1.0f);
            }
        }
        private void OnDoItResponseAdvertisement(Backends.Protocols.Games.Advertisements advertisements)
        {
            GameManager.Instance.RemoveProgressCircle();

            // A null reply only logs; the owner keeps whatever record it already had.
            if (null == advertisements)
            {
                Debug.LogErrorFormat("MainMenuSceneControl, Response Advertisement is error.");
                return;
            }

            OwnerGamer ownerGamer = GameManager.Instance.GetOwnerGamer();
            ownerGamer.SetAdvertisements(advertisements);
        }

        public void OnClickedGarageButton()
        {
            if (bClickedGarage)
                return;

            bClickedGarage = true;

            // The garage scene loads only after the inventories request calls back.
            GameManager.Instance.RequestInventories(() =>
            {
                SceneManager.LoadSceneAsync(GameManager.SceneGarageName);
            });
        }

        public void OnClickedShopButton()
        {
            SceneManager.LoadScene(GameManager.SceneMarketName);
        }

        public void OnClickedGameWaitRoomButton()
        {
            SceneManager.LoadScene(GameManager.SceneGameWaitRoomName);
        }

        /// <summary>
        /// The limit check comes first, so a player who has used up the day's ads sees the record
        /// panel instead of a request; an ad that has not finished loading sends nothing to the
        /// server.
        /// </summary>
        public void OnClickedAdvertisement()
        {
            OwnerGamer ownerGamer = GameManager.Instance.GetOwnerGamer();
            if (null == ownerGamer)
            {
                Debug.LogError("MainMenuSceneControl, OwnerGamer is not set.");
                return;
            }

            // notify when all advertisements of the day are finished
            if (IsFinishedAdvertisements())
            {
                DrawAdvertisement(ownerGamer.GetAdvertisements());
                Debug.LogWarning("MainMenuSceneControl, Advertisement is finished.");
                return;
            }

            if (false == GameManager.Instance.GetAdvertisementsControl().IsAdvertisementReady())
            {
                Debug.LogWarning("MainMenuSceneControl, Advertisement is not ready. ");
                return;
            }

            GameManager.Instance.MakeProgressCircle();
            GameManager.Instance.AdvertisementRequest(ownerGamer.GetGuid(), OnDoItResponseAdvertisementRequest);
        }

        /// <summary>
        /// Returns true when there is no owner, which blocks watching, and false when no record has
        /// been received yet. Example: reset at 1,000,000 s, now 1,050,000 s, so 50,000 s elapsed,
        /// within the 86,400 s day; with ResetSumCount 5 and MaxRound 5 the ads are finished. At
        /// 90,000 s elapsed the count is ignored and the result is false.
        /// </summary>
        private bool IsFinishedAdvertisements()
        {
            OwnerGamer ownerGamer = GameManager.Instance.GetOwnerGamer();
            if (null == ownerGamer)
            {
                Debug.LogError("MainMenuSceneControl, OwnerGamer is not set.");
                return true;
            }

            Backends.Protocols.Games.Advertisements advertisements = ownerGamer.GetAdvertisements();
            if (null != advertisements)
            {
                long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                long elapedTime = now - advertisements.ResetDateTimeSeconds;
                if (elapedTime <= 86400L)
                {
                    if (advertisements.ResetSumCount >= GameAssetsManager.Instance.GetAdvertisement().MaxRound)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The returned record is stored before the result is checked, so a refused request still
        /// updates the counts the daily limit reads.
        /// </summary>
        private void OnDoItResponseAdvertisementRequest(Backends.Protocols.Cosmos.AdvertisementRequestMessage message)
        {
            if (null == message)
            {
                Debug.LogErrorFormat("MainMenuSceneControl, message is empty.");
                GameManager.Instance.RemoveProgressCircle();
                return;
            }

            GameManager.Instance.GetOwnerGamer().SetAdvertisements(message.Advertisement);

            if (Backends.Protocols.Common.EResponseResult.Success != message.Result)
            {
                GameManager.Instance.RemoveProgressCircle();
                return;
            }

            //--------------------------------------------------------------------------------------------
            GameManager.Instance.GetAdvertisementsControl().ShowRewardedAdvertisement(OnDoItComplatedShowAdvertisement);
        }

        /// <summary>
        /// A failed or skipped ad ends the chain here without telling the server it was completed.
        /// </summary>
        private void OnDoItComplatedShowAdvertisement(bool bSuccess)
        {
            Debug.LogFormat("MainMenuSceneControl, Advertisement result : {0}", bSuccess);
            if (false == bSuccess)
            {
                GameManager.Instance.RemoveProgressCircle();
                return;
            }

            OwnerGamer ownerGamer = GameManager.Instance.GetOwnerGamer();
            if (null == ownerGamer)
            {
                GameManager.Instance.RemoveProgressCircle();
                return;
            }
            //--------------------------------------------------------------------------------------------
            GameManager.Instance.AdvertisementComplated(ownerGamer.GetGuid(), OnDoItResponseAdvertisementComplated);
        }
        private void OnDoItResponseAdvertisementComplated(Backends.Protocols.Cosmos.AdvertisementComplatedMessage message)
        {
            OwnerGamer ownerGamer = GameManager.Instance.GetOwnerGamer();
            if (null == ownerGamer)
            {
                GameManager.Instance.RemoveProgressCircle();
                return;
            }

            // As with the request reply, the record is stored even when the server reports
            // failure.
            GameManager.Instance.GetOwnerGamer().SetAdvertisements(message.Advertisement);

            if (Backends.Protocols.Common.EResponseResult.Success != message.Result)
            {
                GameManager.Instance.RemoveProgressCircle();
                return;
            }

            GameManager.Instance.RemoveProgressCircle();
            DrawAdvertisement(message.Advertisement);

            // Offset Rewards
            GameManager.Instance.MakePurchased(message.Purchased, null);
        }

        /// <summary>
        /// Activates the panel before initializing it with the record.
        /// </summary>
        private void DrawAdvertisement(Backends.Protocols.Games.Advertisements advertisements)
        {
            m_AdvertisementDomainControl.gameObject.SetActive(true);
            m_AdvertisementDomainControl.Initalize(advertisements);
        }

        /// <summary>
        /// Freezes game time until the message box is confirmed, then restores normal time and
        /// returns to the first scene.
        /// </summary>
        private void OnError(string content)
        {
            Time.timeScale = 0.0f;
            GameManager.Instance.CreateMessagebox(content, "STR_CONFIRM", () =>
            {
                Time.timeScale = 1.0f;
                GameManager.Instance.LoadSceneFirstScene();
            });
        }

        //------------------------------------------------------------------------------------------
        public void OnClicked_SocialAchievement()
        {
            Debug.Log("MainMenuSceneControl, OnClicked_SocialAchievement.");
            Social.ShowAchievementsUI();
        }

        public void OnClicked_SocialLeaderboard()
        {
            Debug.Log("MainMenuSceneControl, OnClicked_SocialLeaderboard.");
            Social.ShowLeaderboardUI();
        }
    }

}
