/*
 * Runs the garage screen. Section tabs choose which catalog (hovers, parts, colors or consumable
 * items) is laid out as selectable elements in a scroll view. Picking an element previews it on a
 * 3D model and recomputes which purchase, item purchase and equip buttons show. Purchase and equip
 * actions send requests through GameManager and its Cosmos client; each response handler updates
 * the owner's inventory flags, rebuilds the equip list, redraws the current section and recomputes
 * the buttons. Shared state is the current section, the selected garage purchase id, the previewed
 * hover id and bDrawComplated, which blocks new picks until the previous preview finishes. A
 * coroutine started in DoStart steers the preview model every frame from touch input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GalroVan.HoverKing;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using static GalroVan.HoverKing.Backends.CosmosClient;
using GalroVan.HoverKing.Backends;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.UserInterfaces;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.Models;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Utils;
using GalroVan.HoverKing.Backends.Protocols.Games;

namespace GalroVan.HoverKing.Scenes
{
    /// <summary>
    /// Scene controller for the garage; subclasses can change startup, sort order, back navigation
    /// and post-purchase or post-equip behaviour through the virtual methods.
    /// </summary>
    public class GarageRoomControl : SceneControl
    {
        [SerializeField]
        protected Button m_BackButton;

        /// <summary>
        /// Tab buttons; each is wired to OnClickedSection in DoStart, and the first of kind
        /// SectionKindHovers is selected at startup.
        /// </summary>
        [SerializeField]
        protected List<GarageSection> m_GarageSections;

        [SerializeField]
        protected ResizeScrollRectContent m_ResizeScrollContent;

        [SerializeField]
        protected GameObject m_HoverPrefab;

        [SerializeField]
        protected GameObject m_PartPrefab;

        [SerializeField]
        protected GameObject m_ColorPrefab;

        [SerializeField]
        protected GameObject m_ConsumeItemPrefab;

        [Header("Side bar")]
        [SerializeField]
        protected GameObject m_Attribute;

        [SerializeField]
        protected GameObject m_ItemsAttribute;

        /// <summary>
        /// Slot strip of equipped consumables; clicking a filled slot sends an unequip request, and
        /// GetOrdereds supplies the slot used when equipping.
        /// </summary>
        [SerializeField]
        protected OwnedConsumeItemControl m_OwnedConsumeItemControl;

        [Header("Purchase & Equip")]
        [SerializeField]
        protected ItemPurchaseControl m_ItemPurchaseControl;

        /// <summary>
        /// General purchase button; it also carries an InGamePayment component that
        /// OnClickedElement re-initializes for each selection.
        /// </summary>
        [SerializeField]
        protected GameObject m_Purchase;

        /// <summary>
        /// Purchase button used for consumable items in place of m_Purchase.
        /// </summary>
        [SerializeField]
        protected GameObject m_ItemPurchase;

        /// <summary>
        /// Equip button, shown only when the selected entry is owned but not yet equipped.
        /// </summary>
        [SerializeField]
        protected GameObject m_Equiped;

        [Header("Model Location")]
        [SerializeField]
        private GameObject m_ModelLocation;

        [Header("Sounds")]
        [SerializeField]
        private AudioClip audioButtonPressed;

        private AudioSource audioSource;

        protected enum SectionKind { Default, Hover, Part, Item };

        [Serializable]
        protected struct SelectionElement
        {
            public SectionKind kind;

            public int selectionId;
        }

        /// <summary>
        /// Section being shown; it starts at the enum's default value, and OnClickedSection ignores
        /// a click on the kind already stored here.
        /// </summary>
        private GarageSection.SectionKind m_Current;

        /// <summary>
        /// Upper bound for selectable tabs: OnClickedSection ignores any kind whose enum value is
        /// greater than this, so the enum's member order matters. ActivateSections changes it.
        /// </summary>
        private GarageSection.SectionKind m_ActivatedSection = GarageSection.SectionKind.SectionKindItems;

        /// <summary>
        /// Element last picked in the list; redraws compare against it to restore the highlight, a
        /// section change clears it, and DrawMyInventories auto-selects only while it is null.
        /// </summary>
        private GarageElement m_SelectedElement = null;

        /// <summary>
        /// True while a pointer is held or dragged on the preview panel; DoItHoverSteer reads it
        /// every frame.
        /// </summary>
        private bool bPress = false;

        /// <summary>
        /// Instantiated preview model; DrawHover destroys and replaces it, and it is null while a
        /// new model is loading.
        /// </summary>
        private HoverControlUnit m_ControlUnit = null;

        /// <summary>
        /// Hover whose preview is loaded. It is set only after the model finishes loading, it
        /// filters the parts and colors lists, and a value of 0 or less keeps the Parts and Colors
        /// tabs from opening.
        /// </summary>
        private int m_CurrentHoverId = 0;

        /// <summary>
        /// ID of the selected garage purchase entry; 0 or less means nothing is selected, and
        /// CalculateEquipOrPurchase then hides every button.
        /// </summary>
        private int m_CurrentGaragePurchaseId = 0;

        private List<GarageElement> m_Elements = new List<GarageElement>();

        /// <summary>
        /// Last pointer position on the preview panel; compared against the screen centre to choose
        /// the steer direction.
        /// </summary>
        private Vector2 m_TouchPosition = Vector2.zero;

        /// <summary>
        /// False from the moment an element is clicked until its preview is drawn; OnClickedElement
        /// drops clicks while it is false, so every path out of OnDoItComplatedElement has to set
        /// it back to true.
        /// </summary>
        private bool bDrawComplated = true;

        /// <summary>
        /// Consumable content id mapped to every garage purchase entry that sells it, in catalog
        /// order. DrawConsumeItems fills it lazily, and OnClickedConsumeItemPurchase hands a whole
        /// group to the item purchase dialog.
        /// </summary>
        Dictionary<int, List<GaragePurchaseItem>> m_ItemsContentId = new Dictionary<int, List<GaragePurchaseItem>>();

        /// <summary>
        /// Startup order: hide the item purchase dialog and find the AudioSource first. Without an
        /// owner gamer the method returns before any listener, section or coroutine is set up.
        /// </summary>
        protected override void DoStart()
        {
            m_ItemPurchaseControl.gameObject.SetActive(false);
            audioSource = GetComponent<AudioSource>();

            OwnerGamer ownerGamer = GameManager.Instance.GetOwnerGamer();
            if (null == ownerGamer)
            {
                return;
            }

            if (null != m_BackButton)
            {
                m_BackButton.onClick.AddListener(OnClickedBackButton);
            }

            foreach (GarageSection ms in m_GarageSections)
            {
                // Sections get their click callback before one of them is selected below, so they
                // can route later clicks.
                ms.Initialize(OnClickedSection);
            }

            // 옵션창이 생성되지 않는 버그
            foreach (GarageSection gs in m_GarageSections)
            {
                // Only the first hover-kind section is clicked. That draws the hover list, so
                // OnStarted can auto-select the owner's hover from the elements it created.
                if (gs.Kind != GarageSection.SectionKind.SectionKindHovers)
                {
                    continue;
                }

                OnClickedSection(gs);
                break;
            }

            // Slot clicks arrive in OnClickedOwnedConsumeItem, which always requests an unequip.
            m_OwnedConsumeItemControl.Register(OnClickedOwnedConsumeItem);

            // All action buttons start hidden until an element is selected.
            m_Purchase.SetActive(false);
            m_ItemPurchase.SetActive(false);
            m_Equiped.SetActive(false);


            // The coroutine loops forever, so it runs for as long as this component is active.
            StartCoroutine(DoItHoverSteer());

            // Runs last so the sections, lists and buttons exist before the owner's inventory is
            // drawn into them.
            OnStarted();
        }

        /// <summary>
        /// The clip is played through GameManager, but only when this object has its own
        /// AudioSource; without one every button is silent.
        /// </summary>
        protected void PlayButtonSound()
        {
            if (null == audioSource)
            {
                return;
            }

            GameManager.Instance.PlayAudioEffect(audioButtonPressed);
        }

        /// <summary>
        /// Default startup step: select the owner's hover and fill the equipped consumable slots.
        /// It does nothing when there is no owner gamer.
        /// </summary>
        protected virtual void OnStarted()
        {
            OwnerGamer ownerGamer = GameManager.Instance.GetOwnerGamer();
            if (null == ownerGamer)
            {
                return;
            }

            DrawMyInventories(ownerGamer);
        }

        /// <summary>
        /// Sort direction for the hover list by the Ordered field; false here means ascending.
        /// </summary>
        protected virtual bool IsDescend()
        {
            return false;
        }

        /// <summary>
        /// Purchase response. The nested callbacks make sure MakePurchased and the inventory
        /// refresh have both finished before anything is redrawn. A null message is logged and
        /// ignored.
        /// </summary>
        private void OnDoItResponsePurchase(GaragePurchaseMessage message)
        {
            if (null == message)
            {
                Debug.LogError($"GarageRoomControl, message is null.");
                return;
            }

            GameManager.Instance.MakePurchased(message.Purchased, () =>
            {
                GameManager.Instance.RequestInventories(() =>
                {
                    // OnComplatedPurchase runs once per product in the purchase, so a bundle of
                    // three products triggers three calls.
                    foreach (int productId in message.Purchased.ProductIds)
                    {
                        OnComplatedPurchase(GameAssetsManager.Instance.GetProduct().FindProduct(productId));
                    }


                    // Checked for exact equality, so the achievement call is made on any purchase
                    // after which the owner holds exactly three hovers.
                    if (3 == GameManager.Instance.GetOwnerGamer().Inventories.Hovers.Count)
                    {
                        SocialAchievements.ComplatedArchievement("ACHIEVEMENT_ID_PLACEHOLDER", 100.0f);
                    }

                    DrawCurrentSection();

                    CalculateEquipOrPurchase();
                });
            });
        }

        /// <summary>
        /// Equip-part response. It clears the equip flag of each replaced part, sets the flag of
        /// the new part, rebuilds the equip list and repaints the preview. Replaced parts missing
        /// from the inventory are logged and skipped.
        /// </summary>
        private void OnDoItResponseEquipPart(EquipPartMessage message)
        {
            if (null == message)
            {
                Debug.LogError($"OnDoItResponseEquipPart message is empty.");

                return;
            }

            foreach (var partId in message.UnEquipPartIds)
            {
                var part = GameManager.Instance.GetOwnerGamer().FindPart(partId);

                if (null == part)
                {
                    Debug.LogError($"GarageRoomControl, Unequip Part in Inventories was not found. Part Id : {partId}");
                    continue;
                }
                part.Equiped = false;
            }

            // If the equipped part itself is missing, the method returns here. The flags cleared
            // above stay cleared, but the equip list is not rebuilt and nothing is redrawn.
            var equipPart = GameManager.Instance.GetOwnerGamer().FindPart(message.PartId);
            if (null == equipPart)
            {
                Debug.LogError($"GarageRoomControl, Equip Part in Inventories was not found. Part Id : {message.PartId}");
                return;
            }

            // Second pass over every inventory part, matched by ItemId, so each entry sharing an
            // id gets the new flag, not only the one FindPart returned.
            foreach (var part in GameManager.Instance.GetOwnerGamer().Inventories.Parts)
            {

                if (message.UnEquipPartIds.ToList().Exists(x => x == part.ItemId))
                {
                    part.Equiped = false;
                }

                if (part.ItemId == message.PartId)
                {
                    part.Equiped = true;
                }
            }

            // Must run after the flags are set, because the preview Draw call below and later
            // ownership checks read the rebuilt equip list.
            GameManager.Instance.GetOwnerGamer().MakeEquipList();

            // The preview is repainted only if a model is loaded; otherwise the next DrawHover
            // applies the list when it finishes.
            if (null != m_ControlUnit?.Hover)
            {
                m_ControlUnit.Hover.Draw(GameManager.Instance.GetOwnerGamer().GetEquipManager().GetEquipList());
            }

            DrawCurrentSection();
            CalculateEquipOrPurchase();
        }

        /// <summary>
        /// Equip-hover response. It marks exactly the hover whose ItemUid matches as equipped and
        /// clears the equip flag of every part in the inventory, then rebuilds the equip list.
        /// </summary>
        private void OnDoItResponseEquipHover(EquipHoverMessage message)
        {
            if (null == message)
            {
                Debug.LogErrorFormat("GarageRoomControl, EquipHover Error.");

                return;
            }

            foreach (var h in GameManager.Instance.GetOwnerGamer().Inventories.Hovers)
            {
                h.Equiped = (message.HoverUid == h.ItemUid) ? true : false;
            }

            foreach (var p in GameManager.Instance.GetOwnerGamer().Inventories.Parts)
            {
                p.Equiped = false;
            }

            GameManager.Instance.GetOwnerGamer().MakeEquipList();

            CalculateEquipOrPurchase();

            DrawCurrentSection();
            // Subclass hook, passed the hover id from the response.
            OnComplatedEquipedHover(message.HoverId);
        }

        /// <summary>
        /// Equip or unequip response for a consumable. The log uses ?. because it runs before the
        /// null check.
        /// </summary>
        private void OnDoItResponseEquipConsumeItem(EquipConsumeItemMessage message)
        {
            Debug.Log($"GarageRoomControl, ResponseEquipConsumeItem, ConsumeItemId : {message?.ConsumeId}, ConsumeItemUid : {message?.ConsumeItemUid}, Equip{message?.Equiped}");

            if (null == message)
            {
                Debug.LogError($"GarageRoomControl, OnDoItResponseEquipConsumeItem is failed.");

                return;
            }

            // Looked up by the unique ItemUid, so the exact stack from the request is updated even
            // if several stacks share an item id.
            var equipedConsumeItem = GameManager.Instance.GetOwnerGamer().FindConsumeItem(message.ConsumeItemUid);
            if (null == equipedConsumeItem)
            {
                Debug.LogError($"Consume item is not found, ConsumeItem Id : { message.ConsumeItemCount}");

                return;
            }

            // The server's count, slot order and equip state overwrite the local copy before the
            // owner's equip bookkeeping is updated with the displaced item's uid.
            equipedConsumeItem.ItemCount = message.ConsumeItemCount;
            equipedConsumeItem.Ordered = message.Ordered;
            equipedConsumeItem.Equiped = message.Equiped;

            GameManager.Instance.GetOwnerGamer().EquipedConsumeItem(equipedConsumeItem, message.UnEquipedConsumeItemUid);

            // Equiped decides which slot-strip call runs, so this one handler serves both equip
            // requests and slot-click unequip requests.
            if (true == equipedConsumeItem.Equiped)
            {
                m_OwnedConsumeItemControl.Equip(equipedConsumeItem);
            }
            else
            {
                m_OwnedConsumeItemControl.UnEquip(equipedConsumeItem);
            }

            CalculateEquipOrPurchase();

            OnComplatedEquipedConsumeItem(equipedConsumeItem.ItemId);
        }

        /// <summary>
        /// Replaces the preview with the given hover. The old model is destroyed at once, and the
        /// new one arrives in the loader callback. Until then m_ControlUnit is null, steering idles
        /// and DrawPart has nothing to draw on.
        /// </summary>
        private void DrawHover(int hoverId)
        {
            if (m_ControlUnit)
            {
                Destroy(m_ControlUnit.gameObject);
                m_ControlUnit = null;
            }

            ResourceLoader.RequestDrawHover(hoverId, (GameObject asset) =>
            {
                var unit = GameObject.Instantiate(asset, m_ModelLocation.transform);
                m_ControlUnit = unit.GetComponent<HoverControlUnit>();
                unit.transform.SetPositionAndRotation(m_ModelLocation.transform.position, m_ModelLocation.transform.rotation);

                // The previewed hover id changes only once the model exists, so the parts and
                // colors lists keep the old hover until loading completes.
                m_CurrentHoverId = hoverId;

                // Owned equipment is drawn only when previewing the owner's current hover; any
                // other hover shows without the owner's parts.
                if (GameManager.Instance.GetOwnerGamer().CurrentHoverId == m_CurrentHoverId)
                {
                    m_ControlUnit.Hover.Draw(GameManager.Instance.GetOwnerGamer().GetEquipManager().GetEquipList());
                }

                CalculateEquipOrPurchase();

                // Releases the click lock taken in OnClickedElement; this is the only place the
                // hover path releases it.
                bDrawComplated = true;
            });
        }

        /// <summary>
        /// Previews one part on the loaded model. With no model it only releases the click lock,
        /// leaving the buttons as they were.
        /// </summary>
        private void DrawPart(int partId)
        {
            if (null == m_ControlUnit)
            {
                bDrawComplated = true;

                return;
            }

            Hover hover = m_ControlUnit.Hover.GetComponent<Hover>();
            if (null != hover)
            {
                // The part id is passed with true to the model's Hover component, which draws that
                // part on the preview.
                hover.DrawPart(partId, true);
            }

            CalculateEquipOrPurchase();

            bDrawComplated = true;
        }

        /// <summary>
        /// Consumables have no model preview, so this only refreshes the buttons and releases the
        /// click lock.
        /// </summary>
        private void DrawConsumeItem(int consumeItemId, GarageElement element)
        {
            CalculateEquipOrPurchase();

            bDrawComplated = true;
        }

        /// <summary>
        /// Drag keeps steering live by storing the pointer's current position each time the event
        /// fires.
        /// </summary>
        public void EventTriggerDragHoverPanel(BaseEventData eventData)
        {
            PointerEventData pointerEventData = eventData as PointerEventData;
            m_TouchPosition = pointerEventData.position;
            bPress = true;

            Debug.Log("Touch drag. Width : " + Screen.width + " Current X : " + pointerEventData.position.x);
        }

        /// <summary>
        /// Press-down stores pressPosition, the point where the touch started.
        /// </summary>
        public void EnentTriggerPointerDownHoverPanel(BaseEventData eventData)
        {
            PointerEventData pointerEventData = eventData as PointerEventData;

            m_TouchPosition = pointerEventData.pressPosition;
            bPress = true;

            Debug.Log("Touch down. Width : " + Screen.width + " Current X : " + pointerEventData.position.x);
        }

        /// <summary>
        /// Release clears bPress. The stored position no longer matters, because the steering loop
        /// checks bPress first.
        /// </summary>
        public void EnentTriggerPointerUpHoverPanel(BaseEventData eventData)
        {
            PointerEventData pointerEventData = eventData as PointerEventData;

            bPress = false;
            m_TouchPosition = pointerEventData.pressPosition;

            Debug.Log("Touch up. Width : " + Screen.width + " Current X : " + pointerEventData.position.x);
        }

        /// <summary>
        /// Every frame: with no press, steer is 0; while pressed, a touch right of centre steers -1
        /// and a touch at or left of centre steers +1. Example: width 1080 gives centre 540, so x =
        /// 700 steers -1 and x = 540 steers +1. Integer division makes a width of 1081 also give
        /// centre 540.
        /// </summary>
        private IEnumerator DoItHoverSteer()
        {
            while (true)
            {
                if (null != m_ControlUnit)
                {
                    if (false == bPress)
                    {
                        m_ControlUnit.Parent.SetSteer(0);
                    }
                    else
                    {
                        int center = Screen.width / 2;

                        m_ControlUnit.Parent.SetSteer(center < m_TouchPosition.x ? -1 : 1);

                        Debug.Log("Press : " + m_TouchPosition.ToString());
                    }
                }

                yield return null;
            }
        }

        private void DrawHovers(bool bDescend)
        {
            // The element list is emptied first; the creation callback below adds the new elements
            // back one by one.
            m_Elements.Clear();

            OwnerGamer ownerGamer = GameManager.Instance.GetOwnerGamer();
            if (null == ownerGamer)
            {
                return;
            }

            List<GaragePurchaseItem> garagePurchases = GameAssetsManager.Instance.GetGaragePurchase().GetHovers();

            // On an empty catalog or a missing owner the method returns before rebuilding the
            // scroll content, leaving m_Elements empty.
            if (null == garagePurchases || 0 >= garagePurchases.Count)
            {
                Debug.LogErrorFormat("GarageRoomControl, Hover Count is empty.");
                return;
            }

            // LINQ OrderBy and OrderByDescending are stable, so entries with equal Ordered values
            // keep their catalog order.
            garagePurchases = bDescend ? garagePurchases.OrderByDescending(item => item.Ordered).ToList() : garagePurchases.OrderBy(item => item.Ordered).ToList();

            // The callback receives each created object and its index into the sorted
            // garagePurchases list.
            ResizeScrollRectContent.MakeGarageContents(garagePurchases.Count, m_ResizeScrollContent, m_HoverPrefab, 0, (GameObject createdObj, int index) =>
            {
                var garagePurchase = garagePurchases[index];
                if (null == garagePurchase)
                {
                    throw new UnityException($"Hover Count : {garagePurchases.Count}, HoverProduct is not found. Index : {index}");
                }

                GarageElement element = createdObj.GetComponent<GarageElement>();
                if (null != element)
                {
                    element.Initialize(garagePurchase, OnClickedElement, false);

                    SelectionImage selectionImage = element.GetComponent<SelectionImage>();
                    if (null == selectionImage)
                    {
                        Debug.LogError("GarageRoomControl, Element have not SelectionImage.");
                    }

                    var product = GameAssetsManager.Instance.GetProduct().FindProduct(garagePurchase.ProductId);
                    if (null != product)
                    {
                        // The highlight follows the previewed hover, while the equipped mark
                        // follows the owner's current hover. Example: previewing hover 5 while
                        // hover 2 is equipped highlights 5 and marks 2 as equipped.
                        if (m_CurrentHoverId == product.ContentId)
                        {
                            selectionImage.Selected();
                        }
                        else
                        {
                            selectionImage.UnSelected();
                        }

                        element.ChangeOwned(GameManager.Instance.GetOwnerGamer().HasHover(product.ContentId));
                        element.ChangeEquiped(GameManager.Instance.GetOwnerGamer().CurrentHoverId == product.ContentId);
                    }

                    m_Elements.Add(element);
                }
            });
        }

        /// <summary>
        /// Lists the parts sold for the previewed hover (m_CurrentHoverId), not necessarily the
        /// hover the owner has equipped.
        /// </summary>
        private void DrawParts()
        {
            m_Elements.Clear();

            List<GaragePurchaseItem> garagePurchases = GameAssetsManager.Instance.GetGaragePurchase().GetParts(m_CurrentHoverId);

            ResizeScrollRectContent.MakeGarageContents(garagePurchases.Count, m_ResizeScrollContent, m_PartPrefab, 0, (GameObject createdObj, int index) =>
            {
                var garagePurchase = garagePurchases[index];

                if (null == garagePurchase)
                {
                    throw new UnityException($"Parts Count : {garagePurchases.Count}, Invalid index. Index : {index}");
                }

                GarageElement element = createdObj.GetComponent<GarageElement>();
                if (null != element)
                {
                    element.Initialize(garagePurchase, OnClickedElement, true);

                    SelectionImage selectionImage = element.GetComponent<SelectionImage>();
                    if (null == selectionImage)
                    {
                        Debug.LogError("GarageRoomControl, Element have not SelectionImage.");
                    }

                    // Highlight by garage purchase ID. With no selection the left side is null and
                    // the right holds the id, so the comparison is false and every element starts
                    // unselected.
                    if (m_SelectedElement?.GaragePurchase?.ID == element?.GaragePurchase?.ID)
                    {
                        selectionImage.Selected();
                    }
                    else
                    {
                        selectionImage.UnSelected();
                    }

                    var product = GameAssetsManager.Instance.GetProduct().FindProduct(garagePurchase.ProductId);
                    if (null == product)
                    {
                        Debug.LogError($"GarageRoomControl, Product is not found. " + $"GaragePurchaseId : {garagePurchase.ID}, Name : {garagePurchase.Name}");
                    }

                    var part = GameAssetsManager.Instance.GetParts().FindPart(product.ContentId);
                    if (null == part)
                    {
                        Debug.LogError($"GarageRoomControl, PartItem is not fonud. " + $"GaragePurchaseId : {garagePurchase.ID}, Name : {garagePurchase.Name}, ProductId : {garagePurchase.ProductId}");
                    }

                    // Ownership is checked per hover, so the same part can show as owned for one
                    // hover and unowned for another.
                    element.ChangeOwned(GameManager.Instance.GetOwnerGamer().HasParts(part, m_CurrentHoverId));
                    element.ChangeEquiped(GameManager.Instance.GetOwnerGamer().GetEquipManager().IsEquipedPart(part.ID));

                    m_Elements.Add(element);
                }

                // Inside the callback, so the buttons are recomputed once for every element
                // created.
                CalculateEquipOrPurchase();
            });
        }

        /// <summary>
        /// Same layout as DrawParts, but with the color catalog and color prefab. Colors go through
        /// the part table, so ownership and equip marks use the part checks.
        /// </summary>
        private void DrawColors()
        {
            m_Elements.Clear();

            List<GaragePurchaseItem> garagePurchases = GameAssetsManager.Instance.GetGaragePurchase().GetColors(m_CurrentHoverId);

            ResizeScrollRectContent.MakeGarageContents(garagePurchases.Count, m_ResizeScrollContent, m_ColorPrefab, 0, (GameObject createdObj, int index) =>
            {
                var garagePurchase = garagePurchases[index];

                if (null == garagePurchase)
                {
                    throw new UnityException($"Parts Count : {garagePurchases.Count}" + "PartProduct is not found. Index : " + index);
                }

                GarageElement element = createdObj.GetComponent<GarageElement>();
                if (null != element)
                {
                    element.Initialize(garagePurchase, OnClickedElement, false);

                    SelectionImage selectionImage = element.GetComponent<SelectionImage>();
                    if (null == selectionImage)
                    {
                        Debug.LogError("GarageRoomControl, Element have not SelectionImage.");
                    }

                    if (m_SelectedElement?.GaragePurchase?.ID == element?.GaragePurchase?.ID)
                    {
                        selectionImage.Selected();
                    }
                    else
                    {
                        selectionImage.UnSelected();
                    }

                    var product = GameAssetsManager.Instance.GetProduct().FindProduct(garagePurchase.ProductId);
                    if (null == product)
                    {
                        Debug.LogError($"GarageRoomControl, Product is not found. " + $"GaragePurchaseId : {garagePurchase.ID}, Name : {garagePurchase.Name}");
                    }

                    var part = GameAssetsManager.Instance.GetParts().FindPart(product.ContentId);
                    if (null == part)
                    {
                        Debug.LogError($"GarageRoomControl, PartItem is not fonud. " + $"GaragePurchaseId : {garagePurchase.ID}, Name : {garagePurchase.Name}, ProductId : {garagePurchase.ProductId}");
                    }

                    element.ChangeOwned(GameManager.Instance.GetOwnerGamer().HasParts(part, m_CurrentHoverId));
                    element.ChangeEquiped(GameManager.Instance.GetOwnerGamer().GetEquipManager().IsEquipedPart(part.ID));

                    m_Elements.Add(element);
                }

                CalculateEquipOrPurchase();
            });
        }

        /// <summary>
        /// Consumables are shown one element per consumable rather than one per catalog entry, with
        /// each element showing the owned count.
        /// </summary>
        private void DrawConsumeItems()
        {
            m_Elements.Clear();

            // The grouping is built only while the cache is empty. Once filled it is kept for the
            // life of this component; if nothing resolved, it is retried on the next draw.
            if (0 >= m_ItemsContentId.Count)
            {
                List<GaragePurchaseItem> garagePurchases = GameAssetsManager.Instance.GetGaragePurchase().GetConsumeItems();

                foreach (var garagePurchase in garagePurchases)
                {
                    var product = GameAssetsManager.Instance.GetProduct().FindProduct(garagePurchase.ProductId);
                    if (null == product)
                    {
                        Debug.LogErrorFormat("GarageRoomControl, Product is not found. ProductId : {0}", garagePurchase.ProductId);
                        continue;
                    }

                    if (false == m_ItemsContentId.ContainsKey(product.ContentId))
                    {
                        m_ItemsContentId[product.ContentId] = new List<GaragePurchaseItem>();
                    }

                    // Example: entries selling packs of 1, 5 and 10 of content id 7 all land in
                    // group 7 in catalog order; the list shows only the first, and the purchase
                    // dialog gets all three.
                    m_ItemsContentId[product.ContentId].Add(garagePurchase);
                }
            }

            List<GaragePurchaseItem> garagePurchases2 = new List<GaragePurchaseItem>();

            // One representative per group, the first entry, taken in the dictionary's enumeration
            // order.
            foreach (var garagePurchase in m_ItemsContentId)
            {
                var g = garagePurchase.Value.FirstOrDefault();
                if (null != g)
                {
                    garagePurchases2.Add(g);
                }
            }

            ResizeScrollRectContent.MakeGarageContents(garagePurchases2.Count, m_ResizeScrollContent, m_ConsumeItemPrefab, 0, (GameObject createdObj, int index) => {

                var garagePurchase = garagePurchases2[index];

                if (null == garagePurchase)
                {
                    throw new UnityException($"Item Count : {garagePurchases2.Count}" + "ItemProduct is not found. Index : " + index);
                }

                GarageElement element = createdObj.GetComponent<GarageElement>();
                if (null != element)
                {
                    element.Initialize(garagePurchase, OnClickedElement, false);

                    var selectionImage = element.GetComponent<SelectionImage>();
                    if (null == selectionImage)
                    {
                        Debug.LogError("GarageRoomControl, Element have not SelectionImage.");
                    }

                    if (m_SelectedElement?.GaragePurchase?.ID == element?.GaragePurchase?.ID)
                    {
                        selectionImage.Selected();
                    }
                    else
                    {
                        selectionImage.UnSelected();
                    }

                    var product = GameAssetsManager.Instance.GetProduct().FindProduct(garagePurchase.ProductId);
                    if (null == product)
                    {
                        Debug.LogError($"GarageRoomControl, Product is not found. " + $"GaragePurchaseId : {garagePurchase.ID}, Name : {garagePurchase.Name}");
                    }

                    element.ChangeOwned(GameManager.Instance.GetOwnerGamer().HasConsumeItems(product.ContentId));

                    m_Elements.Add(element);
                }

                // This refresh runs inside the per-element callback, so it walks every element
                // created so far. After the third element, three counts are updated.
                OwnerGamer ownerGamer = GameManager.Instance.GetOwnerGamer();
                if (null != ownerGamer)
                {
                    foreach (GarageElement e in m_Elements)
                    {
                        // Each count is reset to 0 first, so consumables the owner lacks show zero
                        // instead of a stale value.
                        e.ChangeItemCount(0);

                        var product = GameAssetsManager.Instance.GetProduct().FindProduct(e.GaragePurchase.ProductId);
                        if (null == product)
                        {
                            Debug.LogErrorFormat("GarageRoomControl, Product is not found. ProductId : {0}", e.GaragePurchase.ProductId);
                            Debug.LogErrorFormat("GarageRoomControl, Product is not found. ProductId : {0}", e.GaragePurchase.ProductId);

                            continue;
                        }

                        InventoriesItem consumeItem = ownerGamer.FindConsumeItem(product.ContentId);
                        if (null == consumeItem)
                        {
                            continue;
                        }

                        e.ChangeItemCount(consumeItem.ItemCount);
                    }
                }

                CalculateEquipOrPurchase();
            });

            // Shows the item side panel; DrawCurrentSection sets the same state after the draw.
            if (null != m_ItemsAttribute)
            {
                m_ItemsAttribute.SetActive(true);
            }
        }

        /// <summary>
        /// Decides from the selected entry's product kind and the owner's inventory which of the
        /// equip, purchase and item purchase buttons show, and whether purchase can be pressed. The
        /// defaults are purchase shown and pressable, with equip and item purchase hidden.
        /// </summary>
        private void CalculateEquipOrPurchase()
        {
            OwnerGamer ownerGamer = GameManager.Instance.GetOwnerGamer();
            if (null == ownerGamer)
            {
                return;
            }

            bool bPurchaseInteractable = true;

            bool bEquiped = false;
            bool bPurchase = true;
            bool bItem = false;

            // Nothing selected: every button is hidden and purchase is reset to pressable for the
            // next selection.
            if (0 >= m_CurrentGaragePurchaseId)
            {
                m_Equiped.SetActive(false);
                m_Purchase.SetActive(false);
                m_Purchase.GetComponent<Button>().interactable = bPurchaseInteractable;
                m_ItemPurchase.SetActive(false);

                return;
            }

            var currentGaragePurchase = GameAssetsManager.Instance.GetGaragePurchase().FindGaragePurchase(m_CurrentGaragePurchaseId);
            if (null == currentGaragePurchase)
            {
                Debug.LogErrorFormat("GarageRoomControl, GaragePurchase is not found. GaragePurchaseId : {0}", m_CurrentGaragePurchaseId);
                return;
            }

            var product = GameAssetsManager.Instance.GetProduct().FindProduct(currentGaragePurchase.ProductId);
            if (null == product)
            {
                Debug.LogErrorFormat("GarageRoomControl, Product is not found. ProductId : {0}", currentGaragePurchase.ProductId);

                return;
            }

            switch (product.ProductKind)
            {
                // Hovers: an unowned hover keeps the purchase button; an owned one hides it and
                // shows equip only if it is not the equipped hover.
                case MarketProductKind.HoversProduct:
                    {
                        if (ownerGamer.HasHover(product.ContentId))
                        {
                            bPurchase = false;

                            if (false == ownerGamer.GetEquipManager().IsEquipedHover(product.ContentId))
                            {
                                bEquiped = true;
                            }
                        }
                    }
                    break;

                // Items never use the general purchase button. Owned but not equipped shows equip;
                // owned and equipped, or not owned, shows the item purchase button.
                case MarketProductKind.ItemsProduct:
                    {
                        InventoriesItem inventoriesItem = ownerGamer.FindConsumeItem(product.ContentId);
                        if (null != inventoriesItem)
                        {
                            if (false == ownerGamer.GetEquipManager().IsEquipedConsumeItem(product.ContentId))
                            {
                                bEquiped = true;
                                bPurchase = false;
                                bItem = false;
                            }
                            else
                            {
                                bPurchase = false;
                                bItem = true;
                            }
                        }
                        else
                        {
                            bPurchase = false;
                            bItem = true;
                        }
                    }
                    break;

                // Parts depend on the previewed hover. If the owner lacks it, purchase shows but
                // is disabled. If it is owned and the part is owned, equip shows only when the
                // previewed hover is the equipped one and the part is not yet equipped. If the
                // part is not owned, purchase is pressable only on the equipped hover. Example:
                // owning hovers 1 (equipped) and 2 while previewing 2 with an unowned part shows a
                // disabled purchase button.
                case MarketProductKind.PartsProduct:
                    {
                        PartItem part = GameAssetsManager.Instance.GetParts().FindPart(product.ContentId);
                        if (null == part)
                        {
                            Debug.LogError($"GaragePurchase, Part is not found. ProductId : {product.ID}, Name : {product.Name}, ContentId : {product.ContentId}");
                        }

                        if (ownerGamer.HasHover(m_CurrentHoverId))
                        {
                            if (ownerGamer.HasParts(part, m_CurrentHoverId))
                            {
                                bPurchase = false;

                                if (m_CurrentHoverId == ownerGamer.CurrentHoverId)
                                {
                                    if (false == ownerGamer.GetEquipManager().IsEquipedPart(product.ContentId))
                                    {
                                        bEquiped = true;
                                    }
                                }
                            }
                            else
                            {
                                if (m_CurrentHoverId != ownerGamer.CurrentHoverId)
                                {
                                    bPurchaseInteractable = false;
                                }
                            }
                        }
                        else
                        {
                            // Hover가 없다면.... => InteractableButton으로 바꿔줌.
                            bPurchase = true;
                            bEquiped = false;

                            bPurchaseInteractable = false;
                        }
                    }
                    break;
            }

            // All four results are applied together, so every path that reaches here leaves the
            // buttons consistent.
            m_Equiped.SetActive(bEquiped);
            m_Purchase.SetActive(bPurchase);
            m_Purchase.GetComponent<Button>().interactable = bPurchaseInteractable;
            m_ItemPurchase.SetActive(bItem);
        }

        /// <summary>
        /// Sets the highest section kind that OnClickedSection will accept.
        /// </summary>
        protected void ActivateSections(GarageSection.SectionKind sectionKind)
        {
            m_ActivatedSection = sectionKind;
        }
        /// <summary>
        /// Switches the visible tab. The click sound plays before any check, so rejected clicks
        /// still make a sound.
        /// </summary>
        public void OnClickedSection(GarageSection garageSection)
        {
            PlayButtonSound();

            if (null == garageSection)
            {
                throw new UnityException($"[GarageRenewSceneControl] GarageSection Component is not exist.");
            }

            // Re-clicking the open tab does nothing, so the list and the selection are kept.
            if (garageSection.Kind == m_Current)
            {
                return;
            }

            // Depends on the enum order: with the default SectionKindItems limit, a kind with a
            // larger value is ignored.
            if (m_ActivatedSection < garageSection.Kind)
            {
                return;
            }

            bool bCurrentHover = true;
            switch (garageSection.Kind)
            {
                case GarageSection.SectionKind.SectionKindColors:
                case GarageSection.SectionKind.SectionKindParts:
                    // Parts and Colors lists are filtered by the previewed hover, so they stay
                    // closed until a hover preview has loaded.
                    if (0 >= m_CurrentHoverId)
                    {
                        bCurrentHover = false;
                    }
                    break;
            }

            if (false == bCurrentHover)
            {
                return;
            }

            m_Current = garageSection.Kind;

            // Each tab is deselected both as a GarageSection and through its SelectionImage, if it
            // has one, before the clicked tab is selected.
            foreach (GarageSection ms in m_GarageSections)
            {
                ms.UnSelected();

                SelectionImage selection = ms.GetComponent<SelectionImage>();
                if (null != selection)
                {
                    selection.UnSelected();
                }
            }

            garageSection.Selected();

            SelectionImage selection2 = garageSection.GetComponent<SelectionImage>();
            if (null != selection2)
            {
                selection2.Selected();
            }

            // The selection is cleared so the next CalculateEquipOrPurchase call hides every
            // button. DrawHovers does not make that call, so on the hover tab the buttons stay as
            // they were until an element is picked.
            m_SelectedElement = null;
            m_CurrentGaragePurchaseId = 0;

            DrawCurrentSection();
        }

        /// <summary>
        /// Rebuilds the list for m_Current; a kind not listed below draws nothing.
        /// </summary>
        private void DrawCurrentSection()
        {
            switch (m_Current)
            {
                case GarageSection.SectionKind.SectionKindHovers:
                    DrawHovers(IsDescend());
                    break;

                case GarageSection.SectionKind.SectionKindParts:
                    DrawParts();
                    break;

                case GarageSection.SectionKind.SectionKindColors:
                    DrawColors();
                    break;

                case GarageSection.SectionKind.SectionKindItems:
                    DrawConsumeItems();
                    break;
            }

            // The item side panel is shown only on the items tab and hidden on every other tab; a
            // missing panel reference is skipped.
            if (m_Current == GarageSection.SectionKind.SectionKindItems)
            {
                if (null == m_ItemsAttribute)
                {
                    return;
                }

                m_ItemsAttribute.SetActive(true);

                return;
            }
            
            if (null == m_ItemsAttribute)
            {
                return;
            }

            m_ItemsAttribute.SetActive(false);
        }
        /// <summary>
        /// Handles a click on a list element, including the automatic one from DrawMyInventories.
        /// </summary>
        public void OnClickedElement(GaragePurchaseItem garagePurchaseItem, GarageElement element)
        {
            PlayButtonSound();

            // While a previous preview is still drawing, clicks are dropped rather than queued.
            if (false == bDrawComplated)
            {
                return;
            }

            // Clicking the entry that is already selected does not reload its preview.
            if (m_CurrentGaragePurchaseId == garagePurchaseItem.ID)
            {
                return;
            }

            // The lock is taken before dispatch; each branch of OnDoItComplatedElement releases
            // it, immediately or after the hover model loads.
            bDrawComplated = false;

            m_SelectedElement = element;
            m_CurrentGaragePurchaseId = garagePurchaseItem.ID;

            // Points the purchase button's payment component at this entry, so pressing purchase
            // buys what is selected.
            m_Purchase.GetComponent<InGamePayment>().Initailze(garagePurchaseItem, OnClickedPurchase);

            // Exactly one element, the clicked one, ends up selected.
            foreach (GarageElement e in m_Elements)
            {
                if (e != element)
                {
                    e.Select(false);
                    continue;
                }

                e.Select(true);
            }

            OnDoItComplatedElement(garagePurchaseItem, element);
        }

        /// <summary>
        /// Resolves the entry's product and dispatches on its kind. A missing product or an unknown
        /// kind releases the click lock at once so later clicks still work.
        /// </summary>
        private void OnDoItComplatedElement(GaragePurchaseItem garagePurchaseItem, GarageElement element)
        {
            Debug.LogFormat("GarageRoomControl, GarageElement Name : {0}, GaragePurchaseItem : ({1}), {2}", element.name, garagePurchaseItem.ID, garagePurchaseItem.Name);

            var productItem = GameAssetsManager.Instance.GetProduct().FindProduct(garagePurchaseItem.ProductId);
            if (null == productItem)
            {
                Debug.LogErrorFormat("GarageRoomControl, Product is not found. GaragePurchaseItemId : ({0}), {1}, ProductId {2}", garagePurchaseItem.ID, garagePurchaseItem.Name, garagePurchaseItem.ProductId);
                bDrawComplated = true;
                return;
            }

            if (productItem.ProductKind == MarketProductKind.HoversProduct)
            {
                DrawHover(productItem.ContentId);
            }
            else if (productItem.ProductKind == MarketProductKind.ItemsProduct)
            {
                DrawConsumeItem(productItem.ContentId, element);
            }
            else if (productItem.ProductKind == MarketProductKind.PartsProduct)
            {
                DrawPart(productItem.ContentId);
            }
            else
            {
                Debug.LogError($"Product Kind is failure. Kind : {productItem.ProductKind}");

                bDrawComplated = true;
            }
        }

        /// <summary>
        /// Opens the item purchase dialog with every catalog entry for the selected consumable. It
        /// relies on the grouping built by DrawConsumeItems.
        /// </summary>
        public void OnClickedConsumeItemPurchase()
        {
            GaragePurchaseItem garagePurchase = GameAssetsManager.Instance.GetGaragePurchase().FindGaragePurchase(m_CurrentGaragePurchaseId);
            if (null == garagePurchase)
            {
                Debug.LogErrorFormat("GarageRoomControl, GaragePurchase is not found. GaragePurchaseId : {0}", m_CurrentGaragePurchaseId);
                return;
            }

            ProductItem product = GameAssetsManager.Instance.GetProduct().FindProduct(garagePurchase.ProductId);
            if (null == product)
            {
                Debug.LogErrorFormat("GarageRoomControl, Product is not found. ProductId : {0}", garagePurchase.ProductId);
                return;
            }

            // A kind mismatch is only logged; the method carries on using ContentId.
            if (product.ProductKind != MarketProductKind.ItemsProduct)
            {
                Debug.LogErrorFormat("GarageRoomControl, Product is not consumeitem. GaragePurchase Id : {0}, Product Id : {1}, Product Kind : {2}", garagePurchase.ID, product.ID, product.ProductKind);
            }

            int consumeItemId = product.ContentId;

            // Dictionary indexing throws KeyNotFoundException if this content id was never
            // grouped.
            m_ItemPurchaseControl.Initalize(consumeItemId, m_ItemsContentId[consumeItemId], OnDoItConsumeItemPurchase);
        }

        /// <summary>
        /// Equip button handler: dispatches to the equip request that matches the selected entry's
        /// product kind; other kinds do nothing.
        /// </summary>
        public void OnClickedEquiped()
        {
            OwnerGamer ownerGamer = GameManager.Instance.GetOwnerGamer();
            if (null == ownerGamer)
            {
                return;
            }

            GaragePurchaseItem currentGaragePurchase = GameAssetsManager.Instance.GetGaragePurchase().FindGaragePurchase(m_CurrentGaragePurchaseId);
            if (null == currentGaragePurchase)
            {
                Debug.LogErrorFormat("GarageRoomControl, GaragePurchase is not found. GaragePurchaseId : {0}", m_CurrentGaragePurchaseId);
                return;
            }

            ProductItem product = GameAssetsManager.Instance.GetProduct().FindProduct(currentGaragePurchase.ProductId);
            if (null == product)
            {
                Debug.LogErrorFormat("GarageRoomControl, Product is not found. ProductId : {0}", currentGaragePurchase.ProductId);
                return;
            }

            switch (product.ProductKind)
            {
                case MarketProductKind.HoversProduct:
                    {
                        OnClickedEquiped_InventoriesHover(product.ContentId);
                        break;
                    }

                case MarketProductKind.PartsProduct:
                    {
                        OnClickedEquiped_InventoriesPart(product.ContentId);
                        break;
                    }

                case MarketProductKind.ItemsProduct:
                    {
                        OnClickedEquiped_InventroiesConsumeItem(product.ContentId);
                        break;
                    }
            }
        }

        /// <summary>
        /// Slot click: always asks the server to unequip that stack, with Equiped false and slot
        /// order 0. The response handler then calls UnEquip on the slot strip.
        /// </summary>
        private void OnClickedOwnedConsumeItem(int ordered, int consumeItemId, InventoriesItem inventoriesItem)
        {
            EquipConsumeItemMessage message = new EquipConsumeItemMessage();
            message.CosmosUid = GameManager.Instance.GetOwnerGamer().GetGuid();
            message.ConsumeItemUid = inventoriesItem.ItemUid;
            message.ConsumeId = inventoriesItem.ItemId;
            message.ConsumeItemCount = inventoriesItem.ItemCount;
            message.Equiped = false;
            message.Ordered = 0;

            Debug.Log($"GarageRoomControl, RequestEquipConsumeItem, ConsumeItemId : {message.ConsumeId}, ConsumeItemUid : {message.ConsumeItemUid}, Equip{message.Equiped}");

            GameManager.Instance.Cosmos.RequestEquipConsumeItem(message.CosmosUid, message, OnDoItResponseEquipConsumeItem);
        }

        /// <summary>
        /// Override to keep the back button from leaving the garage.
        /// </summary>
        protected virtual bool CanGoMainMenu()
        {
            return true;
        }

        /// <summary>
        /// Back button: loads the main menu scene with two empty strings unless CanGoMainMenu
        /// refuses.
        /// </summary>
        private void OnClickedBackButton()
        {
            if (false == CanGoMainMenu())
            {
                return;
            }

            GameManager.Instance.LoadScene(GameManager.SceneMainMenuName, string.Empty, string.Empty);
        }

        /// <summary>
        /// Adapts the item purchase dialog's callback signature to OnClickedPurchase; the element
        /// is not passed on.
        /// </summary>
        private void OnDoItConsumeItemPurchase(GaragePurchaseItem garagePurchaseItem, GarageElement element)
        {
            OnClickedPurchase(garagePurchaseItem);
        }

        /// <summary>
        /// Checks that a purchase makes sense, then shows a confirmation dialog. The request is
        /// sent only if the user confirms.
        /// </summary>
        private void OnClickedPurchase(GaragePurchaseItem garagePurchaseItem)
        {
            PlayButtonSound();

            OwnerGamer ownerGamer = GameManager.Instance.GetOwnerGamer();
            if (null == ownerGamer)
            {
                return;
            }

            // 해당 상품 찾기
            ProductItem product = GameAssetsManager.Instance.GetProduct().FindProduct(garagePurchaseItem.ProductId);
            if (null == product)
            {
                Debug.LogErrorFormat("GarageRoomControl, Product Id is not found. GaragePurchase Id : {0}, GaragePurchase Name : {1}, Product Id : {2}", garagePurchaseItem.ID, garagePurchaseItem.Name, garagePurchaseItem.ProductId);

                return;
            }

            #region 구매 유무
            // An entry tied to a hover the owner lacks never proceeds. The "need hover" message
            // appears only if that hover id is also among the hover catalog entries. Example: a
            // part for hover 4 when the owner lacks 4 shows the message if the catalog sells hover
            // 4 and returns silently if not.
            if (0 < garagePurchaseItem.HoverId)
            {
                var hover = ownerGamer.FindHover(garagePurchaseItem.HoverId);
                if (null == hover)
                {
                    var garagePurchaes = GameAssetsManager.Instance.GetGaragePurchase().GetHovers();
                    foreach (var gp in garagePurchaes)
                    {
                        var p = GameAssetsManager.Instance.GetProduct().FindProduct(gp.ProductId);
                        if (p.ContentId != garagePurchaseItem.HoverId)
                        {
                            continue;
                        }

                        GameManager.Instance.CreateMessagebox(GameAssetsManager.Instance.GetLocalize().Find("DES_NEED_HOVER"), "STR_CONFIRM", null);
                        break;
                    }

                    return;
                }
            }

            // Only hovers not yet owned, parts not yet owned for the previewed hover, and any
            // consumable proceed; every other kind stops here.
            bool bProceeding = false;
            switch (product.ProductKind)
            {
                case MarketProductKind.HoversProduct:
                    bProceeding = false == ownerGamer.HasHover(product.ContentId) ? true : false;
                    break;

                case MarketProductKind.PartsProduct:
                    {
                        // A HoverId of 0 marks a part not tied to any hover, so ownership is
                        // checked for the previewed hover only.
                        if (0 == garagePurchaseItem.HoverId || ownerGamer.HasHover(garagePurchaseItem.HoverId))
                        {
                            PartItem part = GameAssetsManager.Instance.GetParts().FindPart(product.ContentId);
                            if (null == part)
                            {
                                Debug.LogError($"GarageRoomContorl, Part is not found. Product Id : {product.ID}, Name : {product.Name}, ContentId : {product.ContentId}");
                            }

                            bProceeding = false == ownerGamer.HasParts(part, m_CurrentHoverId) ? true : false;
                        }
                    }
                    break;

                case MarketProductKind.ItemsProduct:
                    bProceeding = true;
                    break;
            }

            if (false == bProceeding)
            {
                return;
            }
            #endregion 구매 유무

            // The dialog shows the product's sprite, with file extensions stripped from the atlas
            // and sprite names, together with its item count.
            List<ContentManager.IContentArgment> argments = new List<ContentManager.IContentArgment>();
            argments.Add(
                new ContentManager.ResourceContentArgment()
                {
                    SpriteAtlasName = ResourceLoader.GetFilesWithoutExtension(product.SpriteAtlasName),
                    SpriteName = ResourceLoader.GetFilesWithoutExtension(product.SpriteName),
                    ResourceCount = product.ItemCount
                });


            var auth = Backends.AuthorizationServices.Instance.GetAuth();
            var user = auth.CurrentUser;

            // The last callback runs on confirm and sends the request; its response arrives in
            // OnDoItResponsePurchase.
            GameManager.Instance.CreateMessageboxSelectionContent(argments, 
                "STR_TITLE_PURCHASE", 
                "STR_PURCHASE", 
                "STR_CANCEL", 
                null,
                () =>
                {
                    GameManager.Instance.RequestGaragePurchase(garagePurchaseItem.ID, OnDoItResponsePurchase);
                });


        }

        /// <summary>
        /// Default post-purchase step re-runs the inventory draw; it is called once per purchased
        /// product.
        /// </summary>
        protected virtual void OnComplatedPurchase(ProductItem product)
        {
            DrawMyInventories(GameManager.Instance.GetOwnerGamer());
        }

        /// <summary>
        /// Empty hook, called after an equip-hover response has been applied.
        /// </summary>
        protected virtual void OnComplatedEquipedHover(int hoverId)
        {

        }

        /// <summary>
        /// Sends an equip-part request for the previewed hover. It needs the part in the asset
        /// table, the part in the inventory and the owner owning that hover.
        /// </summary>
        private void OnClickedEquiped_InventoriesPart(int partId)
        {
            PlayButtonSound();

            OwnerGamer ownerGamer = GameManager.Instance.GetOwnerGamer();
            if (null == ownerGamer)
            {
                return;
            }

            PartItem part = GameAssetsManager.Instance.GetParts().FindPart(partId);
            if (null == part)
            {
                Debug.LogError($"GarageRoomControl, Part in GameAssets is not found. Part Id : {partId}");
                return;
            }

            InventoriesItem inventory = ownerGamer.FindPart(partId);
            if (null == inventory)
            {
                Debug.LogError($"GarageRoomControl, Part in inventories was not found. Part Id : {partId}");
                return;
            }

            // The target is the previewed hover, which may differ from the one the owner has
            // equipped.
            InventoriesItem hover = ownerGamer.FindHover(m_CurrentHoverId);
            if (null == hover)
            {
                GameManager.Instance.CreateMessagebox(GameAssetsManager.Instance.GetLocalize().Find("DES_NEED_HOVER"), "STR_CONFIRM", null);

                return;
            }

            EquipPartMessage message = new EquipPartMessage();
            message.HoverUid = hover.ItemUid;
            message.PartUid = inventory.ItemUid;

            message.PartId = inventory.ItemId;

            message.Equiped = true;

            Debug.Log($"GarageRoomControl, Request Equip Part, PartId : {message.PartId }, PartUid : {message.PartUid}");

            GameManager.Instance.Cosmos.RequestEquipPart(ownerGamer.GetGuid(), message, OnDoItResponseEquipPart);
        }

        /// <summary>
        /// Empty hook, called with the item id after an equip or unequip response for a consumable.
        /// </summary>
        protected virtual void OnComplatedEquipedConsumeItem(int consumeItemId)
        {

        }

        /// <summary>
        /// Sends an equip request that puts the consumable into the slot order given by the slot
        /// strip. A value of 0 or less, or a missing inventory stack, stops it silently.
        /// </summary>
        private void OnClickedEquiped_InventroiesConsumeItem(int consumeItemId)
        {
            PlayButtonSound();

            OwnerGamer ownerGamer = GameManager.Instance.GetOwnerGamer();
            if (null == ownerGamer)
            {
                return;
            }

            int ordered = m_OwnedConsumeItemControl.GetOrdereds();
            if (0 >= ordered)
            {
                return;
            }

            InventoriesItem inventory = ownerGamer.FindConsumeItem(consumeItemId);
            if (null == inventory)
            {
                return;
            }

            EquipConsumeItemMessage message = new EquipConsumeItemMessage();
            message.CosmosUid = ownerGamer.GetGuid();
            message.ConsumeItemUid = inventory.ItemUid;
            message.ConsumeId = inventory.ItemId;
            message.ConsumeItemCount = inventory.ItemCount;
            message.Equiped = true;

            message.Ordered = ordered;

            Debug.Log($"GarageRoomControl, RequestEquipConsumeItem, ConsumeItemId : {message.ConsumeId}, ConsumeItemUid : {message.ConsumeItemUid}, Equip{message.Equiped}");

            GameManager.Instance.Cosmos.RequestEquipConsumeItem(message.CosmosUid, message, OnDoItResponseEquipConsumeItem);
        }

        /// <summary>
        /// Sends an equip request for an owned hover, identified by the inventory entry's uid and
        /// id.
        /// </summary>
        private void OnClickedEquiped_InventoriesHover(int hoverId)
        {
            PlayButtonSound();

            OwnerGamer ownerGamer = GameManager.Instance.GetOwnerGamer();
            if (null == ownerGamer)
            {
                return;
            }

            InventoriesItem hover = ownerGamer.FindHover(hoverId);
            if (null == hover)
            {
                Debug.LogError($"GarageRoomControl, Current Hover is not found. Current Hover Id : {ownerGamer.CurrentHoverId}");
                return;
            }

            EquipHoverMessage message = new EquipHoverMessage();
            message.HoverUid = hover.ItemUid;

            message.HoverId = hover.ItemId;
            message.Equiped = true;

            Debug.Log($"GarageRoomControl, Request Equip Hover, HoverId : {message.HoverId }, HoverUid : {message.HoverUid}");

            GameManager.Instance.Cosmos.RequestEquipHover(ownerGamer.GetGuid(), message, OnDoItResponseEquipHover);
        }

        /// <summary>
        /// Selects the owner's current hover, or the first inventory hover if none is set, and
        /// fills the equipped consumable slots. A hover id of 0 or less is logged but the method
        /// continues.
        /// </summary>
        protected void DrawMyInventories(OwnerGamer ownerGamer)
        {
            int hoverId = ownerGamer.CurrentHoverId;
            if (0 >= hoverId)
            {
                var hover = ownerGamer.Inventories.Hovers.FirstOrDefault();
                if (null != hover)
                {
                    hoverId = hover.ItemId;
                }
            }

            if (0 >= hoverId)
            {
                Debug.LogError($"GarageRoomControl, Current Hover is not found. Current Hover Id : {hoverId}");
            }

            // Unity's bool operator treats a destroyed element as null here. Auto-selection
            // happens only on the hover tab when nothing is picked.
            if (!m_SelectedElement)
            {
                switch (m_Current)
                {
                    case GarageSection.SectionKind.SectionKindHovers:
                        {
                            foreach (var element in m_Elements)
                            {
                                var product = GameAssetsManager.Instance.GetProduct().FindProduct(element?.GaragePurchase?.ProductId ?? 0);

                                if (hoverId != product?.ContentId)
                                {
                                    continue;
                                }

                                // The loop does not break, but a second match is dropped because
                                // DrawHover keeps bDrawComplated false until its model loads.
                                OnClickedElement(element?.GaragePurchase, element);
                            }
                        }
                        break;
                    case GarageSection.SectionKind.SectionKindParts:
                        break;
                    case GarageSection.SectionKind.SectionKindColors:
                        break;
                    case GarageSection.SectionKind.SectionKindItems:
                        break;
                }
            }

            // Equipped consumables are placed in order. The loop stops after the third placed one,
            // so at most three slots are filled. Ids missing from the inventory or from the item table are
            // skipped without taking a slot.
            var consumeItems = ownerGamer.GetEquipManager().GetConsumeItems();

            int placed = 0;
            for (int i = 0; i < consumeItems.Count; ++i)
            {
                var itemId = consumeItems[i];
                var itemInventory = ownerGamer.FindConsumeItem(itemId);
                if (null == itemInventory)
                {
                    continue;
                }

                var items = GameAssetsManager.Instance.GetItems().FindItem(itemId);
                if (null == items)
                {
                    continue;
                }

                m_OwnedConsumeItemControl.Equip(itemInventory);

                // placed++ compares the old value, so the checks see 0, 1 and 2, and the break
                // comes right after the third Equip call.
                if (2 <= placed++)
                {
                    break;
                }
            }

            // Buttons are recomputed after the slots are filled, so they reflect the owner's
            // equipped consumables.
            CalculateEquipOrPurchase();
        }
    }
}
