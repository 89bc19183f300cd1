/*
 * Drives the lobby wallet display and the option menu toggle. While the wallet panel is active,
 * every FixedUpdate reads the owner gamer's wallet from GameManager, updates the recharge
 * countdown, and tweens the diamond, coin and battery labels toward the wallet values with iTween.
 * When the battery is below 50 and ten minutes have passed since the last recharge, it sends one
 * recharge request at a time and writes the returned wallet back to the gamer. The system button
 * opens or closes the main menu domain panel.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.UserInterfaces.MainRoom;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;

namespace GalroVan.HoverKing
{
    /// <summary>
    /// 로비에서 우주선, 코인, 배터리 아이콘, 설정 아이콘을 포함하는 UI를 제어한다.
    /// </summary>
    public class MainMenuOptionsContentControl : MonoBehaviour
    {
        [HeaderAttribute("Option Button")]
        [SerializeField]
        private Button m_SystemButton = null;
        [HeaderAttribute("Wallet")]
        [SerializeField]
        private Text m_BatteryText = null; // 아이콘 우주선 다음 있는 텍스트. 에너지.
        [SerializeField]
        private UserInterfaces.RechargeContentControl m_RechargeContentControl = null; // 에너지 충전 텍스트 UI
        [SerializeField]
        private Text m_CoinText = null;
        [SerializeField]
        private Text m_DiamondText = null; // 다이아몬드 아이콘 텍스트
        [SerializeField]
        private GameObject m_WalletPanel = null; // 배터리, 코인, 다이아몬드. 전체적인 지갑 부분

        /// <summary>
        /// Unix seconds of the last recharge copied from the wallet, or long.MaxValue when there is
        /// no owner gamer.
        /// </summary>
        private long m_LastRechargeSeconds;

        [HeaderAttribute("MainMenuDomains")]
        [SerializeField]
        private GameObject prefabMainMenuDomain = null; // 마치 게임 옵션 같은 느낌

        [HeaderAttribute("FPS")]
        [SerializeField]
        private GameObject m_FPS;
        [SerializeField]
        private Text m_FramePerSecondsText;
        
        private float deltaTime = 0.0f;
        private float beforeDeltaTime = 0.0f;
        private int frameCount = 0;

        /// <summary>
        /// The open domain panel; null means no panel is open.
        /// </summary>
        private GameObject createdMainMenuDomain = null; // 마치 게임 옵션 같은 느낌

        #region Attributes
        // 에니메이션 시 사용
        private bool m_bAnimDiamond = false;
        /// <summary>
        /// The diamond count now on screen. Every tween step updates it, so each new tween starts
        /// from what the player currently sees.
        /// </summary>
        private int m_BaseDiamondCount = 0;
        private bool m_bAnimCoin = false;
        private int m_BaseCoinCount = 0;
        private bool m_bAnimBattery = false;
        private int m_BaseBatteryCount = 0;
        #endregion

        /// <summary>
        /// Set while a recharge request is in flight so FixedUpdate does not send another each
        /// step; the response callback clears it.
        /// </summary>
        bool m_bRequestRecharged = false;

        #region Monobehavior function
        void Start()
        {
            // The FPS panel starts hidden.
            m_FPS.SetActive(false);
            if (null == m_SystemButton)
            {
                UnityEngine.Debug.LogError("System button is not set.");
            }
            if (null == m_BatteryText)
            {
                UnityEngine.Debug.LogError("Battery text is not set.");
            }
            if (null == m_CoinText)
            {
                UnityEngine.Debug.LogError("Coin text is not set.");
            }
            if (null == m_DiamondText)
            {
                UnityEngine.Debug.LogError("Diamond text is not set.");
            }
            if(null == m_RechargeContentControl)
            {
                UnityEngine.Debug.LogError("RechargeContentControl is not set.");
            }

            // Each missing reference is only logged; startup still continues here.
            InitializeManager();
        }

        // 서버의 데이터로 UI를 갱신한다. 
        void FixedUpdate()
        {
            // These stay 0 when there is no owner gamer, so the labels then tween down to 0.
            var diamod = 0;
            var coin = 0;
            var battery = 0;

            // Nothing refreshes while the panel is inactive; when it comes back, the tweens start
            // from the last values shown.
            if (m_WalletPanel != null && m_WalletPanel.activeInHierarchy)
            {
                // 나의 재화 정보를 표시한다.
                if (GameManager.Instance.HaveOwnerGamer())
                {
                    var ownergamer = GameManager.Instance.GetOwnerGamer();
                    if (null != ownergamer)
                    {
                        var wallet = GameManager.Instance.GetOwnerGamer().Wallet;

                        diamod = wallet.Diamond;
                        coin = wallet.Coin;
                        battery = wallet.Battery;
                        m_LastRechargeSeconds = wallet.RechargeDateTimeSeconds;

                        #region Wallet Calculate
                        // The recharge check runs every fixed step, which keeps the countdown in
                        // step with the wall clock.
                        CalculateBatteryRecharge(wallet.Battery, wallet.RechargeDateTimeSeconds);
                        #endregion
                    }
                }
                else
                {
                    // This is the same sentinel that CalculateBatteryRecharge treats as having no
                    // pending recharge.
                    m_LastRechargeSeconds = long.MaxValue;
                    m_RechargeContentControl?.gameObject.SetActive(false);
                }

                ChangeDiamondCount(diamod);
                ChangeCoinCount(coin);
                ChangeBatteryCount(battery);
            }
        }

        /// <summary>
        /// Starts a 0.6 second tween from the shown value to the target. It returns early if the
        /// two are equal or a tween is already running. A change that arrives mid-tween is not
        /// lost. For example, with 100 shown and the wallet at 150, a tween runs 100 to 150. If the
        /// wallet becomes 170 meanwhile, the next FixedUpdate after completion tweens 150 to 170.
        /// </summary>
        private void ChangeDiamondCount(int diamondCount)
        {
            if (m_BaseDiamondCount == diamondCount)
            {
                return;
            }

            if (true == m_bAnimDiamond)
            {
                return;
            }

            m_bAnimDiamond = true;

            iTween.ValueTo(gameObject, iTween.Hash(
                "from", m_BaseDiamondCount,        // 시작 값
                "to", diamondCount,          // 끝값
                "time", 0.6f,               // 이동 시간 (초)
                "onUpdate", nameof(OnUpdateDiamondCount),   // 갱신 시에 호출됩니다. ( 인자값으로 curr값을 넘깁니다.. )
                "oncomplete", nameof(OnCompletedChangedDiamond)   // 완료시에 호출됩니다.
            ));
        }

        /// <summary>
        /// 에니메이션 중 변경된 수량을 표시한다.
        /// </summary>
        /// <param name="value">iTween tweens the integer bounds as floats and sends a float.</param>
        void OnUpdateDiamondCount(float value)
        {
            // Rounds the tweened float, so 124.6 is shown as 125.
            int newCount = Mathf.RoundToInt(value);
            m_DiamondText.text = newCount.ToString();
            m_BaseDiamondCount = newCount;
        }

        /// <summary>
        /// 에니메이션 완료 이벤트 처리
        /// </summary>
        void OnCompletedChangedDiamond()
        {
            m_bAnimDiamond = false;
        }

        /// <summary>
        /// Follows the same pattern as the diamond tween: skipped when the value is unchanged or a
        /// tween is running, and otherwise started from the shown count.
        /// </summary>
        private void ChangeCoinCount(int coinCount)
        {
            if (m_BaseCoinCount == coinCount)
            {
                return;
            }

            if (true == m_bAnimCoin)
            {
                return;
            }

            m_bAnimCoin = true;

            iTween.ValueTo(gameObject, iTween.Hash(
                "from", m_BaseCoinCount,        // 시작 값
                "to", coinCount,          // 끝값
                "time", 0.6f,               // 이동 시간 (초)
                "onUpdate", nameof(OnUpdateCoinCount),   // 갱신 시에 호출됩니다. ( 인자값으로 curr값을 넘깁니다.. )
                "oncomplete", nameof(OnCompletedChangedCoin)   // 완료시에 호출됩니다.
            ));
        }

        /// <summary>
        /// 에니메이션 중 변경된 수량을 표시한다.
        /// </summary>
        /// <param name="value">iTween tweens the integer bounds as floats and sends a float.</param>
        void OnUpdateCoinCount(float value)
        {
            int newCount = Mathf.RoundToInt(value);
            m_CoinText.text = newCount.ToString();
            m_BaseCoinCount = newCount;
        }

        /// <summary>
        /// 에니메이션 완료 이벤트 처리
        /// </summary>
        void OnCompletedChangedCoin()
        {
            m_bAnimCoin = false;
        }

        /// <summary>
        /// Follows the same pattern as the diamond tween, but the label shows the count out of 50.
        /// </summary>
        private void ChangeBatteryCount(int batteryCount)
        {
            if (m_BaseBatteryCount == batteryCount)
            {
                return;
            }

            if (true == m_bAnimBattery)
            {
                return;
            }

            m_bAnimBattery = true;

            iTween.ValueTo(gameObject, iTween.Hash(
                "from", m_BaseBatteryCount,        // 시작 값
                "to", batteryCount,          // 끝값
                "time", 0.6f,               // 이동 시간 (초)
                "onUpdate", nameof(OnUpdateBatteryCount),   // 갱신 시에 호출됩니다. ( 인자값으로 curr값을 넘깁니다.. )
                "oncomplete", nameof(OnCompletedChangedBattery)   // 완료시에 호출됩니다.
            ));
        }

        /// <summary>
        /// 에니메이션 중 변경된 수량을 표시한다.
        /// </summary>
        /// <param name="value">iTween tweens the integer bounds as floats and sends a float.</param>
        void OnUpdateBatteryCount(float value)
        {
            int newCount = Mathf.RoundToInt(value);
            // The 50 here matches the battery maximum checked in CalculateBatteryRecharge.
            m_BatteryText.text = string.Format("{0} / 50", newCount.ToString());
            m_BaseBatteryCount = newCount;
        }

        /// <summary>
        /// 에니메이션 완료 이벤트 처리
        /// </summary>
        void OnCompletedChangedBattery()
        {
            m_bAnimBattery = false;
        }

        void Update()
        {
        }
        #endregion

        #region etc
        /// <summary>
        /// Hiding the panel also stops the FixedUpdate refresh and the recharge checks.
        /// </summary>
        public void ActivateWallet(bool bActivate)
        {
            m_WalletPanel.SetActive(bActivate);
        }

        /// <summary>
        /// Shows a countdown until the next battery point, or requests a recharge once that time
        /// has passed. The next point is due 600 seconds after rechargeSeconds. For example,
        /// rechargeSeconds 1000 at now 1300 leaves 300, shown as 05:00. At now 1700 it gives -100,
        /// so the countdown hides and a request is sent.
        /// </summary>
        private void CalculateBatteryRecharge(int currentBatteryCount, long rechargeSeconds)
        {
            // 배터리가 최대일 경우에 배터리 충전 중이라는 텍스트를 숨기기 위함
            if (50 <= currentBatteryCount)
            {
                m_RechargeContentControl?.gameObject.SetActive(false);
                return;
            }

            if (long.MaxValue == rechargeSeconds)
            {
                m_RechargeContentControl?.gameObject.SetActive(false);
                return;
            }

            // 다음 충전 시간 : 마지막 충전 시간 + 10분
            var remainSeconds = rechargeSeconds + (60 * 10 * 1) - DateTimeOffset.UtcNow.ToUnixTimeSeconds(); // 초단위
            if (0 < remainSeconds)
            {
                // 배터리 충전 중 텍스트를 표시하기 위함
                m_RechargeContentControl?.gameObject.SetActive(true);
                // This is called every fixed step while waiting, so the countdown is reset from
                // the clock each step rather than drifting.
                m_RechargeContentControl?.Initalize(remainSeconds);
            }
            else
            {
                // 배터리 충전 완료 텍스트를 숨기기 위함
                m_RechargeContentControl?.gameObject.SetActive(false);
                // Only one request is sent until the response clears the flag.
                if (!m_bRequestRecharged)
                {
                    m_bRequestRecharged = true;
                    GameManager.Instance.RequestRechrage(OnDoItResponseRecharge);
                }
            }
        }

        /// <summary>
        /// A null message counts as failure. Clearing the flag lets the next FixedUpdate retry. On
        /// success the new wallet is stored, and the next FixedUpdate tweens the labels to its
        /// values.
        /// </summary>
        private void OnDoItResponseRecharge(RechargeMessage message)
        {
            if(null == message)
            {
                m_bRequestRecharged = false;
                Debug.LogError($"MainMenuOptionsContentControl, Recharge is failed.");
                return;
            }

            GameManager.Instance.GetOwnerGamer().SetWallet(message.Wallet);

            m_bRequestRecharged = false;
        }
        #endregion

        #region Extension functions
        void InitializeManager()
        {
            if (null != m_SystemButton)
            {
                m_SystemButton.onClick.AddListener(OnClickedOption);
            }

            // The labels start blank, and the first tween from the base value of 0 fills them in.
            m_DiamondText.text = string.Empty;
            m_CoinText.text = string.Empty;
            m_BatteryText.text = string.Empty;
        }

        /// <summary>
        /// Toggles the domain panel. It first looks for an object tagged MainMenuOptions, so a
        /// panel found that way is closed too. Otherwise the prefab is instantiated under the first
        /// Canvas found. The first click opens the panel and the second click destroys it.
        /// </summary>
        void OnClickedOption()
        {
            var mainMenuOption = GameObject.FindGameObjectWithTag("MainMenuOptions");
            if(null != mainMenuOption)
            {
                createdMainMenuDomain = mainMenuOption;
            }

            if (null != createdMainMenuDomain)
            {
                Destroy(createdMainMenuDomain);
                createdMainMenuDomain = null;
                UnityEngine.Debug.Log("MainMenuOptionsContentControl, Removed MainMenuDomain");
            }
            else
            {
                var canvas = FindObjectOfType<Canvas>();
                if (null != canvas)
                {
                    createdMainMenuDomain = Instantiate(prefabMainMenuDomain, canvas.transform);
                    var domainControl = createdMainMenuDomain.GetComponent<MainMenuDomainControl>();
                    if(null != domainControl)
                    {
                        // Passes true only when the Cosmos services list has elements; a null
                        // Services counts as none.
                        domainControl.Initialize((GameManager.Instance.Cosmos.Services?.Elements.Count ?? 0) > 0);
                    }
                    
                    UnityEngine.Debug.Log("MainMenuOptionsContentControl, Created MainMenuDomain");
                }
                else
                {
                    UnityEngine.Debug.LogError("MainMenuOptionsContentControl, Don`t find Canvas.");
                }
            }
        }

        /// <summary>
        /// Only logs the clicked index.
        /// </summary>
        public void OnClickedWallet(int index)
        {
            Debug.Log("Wall clicked. Index " + index);
        }
        #endregion
    }
}
