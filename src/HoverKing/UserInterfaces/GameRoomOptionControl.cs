/*
 * Hooks the resume and out buttons to the caller's callbacks and makes both clickable. Each
 * Initialize call adds the listeners again rather than replacing them.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GalroVan.HoverKing.UserInterfaces
{
    public class GameRoomOptionControl : MonoBehaviour
    {
        [SerializeField]
        private Button m_Resume = null;
        [SerializeField]
        private Button m_Out = null;

        public void Initialize(UnityAction onDoClickedResume, UnityAction onDoClickedOut)
        {
            m_Resume.onClick.AddListener(onDoClickedResume);
            m_Out.onClick.AddListener(onDoClickedOut);

            m_Resume.interactable = true;
            m_Out.interactable = true;
        }
    }
}
