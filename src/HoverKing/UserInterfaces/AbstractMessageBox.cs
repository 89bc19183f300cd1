/*
 * Base for dialogs with one confirm button. On Start it checks that the button is assigned, pops
 * the content in with an elastic scale tween, and starts a coroutine that waits one physics step
 * at a time until a subclass has called SetActivate. SetActivate stores the callback, sets the
 * label and disables the button. The coroutine then wires the click, enables the button and calls
 * the OnStarted hook. A click resets time scale to 1, runs the removal hook and the callback, then
 * destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GalroVan.HoverKing.UserInterfaces
{
    public abstract class AbstractMessageBox : MonoBehaviour
    {
        #region -- Variables - Delgate -----------------

        public delegate void OnDoItClickedConfirm();
		#endregion
		#region -- Variables ---------------------------

		[Header("Buttons")]
		[SerializeField] private Button m_ConformButton = null;

        [SerializeField] private LocalizeText m_ConfirmText = null;

        [Header("Content")]
        [SerializeField] protected GameObject m_ContentMessageBox = null;

        private bool m_bActivate = false;

        OnDoItClickedConfirm m_OnDoItClickedConfirm = null;
		#endregion


		#region - Functions - from Unity -----------------
		protected virtual void OnStarted() { }
		private void Start()
		{
			if (null == m_ConformButton)
				throw new UnityException("Confirm button is not set.");

			iTween.ScaleFrom(m_ContentMessageBox, iTween.Hash(
				"scale", Vector3.zero,
				"time", 1.0f,
				"easetype", iTween.EaseType.easeOutElastic));

			StartCoroutine(DoItActivate());
		}
		#endregion

		protected void SetActivate(string confirmText, OnDoItClickedConfirm onDoItClickedConfirm, float timeScale)
		{
			ActivateConfirm(false);

			m_OnDoItClickedConfirm = onDoItClickedConfirm;
			m_ConfirmText.SetName(confirmText);

			m_bActivate = true;
		}

        protected void ActivateConfirm(bool bActivated)
		{
			m_ConformButton.interactable = bActivated;
		}

		protected virtual void OnRemoveMessageBox() { }
		protected virtual float GetRemoveDelaySeconds() { return 0.0f; }
		protected virtual void OnClickedConfirm()
		{
			Time.timeScale = 1.0f;

			OnRemoveMessageBox();

			if (null != m_OnDoItClickedConfirm)
				m_OnDoItClickedConfirm();

			RemoveMessagebox();
		}
		protected void RemoveMessagebox()
		{
			// A positive delay keeps the object alive for that many seconds; zero or negative
			// destroys it at the end of this frame.
			if (0.0f < GetRemoveDelaySeconds())
				Destroy(this.gameObject, GetRemoveDelaySeconds());
			else
              Destroy(this.gameObject);
		}

		System.Collections.IEnumerator DoItActivate()
		{
			// SetActivate may run before or after Start; polling the flag means the click listener
			// is only added once the callback is stored.
			while (false == m_bActivate)
				yield return new WaitForFixedUpdate();

			m_ConformButton.onClick.AddListener(OnClickedConfirm);
			ActivateConfirm(true);

			OnStarted();
		}
	}
}
