/*
 * Paged content box with an extra cancel button. Initalize stores the cancel callback and adds the
 * cancel listener straight away, sets the cancel label and title, builds the pages, then calls the
 * base SetActivate. OnStarted, after the base start-up, checks the cancel fields and enables both
 * buttons. Cancel runs its callback and destroys the object at once, without going through
 * RemoveMessagebox.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GalroVan.HoverKing.UserInterfaces
{
	public class MessageBoxSelectionContent : MessageBoxContent
	{
        public delegate void OnDoItClickedCanceled();
        #region -- Variables ---------------------------
        [Header("Cancel buttons.")]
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

			// The cancel listener was added by Initalize.
			m_CanceledButton.interactable = true;

			ActivateConfirm(true);
		}
		#endregion

		public void Initalize(List<ContentManager.IContentArgment> argments, string titleText, string confirmtext, string canceltext, OnDoItClickedCanceled onClickedCanceled, OnDoItClickedConfirm onClickedConfirm)
		{
            m_OnDoItClickedCanceled = onClickedCanceled;
            m_CanceledButton.onClick.AddListener(OnClickedCanceled);

			m_CancelText.SetName(canceltext);

            SetTitle(titleText);
            SetActivate(argments);

			SetActivate(confirmtext, onClickedConfirm, 1.0f);
		}

		void OnClickedCanceled()
		{
            if(m_OnDoItClickedCanceled != null)
			    m_OnDoItClickedCanceled();

			Destroy(this.gameObject);
		}
	}
}
