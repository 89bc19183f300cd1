/*
 * Drives one consumable slot button: it shows the equipped item's sprite and an animated count
 * label, and it hands clicks back to its owner with the item id. SetClicked must be called before
 * Equip, because Equip does nothing until a click callback is stored. Each Used call lowers the
 * count. At zero, Remove restores the empty look, disables the button, clears the id and drops the
 * equipped flag.
 */
namespace GalroVan.HoverKing.UserInterfaces
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.Events;

    using GalroVan.Models;
    using GalroVan.HoverKing.Managers;
    using GalroVan.HoverKing.Utils;

    [RequireComponent(typeof(Button), typeof(Image))]
    public abstract class ConsumeItemElement : MonoBehaviour
    {
        [SerializeField]
        private Text m_ItemCountText;
        protected int m_ConsumeItemId;
        protected int m_ConsumeItemCount;
        /// <summary>
        /// Sprite of the empty slot, put back by Remove.
        /// </summary>
        protected Sprite m_NormalImage;


        public delegate void OnDoClickedConsumeItem(int consumeItemId);
		private OnDoClickedConsumeItem m_OnDoItClickedConsumeItem;

        private bool m_bEquiped = false;
        private bool m_bInitalized = false;
        /// <summary>
        /// Realtime until which further clicks are ignored.
        /// </summary>
        private float m_LastClickedTime = 0.0f;


        public bool IsEquiped()
        {
            return m_bEquiped;
        }

        public int ConsumeItemId()
        {
            return m_ConsumeItemId;
        }

        public int ConsumeItemCount()
        {
            return m_ConsumeItemCount;
        }

        public void SetClicked(OnDoClickedConsumeItem onDoItClickedConsumeItem)
        {
            m_OnDoItClickedConsumeItem = onDoItClickedConsumeItem.Invoke;
        }   

        private void UpdateItemCountText(int count)
        {
            if(null == m_ItemCountText){
                Debug.LogError("ConsumeItemElement, ItemCountText is not set.");
                return;
            }

            // Zero clears the label. A positive count is counted up from 0 to the target over 0.6
            // s through iTween messages. A negative count leaves the label untouched.
            if (0 == count) {
                m_ItemCountText.text = string.Empty;
            }
            else if (0 < count) {
                var hash = iTween.Hash("from", 0, 
                                        "to", count,
                                        "time", 0.6f,
                                        "onUpdate", "OnUpdateItemCount", 
                                        "oncomplete", "OnCompletedItemCount");

                iTween.ValueTo(this.gameObject, hash);
            }
        }

        // iTween tweens the integer bounds as floats and sends a float.
        private void OnUpdateItemCount(float value)
        {
            int newCount = Mathf.RoundToInt(value);
            m_ItemCountText.text = newCount.ToString();
        }

        /// <summary>
        /// Runs when the count tween ends. By then Equip has stored the new count, so 150 ends as
        /// "99+" while 42 stays at the last tweened value.
        /// </summary>
        private void OnCompletedItemCount()
        {
            if (99 < m_ConsumeItemCount)
                m_ItemCountText.text = "99+";
        }

        /// <summary>
        /// Clears the label only for a slot that is not yet equipped, so an Equip that ran before
        /// Start keeps its count.
        /// </summary>
        private void Start()
        {
            if (!m_bEquiped)
                UpdateItemCountText(0);
        }

        public void Equip(int consumeItemId, int consumeItemCount)
        {   
            if (null == m_OnDoItClickedConsumeItem)
                return;

            // It shoud be created only when the first time.
            if (0 == m_ConsumeItemId)
                m_NormalImage = GetComponent<Image>().sprite;


            var button = GetComponent<Button>();
            button.interactable = true;

            // The listener is added only once per element, however many times the element is
            // equipped.
            if (!m_bInitalized)
            {
                m_bInitalized = true;
                button.onClick.AddListener(OnClicked);
            }
            
            // If the id is not found in the item assets, the current sprite stays.
            var consumeItemItem = GameAssetsManager.Instance.GetItems().FindItem(consumeItemId);
            if (null != consumeItemItem)
                GetComponent<Image>().sprite = ResourceLoader.GetSpriteFromSpriteAtlas(consumeItemItem);

            UpdateItemCountText(consumeItemCount);

            m_ConsumeItemId = consumeItemId;
            m_ConsumeItemCount = consumeItemCount;
            m_bEquiped = true;
        }

        public virtual void Used()
        {
            // A count of 1 drops to 0 and empties the slot; a count of 120 drops to 119 and shows
            // "99+" with no tween.
            m_ConsumeItemCount--;
            if (0 >= m_ConsumeItemCount) {
                Remove();
            }
            else
            {
                if (null != m_ItemCountText)
                    m_ItemCountText.text = m_ConsumeItemCount > 99 ? "99+" : m_ConsumeItemCount.ToString();
            }
        }

        protected void Remove()
        {
            GetComponent<Image>().sprite = m_NormalImage ;


            var button = GetComponent<Button>();
            button.interactable = false;

            // Only the id is cleared; m_ConsumeItemCount keeps its last value.
            m_ConsumeItemId = 0;

            UpdateItemCountText(0);
            m_bEquiped = false;
        }

        private void OnClicked()
        {   
            // Allows at most one click per realtime second, because each accepted click pushes the
            // gate one second ahead.
            if (m_LastClickedTime < Time.realtimeSinceStartup)
            {
                Debug.LogFormat("OnClicked ConsumeItem, consumeItemId : {0}, consumeItemCount : {1}", m_ConsumeItemId, m_ConsumeItemCount);
                m_LastClickedTime = Time.realtimeSinceStartup + 1.0f;
                m_OnDoItClickedConsumeItem.Invoke(ConsumeItemId());
            }



        }
    }
}
