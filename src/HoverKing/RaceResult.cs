/*
 * Shows the end-of-race panel. Initalize plays the appear sound, hides the rank and both buttons,
 * and stores the result data. Outside the tutorial it returns false if the race league id is not
 * found. It then starts a chain of iTween animations, linked by callback method names. The content
 * slides in, OnCompletedMoved counts the time down to its final value, OnCompleted_Seconds reveals
 * the rank and fills the rewards, and the rank punch ends by showing the exit and advertisement
 * buttons. Every step of the chain reads m_Data, so it must be set before DoAnimation runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using GalroVan.HoverKing.UserInterfaces;
using GalroVan.HoverKing.Managers;

namespace GalroVan.HoverKing
{
    /// <summary>
    /// Carries one race's outcome into the panel. Rank and RaceLeagueId together select the reward
    /// entry.
    /// </summary>
    public class RaceResultData
    {
        /// <summary>
        /// Only 1 to 6 pick a rank text in DoUpdate_Rank.
        /// </summary>
        public int Rank;
        /// <summary>
        /// Despite the name, the display treats this value as milliseconds: 72345 is shown as
        /// 1:12.345.
        /// </summary>
        public long Seconds;
        public int RaceLeagueId;
    }

    /// <summary>
    /// 경기 결과 화면.
    /// </summary>
    public class RaceResultPanelControl : MonoBehaviour
    {
        /// <summary>
        /// Reward
        /// Prefab fetch
        /// </summary>
        [Header("Rewards")]
        [SerializeField]
        GameObject prefabProductContent = null;

        /// <summary>
        /// Parent under which one product prefab is created for each reward product that is found.
        /// </summary>
        [SerializeField]
        Transform trRewards = null;

        /// <summary>
        /// LeagueRank
        /// </summary>
        [Header("Rank")]
        [SerializeField]
        LocalizeText localizeRank = null;

        /// <summary>
        /// Seconds
        /// </summary>
        [Header("Seconds")]
        [SerializeField]
        Text txtSeconds = null;

        /// <summary>
        /// Exit.
        /// </summary>
        [Header("Exit")]
        [SerializeField]
        Button btnExit = null;

        /// <summary>
        /// Set to not interactable by DoUpdate_Rewards when no reward entry matches the league and
        /// rank.
        /// </summary>
        [SerializeField]
        Button btnAdvertisement = null;

        /// <summary>
        /// 게임 결과 화면이 나타나는 순서.
        /// </summary>
        [Header("Animations")]
        [SerializeField]
        GameObject m_Content = null;

        /// <summary>
        /// 등수가 나타나는 순서.
        /// </summary>
        [SerializeField]
        GameObject m_Rank = null;

        /// <summary>
        /// Audio Clips
        /// </summary>
        [Header("Audio Clip")]
        [SerializeField]
        AudioClip m_AudioAppear = null;

        [SerializeField]
        AudioClip m_AudioConfirm = null;

        /// <summary>
        /// Set in Initalize and read later by the animation callbacks for the time, the rank and
        /// the rewards.
        /// </summary>
        RaceResultData m_Data = null;

        /// <summary>
        /// Copied from the parameter. When true, the league lookup is skipped, so a tutorial result
        /// whose league id is unknown is still shown.
        /// </summary>
        bool bTutorial = false; //튜토리얼인지 여부.

        /// <summary>
        /// 경기 결과 화면 초기화.
        /// </summary>
        /// <param name="onClickedRaceResultPanelControl"></param>
        /// <param name="onClickedAdvertisement"></param>
        /// <param name="data"></param>
        /// <param name="bTutorial"></param>
        /// <returns></returns>
        public bool Initalize(UnityEngine.Events.UnityAction onClickedRaceResultPanelControl, UnityEngine.Events.UnityAction onClickedAdvertisement, RaceResultData data, bool bTutorial)
        {
            GameManager.Instance.PlayAudioEffect(m_AudioAppear);

            // The rank and both buttons start hidden. DoUpdate_Rank and OnCompletedAnimations turn
            // them back on as the animation chain reaches them.
            m_Rank.SetActive(false);
            btnExit.gameObject.SetActive(false);
            btnAdvertisement.gameObject.SetActive(false);

            this.bTutorial = bTutorial;

            this.m_Data = data;

            if (!(this.bTutorial))
            {
                // This lookup only checks that the league exists. On a miss, Initalize returns
                // false before any animation starts or any listener is added.
                var raceLeagueItem = GameAssetsManager.Instance.GetRaceLeagues().Find(m_Data.RaceLeagueId);
                if (raceLeagueItem == null)
                {
                    return false;
                }
            }

            // Cleared so no text shows while the content slides in; digits appear once the count
            // starts.
            txtSeconds.text = string.Empty;
            DoAnimation();

            Debug.Log(string.Format("RaceResultPanelControl, Rank : {0}, MilliSeconds : {1}, RankLeagueId : {2}, Current : {3}", 
                data.Rank, data.Seconds, data.RaceLeagueId, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()));
            
            // The sound handler is added before the caller's callback, so a click plays the
            // confirm sound first and then runs the caller's action.
            if (null != btnExit)
            {
                btnExit.onClick.AddListener(OnClickedButton);
            }

            if (null != btnExit)
            {
                btnExit.onClick.AddListener(onClickedRaceResultPanelControl);
            }

            if (null != btnAdvertisement)
            {
                btnAdvertisement.onClick.AddListener(OnClickedButton);
            }

            if (null != btnAdvertisement)
            {
                btnAdvertisement.onClick.AddListener(onClickedAdvertisement);
            }

            return true;
        }

        private void OnClickedButton()
        {
            GameManager.Instance.PlayAudioEffect(m_AudioConfirm);
        }

        /// <summary>
        /// 결과 실행 (Folding Ani.)
        /// </summary>
        private void DoAnimation()
        {
            // Moves the content over one second with an elastic ease, from the position
            // (Screen.width / 2, rect y) back to where it was placed. When it ends, iTween calls
            // OnCompletedMoved on this object by name.
            iTween.MoveFrom(
                m_Content, 
                iTween.Hash(
                    "position", new Vector3((Screen.width / 2), m_Content.GetComponent<RectTransform>().rect.y), 
                    "time", 1f, 
                    "easetype", iTween.EaseType.easeOutElastic, 
                    "oncomplete", "OnCompletedMoved", 
                    "oncompletetarget", gameObject));
        }

        /// <summary>
        /// 이동 완료 되었을 경우.
        /// </summary>
        private void OnCompletedMoved()
        {
            DoUpdate_Seconds();
        }

        // +++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
        // Seconds Check...
        // +++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++

        private void DoUpdate_Seconds()
        {
            // Counts down from a random multiple of the final value. For example, 12345 with a
            // factor of 50 starts at 617250 and falls to 12345 in 0.6 seconds. Random.Range with
            // int bounds excludes 100, so the factor is 10 to 99. iTween calls OnUpdated_Seconds
            // each update and OnCompleted_Seconds at the end.
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", (int)(m_Data.Seconds) * UnityEngine.Random.Range(10, 100),
                "to", (int)(m_Data.Seconds),
                "time", 0.6f,
                "onUpdate", "OnUpdated_Seconds",
                "oncomplete", "OnCompleted_Seconds"
                ));

            // The time text starts 1.5 times larger and shrinks back to its own scale over the
            // same 0.6 seconds as the count.
            iTween.ScaleFrom(txtSeconds.gameObject, new Vector3(1.5f, 1.5f, 1.5f), 0.6f);
        }

        /// <summary>
        /// 경과 시간(밀리초)을 표시한다.
        /// </summary>
        /// <param name="value">iTween tweens the integer bounds as floats and sends a float.</param>
        private void OnUpdated_Seconds(float value)
        {
            int newSeconds = Mathf.RoundToInt(value);
            // Milliseconds are formatted as a time of day, so 12345 shows as "12.345" and 72345,
            // a minute or more, as "1:12.345".
            txtSeconds.text = DateTimeOffset.FromUnixTimeMilliseconds(newSeconds).DateTime.ToString(60000 > newSeconds ? "s.fff" : "m:ss.fff");
        }

        /// <summary>
        /// The rank and the rewards start together. Only the rank animation leads on to showing the
        /// buttons.
        /// </summary>
        private void OnCompleted_Seconds()
        {
            // rank
            DoUpdate_Rank();

            // Rewards
            DoUpdate_Rewards();
        }

        private void DoUpdate_Rank()
        {
            m_Rank.SetActive(true);
            // Rank values outside 1 to 6 match no case, so the label keeps the name it already
            // had.
            switch (m_Data.Rank)
            {
                case 1:
                    {
                        localizeRank.SetLocalizeName("STR_1ST");
                    }
                    break;

                case 2:
                    {
                        localizeRank.SetLocalizeName("STR_2ND");
                    }
                    break;

                case 3:
                    {
                        localizeRank.SetLocalizeName("STR_3RD");
                    }
                    break;

                case 4:
                    {
                        localizeRank.SetLocalizeName("STR_4TH");
                    }
                    break;

                case 5:
                    {
                        localizeRank.SetLocalizeName("STR_5TH");
                    }
                    break;

                case 6:
                    {
                        localizeRank.SetLocalizeName("STR_6TH");
                    }
                    break;
            }

            // Punches the rank by up to twice its size over one second, then calls
            // OnCompletedAnimations on this object.
            iTween.PunchScale(m_Rank.gameObject, iTween.Hash(
                    "amount", new Vector3(2f, 2f, 2f),
                    "time", 1f,
                    "oncomplete", "OnCompletedAnimations",
                    "oncompletetarget", gameObject
                ));
        }

        private void OnCompletedAnimations()
        {
            btnExit.gameObject.SetActive(true);
            btnAdvertisement.gameObject.SetActive(true);
        }

        /// <summary>
        /// Looks up the reward entry by league id and rank, then adds one product prefab under
        /// trRewards for each product id found in the product table.
        /// </summary>
        private void DoUpdate_Rewards()
        {
            // 보상을 갱신해 준다..
            var raceWinnerRewardItem = GameAssetsManager.Instance.GetRaceWinnerRewards().Find(m_Data.RaceLeagueId, m_Data.Rank);
            // With no entry, no product is shown, and the advertisement button stays unclickable
            // when it becomes visible later.
            if (raceWinnerRewardItem == null)
            {
                // 보상 정보가 없다.
                btnAdvertisement.interactable = false;
                return;
            }

            foreach (var productId in raceWinnerRewardItem.ProductIds)
            {
                var productItem = GameAssetsManager.Instance.GetProduct().FindProduct(productId);
                // A product id missing from the table is logged and skipped, so the remaining
                // products are still shown.
                if (productItem == null) {
                    Debug.LogError(string.Format(
                        "RaceResultPanelControl, Product is not found. {0}", productId));

                    continue;
                }

                // Product
                var prefabProductObj = Instantiate(prefabProductContent, trRewards);
                // The prefab instance is kept even when it has no ProductContentControl; it is
                // just not filled in.
                ProductContentControl productContentControl = prefabProductObj.GetComponent<ProductContentControl>();
                if (null != productContentControl)
                {
                    productContentControl.Initalize(productItem);                    
                }
            }
        }
    }
}
