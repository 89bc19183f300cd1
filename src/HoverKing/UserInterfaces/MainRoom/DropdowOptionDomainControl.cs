/*
 * A toggle button whose localized label follows its on/off state and which reports the new state
 * after each click. Initalize sets the starting state without reporting it.
 */
namespace GalroVan.HoverKing.UserInterfaces.MainRoom
{
    using UnityEngine;
    using UnityEngine.UI;
    using GalroVan.HoverKing.Backends;


    public class DropdowOptionDomainControl : MonoBehaviour
    {
        public delegate void OnDoItClickedOptionDomain(bool bActivated);

        [SerializeField]
        private Button m_Button;
        [SerializeField]
        private LocalizeText m_ToggleName;
        private bool m_bSelected;

        [Header("Select text.")]
        [SerializeField]
        private string m_SelectedLocalizeText = string.Empty;
        [SerializeField]
        private string m_unSelectedLocalizeText = string.Empty;

        private OnDoItClickedOptionDomain m_OnDoItClickedOptionDomain;


        public bool IsActivated()
        {
            return m_bSelected;
        }

        public void Initalize(bool bSelected, OnDoItClickedOptionDomain onDoItClickedOptionDomain)
        {
            m_OnDoItClickedOptionDomain = onDoItClickedOptionDomain;
            ChangeToggleName(bSelected);

            m_Button.interactable = true;
            m_Button.onClick.AddListener(OnClicked);
        }

        /// <summary>
        /// Flips the state before the callback runs, so the callback receives the new value.
        /// </summary>
        public void OnClicked()
        {
            ChangeToggleName(!m_bSelected);

            if (null == m_OnDoItClickedOptionDomain)
                return;
            
            m_OnDoItClickedOptionDomain.Invoke(m_bSelected);
        }

        /// <summary>
        /// Sets the state and label without invoking the callback, which lets outside code sync the
        /// toggle.
        /// </summary>
        public void ChangeToggleName(bool bSelected)
        {
            m_bSelected = bSelected;
            m_ToggleName.SetName( bSelected == true ? m_SelectedLocalizeText : m_unSelectedLocalizeText);
        }
    }
}
