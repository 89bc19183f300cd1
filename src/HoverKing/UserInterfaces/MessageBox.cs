/*
 * Single-button message box with a plain text body. Initalize fills the text and hands the label
 * and callback to the base SetActivate. Once the base coroutine has seen that call, OnStarted
 * plays the appear sound and checks that the text field is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GalroVan.HoverKing.UserInterfaces
{
	public class MessageBox : AbstractMessageBox
    {
        #region -- Variables ---------------------------
        [Header("Content")]
        [SerializeField] protected Text m_Content = null;

        [Header("Sounds")]
        [SerializeField] protected AudioClip audioAppearSound = null;
        #endregion


        #region - Functions - from Unity -----------------
        protected override void OnStarted()
        {
            GameManager.Instance.PlayAudioEffect(audioAppearSound);

            if (null == m_Content)
                throw new UnityException("Content localizeText is not set.");
        }
        #endregion

        public void Initalize(string contentText, string confirmText, OnDoItClickedConfirm onDoItClickedConfirm)
        {
            m_Content.text = contentText;

            base.SetActivate(confirmText, onDoItClickedConfirm, 0.0f);
        }

        protected override void OnClickedConfirm()
        {
            base.OnClickedConfirm();
        }
    }
}
