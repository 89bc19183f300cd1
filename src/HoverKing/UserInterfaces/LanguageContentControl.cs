/*
 * One selectable entry in a language list. It shows a language name and a check mark when
 * selected, and it reports its language kind to the owner when the pointer is released on it. The
 * owner supplies the name and kind through Initalize and the click callback through
 * EventsInitalize.
 */
namespace GalroVan.HoverKing.UserInterfaces
{
    using GalroVan.HoverKing.Backends.Protocols.Games;

    using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.Events;
	using UnityEngine.Networking;
	using UnityEngine.EventSystems;

    public class LanguageContentControl : MonoBehaviour
    {
        public delegate void OnClickedContent(ELanguageKind languageKind);

        [SerializeField]
        private Image m_CheckImage;
        [SerializeField]
        private Text m_LanguageText;
        /// <summary>
        /// Serialized default kind, which Initalize overwrites.
        /// </summary>
        [SerializeField]
        private ELanguageKind m_LanguageKind;

        private string m_Language;
        private OnClickedContent m_OnDoItClickedContent;

        public ELanguageKind LanguageKind
        {
            get
            {
                return m_LanguageKind;
            }
        }

        public void Check(bool bCheck)
        {
            if (null == m_CheckImage)
                return;

            m_CheckImage.gameObject.SetActive(bCheck);
        }

        public void EventsInitalize(OnClickedContent onDoItClickedContent)
        {
            m_OnDoItClickedContent = onDoItClickedContent;    
        }

        /// <summary>
        /// A missing label or check image reference stops the method before any field is set, so
        /// the serialized kind stays in place.
        /// </summary>
        public void Initalize(string language, ELanguageKind kind)
        {
            if (null == m_LanguageText)
            {
                Debug.LogErrorFormat("LanguageContentControl, LanguageText is not set.");
                return;
            }

            if (null == m_CheckImage)
            {
                Debug.LogErrorFormat("LanguageContentControl, CheckImage is not set.");
                return;
            }

            m_Language = language;
            m_LanguageText.text = language;
            m_LanguageKind = kind;
        }

        public void OnPointerDown(BaseEventData baseEventData)
        {
            Debug.LogFormat("LaguageContent, OnPointerDown, Language : {0}", m_Language);
        }

        /// <summary>
        /// Selection happens on pointer up; pointer down only logs. With no callback stored, the
        /// release does nothing.
        /// </summary>
        public void OnPointerUp(BaseEventData baseEventData)
        {
            Debug.LogFormat("LaguageContent, OnPointerUp, Language : {0}", m_Language);

            if (null == m_OnDoItClickedContent)
                return;

            m_OnDoItClickedContent.Invoke(m_LanguageKind);
        }
    }
}
