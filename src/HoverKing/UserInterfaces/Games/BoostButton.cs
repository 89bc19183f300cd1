/*
 * Tracks a press flag set by EventTrigger pointer callbacks. Every frame, once Initialize supplies
 * a VehicleParent, it copies the engine's boost level into the gauge fill and passes the flag to
 * SetBoost. While the button is held, it also calls the registered action every frame and shakes
 * the button with a looping iTween; on release the tween stops.
 */
using RVP;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GalroVan.HoverKing.UserInterfaces.Games
{
    /// <summary>
    /// 우주선 부스터를 실행시키기 위한 버튼 컨트롤
    /// </summary>
    public class BoostButton : MonoBehaviour
    {
        [SerializeField]
        private Image m_Gauge = null;

        /// <summary>
        /// Stays null until Initialize, and Update does nothing before then.
        /// </summary>
        private VehicleParent m_Parent;

        private bool m_bBoost = false;
        
        private UnityAction m_PressedAction = null;

        private bool m_bCanBoost = true;

        public void Active(bool bBoost)
        {
            m_bCanBoost = bBoost;
            // Disabling lets go of a held boost.
            if (false == bBoost)
                m_bBoost = false;
        }
        #region [EventTrigger에서 호출하는 이벤트. 인스펙터의 EventTigger에서 On Pointer Down, Up을 설정하자.]
        public void OnPointerDown(BaseEventData eventData)
        {
            if(false == m_bCanBoost)
            {
                Debug.LogWarning("BoostButton, Can not used Boost Button.");
                return;
            }
            // While boosting is disabled, releases are ignored too; disabling lets go of a held
            // boost.
            m_bBoost = true;
        }

        public void OnPointerUp(BaseEventData eventData)
        {
            if(false == m_bCanBoost)
            {
                return;
            }
            m_bBoost = false;
        }
        #endregion

        private void Update()
        {
            if (m_Parent)
            {
                if(null != m_Gauge)
                {
                    // fillAmount uses a 0 to 1 range, and the engine boost value is passed through
                    // unchanged.
                    m_Gauge.fillAmount = m_Parent.engine.boost;
                }

                if (m_bBoost)
                {
                    if (null != m_PressedAction)
                    {
                        // Called every frame while the button is held, not once per press.
                        m_PressedAction();
                    }

                    Vector3 hashAmount = new Vector3(5.8f, 5.8f, 0);

                    // The looping shake is issued again every frame while the button is held.
                    iTween.ShakePosition(gameObject, iTween.Hash(
                        "amount", hashAmount,
                        "time", 0.5f,
                        "looptype", iTween.LoopType.loop
                    ));
                }
                else
                {
                    iTween.Stop(gameObject);
                }
                // Sent every frame, so a release or Active(false) stops the boost on the next
                // frame.
                m_Parent.SetBoost(m_bBoost);
            }
        }

        public void Initialize(VehicleParent parent)
        {
            m_Parent = parent;
            Debug.Log("BoostButton, Initialize.");
        }
        
        public void Register(UnityAction onPressBoost)
        {
            // Replaces any action registered before.
            m_PressedAction = onPressBoost;
        }
    }
}
