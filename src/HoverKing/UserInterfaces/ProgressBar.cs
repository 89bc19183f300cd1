/*
 * Fill bar that eases toward a target: SetValue only stores the target, and each frame Update
 * moves fillAmount by a Time.deltaTime fraction of the remaining gap. At 60 fps that is about 1/60
 * of the distance per frame, so it approaches the value without jumping.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GalroVan.HoverKing.UserInterfaces
{
    public class ProgressBar : MonoBehaviour
    {
        #region -- Variables ---------------------------
        [SerializeField]
        Image m_ProgressImage = null;

        float m_ProgressValue = 0.0f;
        #endregion

        private void Start()
        {
            m_ProgressImage.fillAmount = 0.0f;
        }

        public void SetValue(float value)
        {
            m_ProgressValue = value;
        }

        private void Update()
        {
            m_ProgressImage.fillAmount = Mathf.Lerp(m_ProgressImage.fillAmount, m_ProgressValue, Time.deltaTime);
        }
    }
}
