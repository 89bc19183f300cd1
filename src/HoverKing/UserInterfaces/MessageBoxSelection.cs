/*
 * Two-button message box. Initalize sets the cancel label and callback, disables both buttons,
 * then runs the MessageBox setup. The base coroutine later calls OnStarted, which checks the
 * cancel fields, wires and enables the cancel button, and enables confirm. Cancel runs its
 * callback and removes the box through RemoveMessagebox, so any removal delay applies. Unlike
 * confirm, it does not reset time scale or call OnRemoveMessageBox.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GalroVan.HoverKing.UserInterfaces
{
    public class MessageBoxSelection : MessageBox
    {
        public delegate void OnDoItClickedCanceled();
        #region -- Variables ---------------------------
        [SerializeField] private Button m_CanceledButton = null;

        [SerializeField] private LocalizeText m_CancelText = null;

        OnDoItClickedCanceled m_OnDoItClickedCanceled = null;
        #endregion

        #region - Functions - from Unity -----------------
        protected override void OnStarted()
        {
            base.OnStarted();

            if (null == m_CanceledButton)
                throw new UnityException("Cancel button is not set.");
            if (null == m_CancelText)
                throw new UnityException("Cancel localizeText is not set.");

            m_CanceledButton.onClick.AddListener(OnClickedCanceled);
            m_CanceledButton.interactable = true;

            base.ActivateConfirm(true);
        }
        #endregion

        public void Initalize(string contentText, string canceltext, string confirmtext, OnDoItClickedCanceled onClickedCanceled, OnDoItClickedConfirm onClickedConfirm)
        {
            m_CancelText.SetName(canceltext);
            m_OnDoItClickedCanceled = onClickedCanceled;

            m_CanceledButton.interactable = false;

            ActivateConfirm(false);
            Initalize(contentText, confirmtext, onClickedConfirm);
        }

        void OnClickedCanceled()
        {
            if (null != m_OnDoItClickedCanceled)
                m_OnDoItClickedCanceled();

            base.RemoveMessagebox();
        }
    }
}
