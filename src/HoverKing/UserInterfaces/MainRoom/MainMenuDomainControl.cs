/*
 * Drives the main-menu options panel. Initialize records whether a Cosmos connection is expected
 * and runs OnStart. OnStart logs unset references and closes the panel when a connection is
 * expected but no bearer gamer exists. Otherwise it wires the option toggles, the quality dropdown
 * and the language picker to handlers. The shadow, music, sound effect, quality and language
 * handlers write into GameManager.Instance.GameOptions and call RefreshGameOption. The graphic,
 * music and language toggles behave like tabs: opening one hides the other two panels and marks
 * their toggles unselected. Exit saves the configuration and destroys this object; two other
 * handlers open a support mail draft and the terms page.
 */
namespace GalroVan.HoverKing.UserInterfaces.MainRoom
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;

    using GalroVan.HoverKing.Backends;
    using GalroVan.HoverKing.Backends.Protocols.Cosmos;
    using GalroVan.HoverKing.Backends.Protocols.Games;
    using GalroVan.HoverKing.Managers;
    using GalroVan.HoverKing.Utils;

    public class MainMenuDomainControl : MonoBehaviour
    {
        /// <summary>
        /// Graphic
        /// </summary>
        [Header("Graphic")]
        [SerializeField]
        OptionDomainControl musicOptionDomainControl = null;

        /// <summary>
        /// Panel shown while its toggle is selected. It is hidden at start and whenever the graphic
        /// or language tab opens.
        /// </summary>
        [SerializeField]
        CanvasRenderer crMusic = null;

        /// <summary>
        /// Music
        /// </summary>
        [Header("Music")]
        [SerializeField]
        OptionDomainControl graphicOptionDomainControl = null;

        /// <summary>
        /// Panel shown while its toggle is selected. It is hidden at start and whenever the music
        /// or language tab opens.
        /// </summary>
        [SerializeField]
        CanvasRenderer crGraphic = null;

        /// <summary>
        /// Gamer
        /// </summary>
        [Header("Gamer")]
        [SerializeField]
        MenuGamerContentControl gamerContentControl = null;

        /// <summary>
        /// Language
        /// </summary>
        [Header("Language")]
        [SerializeField]
        OptionDomainControl languageOptionDomainControl = null;

        /// <summary>
        /// Language picker. It starts hidden, is shown by the language toggle, and reports a chosen
        /// language through OnDoItChangedLanguage.
        /// </summary>
        [SerializeField]
        LanguageDomainControl m_LanguageDomainControl = null;

        /// <summary>
        /// Sub Options.
        /// </summary>
        [Header("Sub Options")]
        [SerializeField]
        Dropdown qualities = null;

        [SerializeField]
        OptionDomainControl shadowOptionDomainControl = null;

        [SerializeField]
        OptionDomainControl soundOptionDomainControl = null;

        [SerializeField]
        OptionDomainControl soundEffectOptionDomainControl = null;

        /// <summary>
        /// Read only in OnStart, to decide whether a missing bearer gamer closes the panel.
        /// </summary>
        bool bConnectedCosmos;

        /// <summary>
        /// Holds the three tab toggles for DeActivatedAnotherOptions, filled by OnStart.
        /// </summary>
        List<OptionDomainControl> options = new List<OptionDomainControl>();

        public void Initialize(bool bConnectedCosmos = true)
        {
            this.bConnectedCosmos = bConnectedCosmos;

            OnStart();
            gamerContentControl.Initialize(bConnectedCosmos);
        }

        private void OnStart()
        {
            // A null configuration is only logged here; set-up continues.
            var configuration = GameManager.Instance.LoadConfiguration();
            if (configuration == null)
            {
                Debug.LogErrorFormat(string.Format("MainMenuDomainControl, Configuration is not loaded."));
            }

            // These checks log and carry on. The later set-up calls on these fields test for null
            // again.
            if (null == musicOptionDomainControl)
            {
                Debug.LogErrorFormat(string.Format("MainMenuDomainControl, Serializefield, Music button is not set."));
            }

            if (null == graphicOptionDomainControl)
            {
                Debug.LogErrorFormat(string.Format("MainMenuDomainControl, Serializefield, Graphic button is not set."));
            }

            if (null == languageOptionDomainControl)
            {
                Debug.LogErrorFormat(string.Format("MainMenuDomainControl, Serializefield, Language is not set."));
            }

            if (null == m_LanguageDomainControl)
            {
                Debug.LogErrorFormat(string.Format("MainMenuDomainControl, Serializefield, LanguagedomainControl is not set."));
            }

            var bearerGamer = GameManager.Instance.GetBearerGamer();
            // When a connection is expected but there is no bearer gamer, OnClickedExit saves the
            // configuration and destroys this object. The return then skips all the wiring below.
            if (bConnectedCosmos && bearerGamer == null)
            {
                OnClickedExit();
                return;
            }

            var clientConfiguration = GameManager.Instance.LoadConfiguration();
            var argment = clientConfiguration == null ? null : clientConfiguration.Argements;

            if (graphicOptionDomainControl != null)
            {
                // The three tab toggles always start unselected. The sub-option toggles further
                // down start from the saved GameOptions values.
                graphicOptionDomainControl.Initalize(false, OnClicked_Graphic);
            }

            if (musicOptionDomainControl != null)
            {
                musicOptionDomainControl.Initalize(false, OnClicked_Music);
            }

            if (languageOptionDomainControl != null)
            {
                languageOptionDomainControl.Initalize(false, OnDoItClicked_Language);
            }

            // The dropdown is rebuilt from the quality level names, so a dropdown index equals a
            // quality level. The current level is selected before the listener is added, so this
            // assignment does not reach OnValueChanged_Quality.
            qualities.options.Clear();
            qualities.AddOptions(QualitySettings.names.ToList());
            qualities.value = QualitySettings.GetQualityLevel();
            qualities.onValueChanged.AddListener(OnValueChanged_Quality);

            if (shadowOptionDomainControl != null)
            {
                shadowOptionDomainControl.Initalize(GameManager.Instance.GameOptions.IsShadow, OnDoItClickedShadow);
            }

            if (soundOptionDomainControl != null)
            {
                soundOptionDomainControl.Initalize(GameManager.Instance.GameOptions.IsOnMusic, OnDoItClickedMusic);
            }

            if (soundEffectOptionDomainControl != null)
            {
                soundEffectOptionDomainControl.Initalize(GameManager.Instance.GameOptions.IsOnSoundEffect, OnDoItClickedSoundEffect);
            }

            // Only the tab toggles go in this list; the shadow and sound toggles are not switched
            // by the tab logic.
            options.Add(graphicOptionDomainControl);
            options.Add(musicOptionDomainControl);
            options.Add(languageOptionDomainControl);

            // All three option panels start hidden, to match their unselected toggles.
            if (crGraphic != null)
            {
                crGraphic.gameObject.SetActive(false);
            }

            if (crMusic != null)
            {
                crMusic.gameObject.SetActive(false);
            }

            if (m_LanguageDomainControl != null)
            {
                m_LanguageDomainControl.gameObject.SetActive(false);
            }

            if (m_LanguageDomainControl != null)
            {
                m_LanguageDomainControl.EventsInitalize(OnDoItChangedLanguage);
            }
        }

        /// <summary>
        /// Walks the tab toggles, skipping the one just clicked, and sets each selected one to
        /// !bActivate. The callers only pass true, so every other open tab is marked unselected.
        /// ChangeToggleName does not invoke the toggle's callback, so the other tabs' handlers do
        /// not run.
        /// </summary>
        private void DeActivatedAnotherOptions(OptionDomainControl optionDomainControl, bool bActivate)
        {
            foreach (var item in options)
            {
                if (item == optionDomainControl)
                {
                    continue;
                }

                if (item.IsActivated())
                {
                    item.ChangeToggleName(!bActivate);
                }
            }
        }

        /// <summary>
        /// The sub-option handlers store the new state in GameOptions and ask GameManager to apply
        /// it. Saving the configuration happens in OnClickedExit, not here.
        /// </summary>
        private void OnDoItClickedShadow(bool bSelected)
        {
            GameManager.Instance.GameOptions.IsShadow = bSelected;
            GameManager.Instance.RefreshGameOption();
        }

        private void OnDoItClickedMusic(bool bSelected)
        {
            GameManager.Instance.GameOptions.IsOnMusic = bSelected;
            GameManager.Instance.RefreshGameOption();
        }

        private void OnDoItClickedSoundEffect(bool bSelected)
        {
            GameManager.Instance.GameOptions.IsOnSoundEffect = bSelected;
            GameManager.Instance.RefreshGameOption();
        }

        private void OnDoItChangedLanguage(ELanguageKind languageKind)
        {
            GameManager.Instance.GameOptions.LanguageKind = languageKind;
            GameManager.Instance.RefreshGameOption();
        }

        /// <summary>
        /// 품질 변경 이벤트
        /// </summary>
        /// <param name="value"></param>
        public void OnValueChanged_Quality(int value)
        {
            // Choosing the level that is already active does nothing. Otherwise dropdown index 2,
            // for example, stores quality level 2 in GameOptions.Quality, and RefreshGameOption
            // applies it.
            if (QualitySettings.GetQualityLevel() == value)
            {
                return;
            }

            // 변경
            GameManager.Instance.GameOptions.Quality = value;
            GameManager.Instance.RefreshGameOption();
        }

        private void OnDoItClicked_Language(bool bActivated)
        {
            Debug.Log(string.Format("MainMenuDomainControl, Language is Activated : {0}", bActivated));

            // The picker is loaded with the saved language each time it opens, so it shows the
            // current choice.
            if (bActivated)
            {
                if (m_LanguageDomainControl != null)
                {
                    m_LanguageDomainControl.Initalize(GameManager.Instance.GameOptions.LanguageKind);
                }
            }

            if (m_LanguageDomainControl != null)
            {
                m_LanguageDomainControl.gameObject.SetActive(bActivated);
            }

            // Closing a tab only hides its own panel. Opening one also hides the other two panels
            // and marks their toggles unselected.
            if (bActivated)
            {
                if (crGraphic != null)
                {
                    crGraphic.gameObject.SetActive(!bActivated);
                }

                if (crMusic != null)
                {
                    crMusic.gameObject.SetActive(!bActivated);
                }

                DeActivatedAnotherOptions(languageOptionDomainControl, bActivated);
            }
        }

        private void OnClicked_Music(bool bActivated)
        {
            Debug.Log(string.Format("MainMenuDomainControl, Music is Activated : {0}", bActivated));

            if (crMusic != null)
            {
                crMusic.gameObject.SetActive(bActivated);
            }

            if (bActivated)
            {
                if (crGraphic != null)
                {
                    crGraphic.gameObject.SetActive(!bActivated);
                }

                if (m_LanguageDomainControl != null)
                {
                    m_LanguageDomainControl.gameObject.SetActive(!bActivated);
                }

                DeActivatedAnotherOptions(musicOptionDomainControl, bActivated);
            }
        }

        private void OnClicked_Graphic(bool bActivated)
        {
            Debug.Log(string.Format("MainMenuDomainControl, Graphic is Activated : {0}", bActivated));

            if (crGraphic != null)
            {
                crGraphic.gameObject.SetActive(bActivated);
            }

            if (bActivated)
            {
                if (crMusic != null)
                {
                    crMusic.gameObject.SetActive(!bActivated);
                }

                if (m_LanguageDomainControl != null)
                {
                    m_LanguageDomainControl.gameObject.SetActive(!bActivated);
                }

                DeActivatedAnotherOptions(graphicOptionDomainControl, bActivated);
            }
        }

        /// <summary>
        /// Exit
        /// </summary>
        public void OnClickedExit()
        {
            // 게임 환경 변수 저장 
            GameManager.Instance.SaveConfiguration();

            Destroy(gameObject);
        }

        /// <summary>
        /// 도움 및 문의.
        /// </summary>
        public void OnClicked_HelpAndSupport()
        {
            // Stays empty when Firebase reports no login, so the mail body then carries a blank Id
            // line.
            string gamerId = string.Empty;
            if (AuthorizationServices.Instance?.IsLogginedFirebase() == true)
            {
                gamerId = AuthorizationServices.Instance.GetAuth().CurrentUser.UserId;
            }

            string support = "support@studio.example";
            // Subject and body are escaped so they survive as query values in the mailto URI. The
            // body carries the device model, OS, app version and user id.
            string subject = EscapeURL("[HOVERKING] Need support.");

            string body = EscapeURL(""
                + "I need your help\n\n"
                + "-------------Do not remove this line ---------------\n"
                + string.Format("Device Model : {0}\n", SystemInfo.deviceModel)
                + string.Format("Device OS : {0}\n", SystemInfo.operatingSystem)
                + string.Format("Version : {0}\n", Application.version)
                + string.Format("Id : {0}\n", gamerId)
                + "-------------Do not remove this line ---------------\n"
            );

            Application.OpenURL(string.Format("mailto:{0}?subject={1}&body={2}", support, subject, body));
        }

        private string EscapeURL(string url)
        {
            return WWW.EscapeURL(url).Replace("+", "%20");
        }

        /// <summary>
        /// 게임 이용 약관.
        /// </summary>
        public void OnClicked_TermsOfService()
        {
            Application.OpenURL("https://www.studio.example/policies");
        }
    }
}
