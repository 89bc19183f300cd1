/*
 * Builds the language picker: one list entry per supported language, with the current language
 * checked. Clicking an entry moves the check and passes the new language to the callback given in
 * EventsInitalize.
 */
namespace GalroVan.HoverKing.UserInterfaces.MainRoom
{
	using System.Collections.Generic;
    using GalroVan.HoverKing.Backends.Protocols.Games;
	using GalroVan.HoverKing.Managers;
	using GalroVan.HoverKing.Utils;

    using UnityEngine;
    using UnityEngine.UI;



    public class LanguageDomainControl : MonoBehaviour
    {
        public delegate void OnDoItChangedLanguage(ELanguageKind languageKind);

        [SerializeField]
        private GameObject prefabLanguageContent;
        [SerializeField]
        private Transform content;

        private List<LanguageContentControl> contentControls = new List<LanguageContentControl>();
        private ELanguageKind currentLanguageKind;
        private OnDoItChangedLanguage m_OnDoItChangedLanguage;
        private bool bInitalized;

        public void EventsInitalize(OnDoItChangedLanguage onDoItChangedLanguage)
        {
            m_OnDoItChangedLanguage = onDoItChangedLanguage;
        }   

        /// <summary>
        /// Runs only once; later calls neither rebuild the list nor change the current language.
        /// </summary>
        public void Initalize(ELanguageKind currentLanguageKind)
        {   
            if (true == bInitalized)
                return;
            
            bInitalized = true;
            this.currentLanguageKind = currentLanguageKind;

            foreach (var item in GameAssetsManager.Instance.GetLocalize().GetSupportedLanguages())
            {
                // Each entry is instantiated under the content transform and wired to
                // OnChangedLanguage.
                var instantiate = Instantiate(prefabLanguageContent, content);
                var languageContentControl = instantiate.GetComponent<LanguageContentControl>();
                languageContentControl.Initalize(item.LanguageName, item.Kind);
                languageContentControl.EventsInitalize(OnChangedLanguage);
                languageContentControl.Check(languageContentControl.LanguageKind == this.currentLanguageKind);
                contentControls.Add(languageContentControl);
            }
        }

        /// <summary>
        /// Clicking the language that is already selected does nothing. Otherwise every entry's
        /// check is recomputed so that only entries of the clicked kind stay checked, and then the
        /// callback, if set, receives the new kind.
        /// </summary>
        private void OnChangedLanguage(ELanguageKind kind)
        {
            if (currentLanguageKind != kind)
            {
                foreach (var item in contentControls)
                {
                    item.Check(item.LanguageKind == kind);
                }

                Debug.LogFormat("Language set is changed. {0} to {1}", currentLanguageKind, kind);
                currentLanguageKind = kind;
                m_OnDoItChangedLanguage?.Invoke(currentLanguageKind);
            }

        }
    }
}
