/*
 * Sets the sibling Text to the localized string for a key. The serialized key is applied in Start,
 * and SetName or SetLocalizeName store a new key and apply it right away.
 */
using UnityEngine;
using UnityEngine.UI;
using GalroVan.HoverKing.Managers;

namespace GalroVan.HoverKing.UserInterfaces
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(Text))]
    public class LocalizeText : MonoBehaviour
    {
        [SerializeField]
        private string Name = string.Empty;

        private Text m_Text;

        /// <summary>
        /// Caches the required Text on first use, so SetName also works when called before Start.
        /// </summary>
        private Text CurrentText
        {
            get
            {
                if (null == m_Text)
                {
                    m_Text = GetComponent<Text>();
                }
                return m_Text;
            }
        }

        // Use this for initialization
        void Start()
        {
            SetName(Name);
        }

        public void SetName(string name)
        {
            Name = name;

            LocalizationText();
        }

        public void SetLocalizeName(string name)
        {
            SetName(name);
        }

        private void LocalizationText()
        {
            // A null or empty key leaves whatever text is already shown.
            if (string.IsNullOrEmpty(Name))
            {
                return;
            }
            this.CurrentText.text = GameAssetsManager.Instance.GetLocalize().Find(Name);
        }
    }
}
