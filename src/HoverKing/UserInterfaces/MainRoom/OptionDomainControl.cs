/*
 * A toggle button with a localized label. Initalize stores a callback, sets the starting state and
 * label, and hooks the button. After that, each click flips the state, swaps the label between the
 * selected and unselected keys, and passes the new state to the callback. ChangeToggleName lets
 * other code set the state and label without firing the callback.
 */
namespace GalroVan.HoverKing.UserInterfaces.MainRoom
{
    using UnityEngine;
    using UnityEngine.UI;

    public class OptionDomainControl : MonoBehaviour
    {
        [SerializeField]
        Button m_Button = null;

        [SerializeField]
        LocalizeText m_ToggleName = null;

        bool m_bSelected = false;

        /// <summary>
        /// 선택 된 Text
        /// </summary>
        [Header("Select text.")]
        [SerializeField]
        string m_SelectedLocalizeText = string.Empty;

        /// <summary>
        /// 선택 되지 않은 text.
        /// </summary>
        [SerializeField]
        string m_unSelectedLocalizeText = string.Empty;

        // 이벤트 핸들러 생성.
        public delegate void OnDoItClickedOptionDomain(bool bActivated);
        /// <summary>
        /// Replaced on each Initalize. When it is null, a click still flips the state and label.
        /// </summary>
        OnDoItClickedOptionDomain m_OnDoItClickedOptionDomain = null;

        public bool IsActivated()
        {
            return m_bSelected;
        }

        public void Initalize(bool bSelected, OnDoItClickedOptionDomain onDoItClickedOptionDomain)
        {
            m_OnDoItClickedOptionDomain = onDoItClickedOptionDomain;

            // 선택 여부 처리.
            ChangeToggleName(bSelected);

            this.m_Button.interactable = true;
            this.m_Button.onClick.AddListener(OnClicked);
        }

        /// <summary>
        /// 클릭 이벤트 처리.
        /// </summary>
        public void OnClicked()
        {
            // 선택에 대해 토글 처리.
            ChangeToggleName(!m_bSelected);

            if (m_OnDoItClickedOptionDomain == null)
            {
                return;
            }

            // Passes the state after the flip, so the first click on an unselected toggle sends
            // true.
            this.m_OnDoItClickedOptionDomain.Invoke(m_bSelected);
        }

        public void ChangeToggleName(bool bSelected)
        {
            // 선택 여부 처리.
            this.m_bSelected = bSelected;

            this.m_ToggleName.SetName(bSelected ? m_SelectedLocalizeText : m_unSelectedLocalizeText);
        }
    }
}
