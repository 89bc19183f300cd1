using UnityEngine;

namespace GalroVan.HoverKing.UserInterfaces
{
    /// <summary>
    /// Shows the selection frame over a garage tile or section while it is selected.
    /// </summary>
    public class SelectionImage : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_SelectionImage;

        public void Selected()
        {
            Show(true);
        }

        public void UnSelected()
        {
            Show(false);
        }

        private void Show(bool bSelected)
        {
            if (null != m_SelectionImage)
            {
                m_SelectionImage.SetActive(bSelected);
            }
        }
    }
}
