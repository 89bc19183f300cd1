/*
 * Message box that pages through content built from argument objects. Initalize creates one page
 * per recognised argument under m_trContent, sets the title, then calls the base SetActivate. When
 * the base coroutine calls OnStarted, the pages are handed to the ContentManager on the same
 * object and the first is shown. Each confirm click disables the button and asks the manager for
 * the next page. While one remains, the confirm sound plays and the button returns when the switch
 * ends; on the last page the click closes the box.
 */
using System.Collections.Generic;
using UnityEngine;
using GalroVan.HoverKing.Managers;

namespace GalroVan.HoverKing.UserInterfaces
{
    public class MessageBoxContent : AbstractMessageBox
    {
        private ContentManager     m_Manager     = null;
        /// <summary>
        /// Resolved lazily with GetComponent, so a ContentManager has to sit on the same
        /// GameObject.
        /// </summary>
        private ContentManager     Manager { get { if(null == m_Manager) m_Manager = GetComponent<ContentManager>(); return m_Manager; } }
        [SerializeField] private RectTransform m_trContent = null;

        [Header("Contents")]
        [SerializeField] protected GameObject m_TextContentPrefab = null;
        [SerializeField] protected GameObject m_ResourceContentPrefab = null;

        [Header("Title")]
        [SerializeField] protected LocalizeText localizeText = null;
        [Header("Sounds")]
        [SerializeField] protected AudioClip audioClipAppear = null;
        [SerializeField] protected AudioClip audioClipConfirm = null;

        /// <summary>
        /// Filled by SetActivate before start-up; OnStarted passes each page to the manager in this
        /// order.
        /// </summary>
        List<AbstractContent> m_Contents = new List<AbstractContent>();

        protected override void OnStarted()
        {
            GameManager.Instance.PlayAudioEffect(audioClipAppear);
            base.OnStarted();
            foreach(AbstractContent content in m_Contents)
            {
                Manager.Add(content);
            }
            Manager.Complated();

            Debug.Log("OnStart Start.");
        }

        protected void SetTitle(string titleText)
        {
            localizeText.SetName(titleText);
        }
        public void Initalize(List<ContentManager.IContentArgment> contentArgments, string titleText, string confirmText, OnDoItClickedConfirm onDoItClickedConfirm)
        {
            SetActivate(contentArgments);
            SetTitle(titleText);
            base.SetActivate(confirmText, onDoItClickedConfirm, 1.0f);
        }
        protected void SetActivate(List<ContentManager.IContentArgment> contentArgments)
        {
            foreach(ContentManager.IContentArgment argment in contentArgments)
            {
                GameObject newObject = null;
                AbstractContent newContent = null;
                // Exact type match, so ResourceWithTextContentArgment or any subclass of these
                // types falls to the else branch.
                if (argment.GetType() == typeof(ContentManager.TextContentArgment))
                {
                    newObject = Instantiate(m_TextContentPrefab, m_trContent);
                    newContent = newObject.GetComponent<TextContent>();
                }
                else if (argment.GetType() == typeof(ContentManager.ResourceContentArgment))
                {
                    newObject = Instantiate(m_ResourceContentPrefab, m_trContent);
                    newContent = newObject.GetComponent<ResourceContent>();
                }
                else
                {
                    // An argument of another type builds no page.
                    Debug.LogError("UnRegister ContentArgments");
                    continue;
                }

                newContent.InitalizeArgment(argment);
                m_Contents.Add(newContent);
            }
        }

        protected override void OnClickedConfirm()
        {
            ActivateConfirm(false);

            // True means a page switch has started; the button stays disabled until
            // OnDoItComplatedNext re-enables it.
            if( Manager.Next(OnDoItComplatedNext) == true )
            {
                GameManager.Instance.PlayAudioEffect(audioClipConfirm);
                return;
            }

            ActivateConfirm(true);
            base.OnClickedConfirm();
        }

        void OnDoItComplatedNext()
        {
            ActivateConfirm(true);
        }
    }
}
