/*
 * Runs the in-race HUD. Initialize binds a HoverController and starts a coroutine that, on every
 * physics step, turns a held left or right button into a steer value for the vehicle and refreshes
 * the speed and rank labels. Pointer handlers, called from EventTriggers, scale the arrow images
 * and set the press flags, and ActivateMovement gates them. The class also wires the ghost mode
 * button, the boost button, the consume item controls and the Columbus status panel.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using RVP;
using GalroVan.HoverKing.UserInterfaces.Games;

namespace GalroVan.HoverKing.UserInterfaces
{
    public class GameRoomHoverControl : MonoBehaviour
    {
        [Header("Speed")]
        [SerializeField]
        private GameObject m_SpeedPanel = null;
        [SerializeField]
        private Text m_Speed = null;

        [Header("Rank")]
        [SerializeField]
        private GameObject m_RankPanel = null;
        [SerializeField]
        private Text m_Rank = null;

        [Header("Movement")]
        [SerializeField]
        private Image m_Left = null;
        [SerializeField]
        private Image m_Right = null;

        [Header("Boost")]
        [SerializeField]
        protected BoostButton m_BoostBtn = null;

        [Header("Panels")]
        [SerializeField]
        private GameObject m_BottomPanel = null;
        [SerializeField]
        private GameObject m_ItemPanel = null;
        [SerializeField]
        private GameObject m_ColumbusPanel = null;
        [SerializeField]
        private LocalizeText m_ColumbusStatus = null;
        [SerializeField]
        private Button m_GhostMode = null;
        [SerializeField]
        private OwnedConsumeItemControl m_OwnedConsumeItemControl = null;
        [SerializeField]
        private UnOwnedConsumeItemControl m_UnOwnedConsumeItemControl = null;

        /// <summary>
        /// When false, the rank label is disabled instead of updated.
        /// </summary>
        private bool m_bActivateRank = true;
        private HoverController m_HoverController;
        private bool m_bPressRight;
        private bool m_bPressLeft;
        private bool m_bCanMovement = true;
        /// <summary>
        /// Seconds the current steer button has been held. Both sides share it, and a release
        /// resets it.
        /// </summary>
        private float m_PressTime;
        /// <summary>
        /// Total racers, used as the denominator of the rank label.
        /// </summary>
        private int startRacerCount;
        private UnityAction m_MovementClickedEvent;

        public OwnedConsumeItemControl GetOwnedConsumeItemControl()
        {
            return m_OwnedConsumeItemControl;
        }

        public UnOwnedConsumeItemControl GetUnOwnedConsumeItemControl()
        {
            return m_UnOwnedConsumeItemControl;
        }

        public void SetConsumeItemControl(OwnedConsumeItemControl.OnClickedOwnedConsumeItem onCilckedOwnedConsumeItem, UnOwnedConsumeItemControl.OnClickedOwnedConsumeItem onClickedUnOwnedConsumeItem)
        {
            if (null != m_OwnedConsumeItemControl)
            {
                m_OwnedConsumeItemControl.Register(onCilckedOwnedConsumeItem);
            }

            if (null != m_UnOwnedConsumeItemControl)
            {
                m_UnOwnedConsumeItemControl.Register(onClickedUnOwnedConsumeItem);
            }
        }

        /// <summary>
        /// Each call starts another steering coroutine and adds the ghost mode listener again.
        /// </summary>
        public void Initialize(HoverController hoverController, UnityAction onDoItClickedGhostMode)
        {
            m_HoverController = hoverController;
            // The ghost mode button is shown only when a callback is given.
            if(null != onDoItClickedGhostMode && null != m_GhostMode)
            {
                m_GhostMode.gameObject.SetActive(true);
                m_GhostMode.onClick.AddListener(onDoItClickedGhostMode);
            }

            if(null != m_BoostBtn)
            {
                // The boost button drives the vehicle's parent directly, without going through
                // this class.
                m_BoostBtn.Initialize(hoverController.Parent);
            }

            StartCoroutine(DoItSteer());
        }

        /// <summary>
        /// Hides the speed, Columbus and item panels; the rank and bottom panels are left as they
        /// are.
        /// </summary>
        public void DeActivatedUserInterface()
        {
            if (null != m_Speed)
            {
                m_SpeedPanel.SetActive(false);
            }

            if (null != m_ColumbusPanel)
            {
                m_ColumbusPanel.SetActive(false);
            }

            if(null != m_ItemPanel)
            {
                m_ItemPanel.SetActive(false);
            }
        }

        /// <summary>
        /// A null argument leaves the earlier registration in place.
        /// </summary>
        public void RegisterMovementClicked(UnityAction onClicked, UnityAction onClickedBoost)
        {
            if(null != onClicked)
            {
                m_MovementClickedEvent = onClicked;
            }

            if(null != onClickedBoost)
            {
                m_BoostBtn.Register(onClickedBoost);
            }
        }

        /// <summary>
        /// 움직임을 활성화 시킬지 여부를 제어한다.
        /// </summary>
        /// <param name="bMovement"></param>
        public void ActivateMovement(bool bMovement)
        {
            m_bCanMovement = bMovement;
            // A steer button held when movement is switched off is let go.
            if (false == bMovement)
            {
                m_bPressLeft = m_bPressRight = false;
                m_PressTime = 0;
            }
        }

        /// <summary>
        /// 부스트 버튼을 활성화 시킬지 여부를 제어한다.
        /// </summary>
        /// <param name="bBoost"></param>
        public void ActivateBoost(bool bBoost)
        {
            m_BoostBtn.Active(bBoost);
        }

        public void ActivateRank(bool bUseRank, int startRacerCount)
        {
            m_bActivateRank = bUseRank;

            this.startRacerCount = startRacerCount;
        }

        public void RaceStart()
        {
            // Hides the Columbus status panel and shows the speed and rank panels.
            SetColumbusStatusPanel(false);
            if (m_SpeedPanel != null)
            {
                m_SpeedPanel.SetActive(true);
            }
            if (m_RankPanel != null)
            {
                m_RankPanel.SetActive(true);
            }
        }

        /// <summary>
        /// Shows the Columbus panel and hands the localization key to its text.
        /// </summary>
        public void SetColumbusStatus(string localizeText)
        {
            SetColumbusStatusPanel(true);
            m_ColumbusStatus.SetName(localizeText);
        }

        private void SetColumbusStatusPanel(bool bShow)
        {
            m_ColumbusPanel.SetActive(bShow);
        }

        public void OnClickedLeftPointerDown(BaseEventData eventData)
        {
            // While movement is off, presses and releases are ignored; switching movement off lets
            // go of a held button.
            if(false == m_bCanMovement)
            {
                return;
            }

            // The running tween is stopped first so the new scale does not compete with it. The
            // button grows to 1.3 over half a second.
            iTween.Stop(m_Left.gameObject);
            iTween.ScaleTo(m_Left.gameObject, new Vector3(1.3f, 1.3f, 1.3f), 0.5f);

            m_bPressLeft = true;
        }

        public void OnClickedLeftPointerUp(BaseEventData eventData)
        {
            if (false == m_bCanMovement)
            {
                return;
            }

            iTween.Stop(m_Left.gameObject);
            iTween.ScaleTo(m_Left.gameObject, Vector3.one, 0.5f);

            m_bPressLeft = false;
            // The reset makes the next press start again from the low end of the steer range.
            m_PressTime = 0;
        }

        public void OnClickedRightPointerDown(BaseEventData eventData)
        {
            if (false == m_bCanMovement)
            {
                return;
            }

            iTween.Stop(m_Right.gameObject);
            iTween.ScaleTo(m_Right.gameObject, new Vector3(1.3f, 1.3f, 1.3f), 0.5f);

            m_bPressRight = true;
        }

        public void OnClickedRightPointerUp(BaseEventData eventData)
        {
            if (false == m_bCanMovement)
            {
                return;
            }

            iTween.Stop(m_Right.gameObject);
            iTween.ScaleTo(m_Right.gameObject, Vector3.one, 0.5f);

            m_bPressRight = false;
            m_PressTime = 0;
        }

        /// <summary>
        /// Loops forever, once per physics step. Because each pass waits for FixedUpdate, adding
        /// Time.fixedDeltaTime measures the hold time in seconds.
        /// </summary>
        System.Collections.IEnumerator DoItSteer()
        {
            while (true)
            {
                var controller = m_HoverController;
                if (null != controller)
                {
                    float steer = 0.0f;

                    if (m_bPressLeft)
                    {
                        m_PressTime += Time.fixedDeltaTime;
                        // Lerp clamps its factor to 1, so steer ramps from -0.7 to -1 over the
                        // first second of holding. After 0.5 seconds it is -0.85. If both buttons
                        // are held, left wins.
                        steer = Mathf.Lerp(-0.7f, -1f, m_PressTime);
                    }
                    else if (m_bPressRight)
                    {
                        m_PressTime += Time.fixedDeltaTime;
                        steer = Mathf.Lerp(0.7f, 1f, m_PressTime);
                    }

                    // The movement callback fires on every step while steering, not once per
                    // press.
                    if(steer != 0 && null != m_MovementClickedEvent)
                    {
                        m_MovementClickedEvent.Invoke();
                    }

                    // With neither button held, steer is 0, so the vehicle centres on release.
                    // IsOwnerControl is true only while steering.
                    controller.Parent.SetSteer(steer);
                    controller.GetRacer().IsOwnerControl = 0f != steer ? true : false;
                }

                UpdateUserInterfaces();
                yield return new WaitForFixedUpdate();
            }
        }

        private void UpdateUserInterfaces()
        {
            if (null != m_Speed)
            {
                // Speed is shown in km units with no decimals.
                m_Speed.text = m_HoverController.CurrentSpeed(HoverController.MaxSpeedKind.KM).ToString("0");
            }

            if (true == m_bActivateRank)
            {
                if(null != m_Rank)
                {
                    if(false == m_Rank.isActiveAndEnabled)
                    {
                        m_Rank.enabled = true;
                    }
                    // Shows the rank out of the starting count, for example "2 / 8".
                    m_Rank.text = string.Format("{0} / {1}", m_HoverController.CurrentRank.ToString(), startRacerCount);
                }
            }
            else
            {
                if (null != m_Rank && m_Rank.isActiveAndEnabled)
                {
                    m_Rank.enabled = false;
                }
            }
        }
    }
}
