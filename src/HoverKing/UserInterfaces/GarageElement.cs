/*
 * Drives one selectable tile for a GaragePurchaseItem. Initialize stores the item and a click
 * callback, shows the item's atlas sprite and, when a sell-count text is wired, the product's item
 * count. A tap on the button first marks the tile selected through the required SelectionImage,
 * then forwards the item and the tile to the callback. The owner toggles the owned and equipped
 * markers and the stack count, and these setters skip any marker or text left unassigned in the
 * inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using GalroVan.Models;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Utils;

namespace GalroVan.HoverKing.UserInterfaces
{
    [RequireComponent(typeof(SelectionImage))]
    public class GarageElement : MonoBehaviour
    {
        // 전체를 선택했을때 나오는 버튼.
        [SerializeField]
        private Button m_ButtonPosition;

        public Button ButtonPosition
        {
            get { return this.m_ButtonPosition; }
        }

        // 이미지 본체
        [SerializeField]
        private Image m_ContentImage;

        // 원하는 정보가 표시되는 오브젝트.
        [SerializeField]
        private GameObject m_OwnedGameObj;

        // 원하는 정보가 표시되는 오브젝트.
        [SerializeField]
        private GameObject m_EquipedGameObj;

        

        [SerializeField]
        private Text m_ItemCountText;

        [SerializeField]
        private Text m_SellItemCountText;

        private GaragePurchaseItem m_GaragePurchase;
        public GaragePurchaseItem GaragePurchase { get { return this.m_GaragePurchase; } }

        private OnDoClicked m_OnDoItClicked;
        /// <summary>
        /// Guards the one-time AddListener in Initialize and stays true for the life of the
        /// component.
        /// </summary>
        private bool m_bInitalized = false;

        /// <summary>
        /// Receives both the tile's item and the tile itself, so a handler can act on the data and
        /// on the exact tile that was tapped.
        /// </summary>
        public delegate void OnDoClicked(GaragePurchaseItem product, GarageElement element);

        /// <summary>
        /// The click listener is added only once, so initializing the same tile again does not fire
        /// the callback twice per tap.
        /// </summary>
        public void Initialize(GaragePurchaseItem garagePurchaseItem, OnDoClicked onDoItClicked, bool bNativeSize = false)
        {
            // 함수 포인트 저장.
            this.m_OnDoItClicked = onDoItClicked;

            // The item is stored before the sprite and product lookups because both read it.
            this.m_GaragePurchase = garagePurchaseItem;

            var sprite = ResourceLoader.GetSpriteFromSpriteAtlas(this.m_GaragePurchase);

            m_ContentImage.sprite = sprite;

            // With bNativeSize the image takes the sprite's own pixel size instead of its layout
            // size.
            if (bNativeSize)
            {
                m_ContentImage.SetNativeSize();
            }

            // Only the sell-count text is filled from product data here. If the product id is not
            // found, the text keeps its previous value.
            if (null != this.m_SellItemCountText)
            {
                var product = GameAssetsManager.Instance.GetProduct().FindProduct(this.GaragePurchase.ProductId);

                if (product != null)
                {
                    this.m_SellItemCountText.text = product.ItemCount.ToString();
                }
            }

            // 콜백을 만들고..
            if (!m_bInitalized)
            {
                m_bInitalized = true;
                m_ButtonPosition.onClick.AddListener(OnClickedElement);
            }
        }

        public void ChangeOwned(bool bOwned)
        {
            if (null == m_OwnedGameObj)
            {
                return;
            }

            m_OwnedGameObj.SetActive(bOwned);
        }

        /// <summary>
        /// Equipping also hides the owned marker, so the two markers are not shown together.
        /// Unequipping leaves the owned marker as it is: ChangeEquiped(false) only hides the
        /// equipped marker.
        /// </summary>
        public void ChangeEquiped(bool bEquiped)
        {
            if(bEquiped)
            {
                this.ChangeOwned(!bEquiped);
            }

            if (null == m_EquipedGameObj)
            {
                return;
            }

            m_EquipedGameObj.SetActive(bEquiped);
        }

        /// <summary>
        /// Zero or negative counts clear the text, and counts above 99 are capped for display. For
        /// example, 5 shows "5" and 150 shows "99+".
        /// </summary>
        public void ChangeItemCount(int itemCount)
        {
            if (null != m_ItemCountText)
            {
                if (itemCount <= 0)
                {
                    m_ItemCountText.text = string.Empty;
                }
                else
                {
                    m_ItemCountText.text = itemCount > 99 ? "99+" : itemCount.ToString();
                }
            }

        }

        /// <summary>
        /// Delegates the visual state to the SelectionImage required on this object. It does not
        /// deselect any other tile.
        /// </summary>
        public void Select(bool bSelect)
        {
            if (bSelect)
            {
                this.GetComponent<SelectionImage>().Selected();
            }
            else
            {
                this.GetComponent<SelectionImage>().UnSelected();
            }
        }

        // 클릭이 되었다.
        private void OnClickedElement()
        {
            // The tile selects itself even when no callback is set, and it does so before the
            // callback runs.
            this.Select(true);

            if (null == this.m_OnDoItClicked)
            {
                return;
            }

            this.m_OnDoItClicked(this.m_GaragePurchase, this);
        }
    }
}
