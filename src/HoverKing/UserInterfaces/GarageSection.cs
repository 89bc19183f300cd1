/*
 * A clickable tab in the garage, tagged with a SectionKind. It reports clicks to the callback
 * given in Initialize and swaps its Image sprite between normal and selected artwork. OnClicked
 * takes a BaseEventData, which matches an EventTrigger entry. Selected and UnSelected change only
 * this tab's sprite and IsSelected flag and do not touch other sections.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using GalroVan.Models;

namespace GalroVan.HoverKing.UserInterfaces
{
    // 트리거로 사용할 수도 있지만.. 그냥..
    [RequireComponent(typeof(Image))]
    public class GarageSection : MonoBehaviour
    {

        public delegate void OnDoItClickedGarageSection(GarageSection gs);

        public enum SectionKind
        {
            SectionKindDefault,

            // 호바
            SectionKindHovers,

            // 파츠
            SectionKindParts,

            // 색상
            SectionKindColors,

            // 스티커
            SectionKindItems
        }

        /// <summary>
        /// Kept in step with the sprite only by Selected and UnSelected; setting it directly does
        /// not change the image.
        /// </summary>
        public bool IsSelected { get; set; }

        public SectionKind Kind;
        [SerializeField]
        private Sprite m_NormalImage;
        [SerializeField]
        private Sprite m_SelectedImage;

        private OnDoItClickedGarageSection m_OnDoItClickedGarageSection;

        public void Initialize(OnDoItClickedGarageSection onDoItClickedGarageSection)
        {
            m_OnDoItClickedGarageSection = onDoItClickedGarageSection;
        }

        /// <summary>
        /// Without Initialize, a click is logged as an error and dropped rather than throwing.
        /// </summary>
        public void OnClicked(BaseEventData baseEventData)
        {
            if (null == m_OnDoItClickedGarageSection)
            {
                Debug.LogError("garageSection, OnDoItClickedGarageSection is not set.");
            }

            if (null == m_OnDoItClickedGarageSection)
            {
                return;
            }
            m_OnDoItClickedGarageSection(this);
        }

        public void Selected()
        {
            this.GetComponent<Image>().sprite = this.m_SelectedImage;
            this.IsSelected = true;

        }

        public void UnSelected()
        {
            this.GetComponent<Image>().sprite = this.m_NormalImage;
            this.IsSelected = false;
        }
    }
}
