/*
 * Runs an item room on top of AbstractGameRoomControl. OnStarted initializes the race manager and
 * builds a Game-kind course, with the player's hover on the first start point and AI hovers on the
 * rest. It also fills a scroll view with a button per item outside the item-box and default
 * categories. OnClicked_FindEnemy picks the hover the item buttons fire at, and the other click
 * handlers cycle cameras, run 3-second boosts, start starters, apply damage or return to the main
 * menu. OnDoItComplatedMyCreatedHover attaches movement and a follow camera to the player's hover.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

using RVP;

using GalroVan.Models;

using GalroVan.HoverKing;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.Developments;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Race;
using GalroVan.HoverKing.Scenes;
using GalroVan.HoverKing.UserInterfaces;

using UnityEngine.Events;
using Backends = GalroVan.HoverKing.Backends;

public class ItemGameRoomControl : AbstractGameRoomControl
{
    [Header("ItemGameRoomControl Elements")]
    [Header("Item Contents")]
    [SerializeField]
    private GameObject                      itemContentScrollViewContent = null;
    [SerializeField]
    private GameObject                      itemContentControlPrefab     = null;

    [Header("Cameras")]
    [SerializeField]
    private Camera[]                        cameras                          = null;
    [SerializeField]
    private Camera                          current                          = null;

    [Header("Movement")]
    [SerializeField]
    private MovementContentControl          movement                         = null;

    /// <summary>
    /// Every button made by MakeItemsInScrollView, kept so OnClicked_FindEnemy can enable or
    /// disable them together.
    /// </summary>
    private List<ItemContentControl>        itemContentControls              = new List<ItemContentControl>();
    private string                          beforeShaderName                 = string.Empty;

    /// <summary>
    /// Counter for the IDs of fired items; the post-increment makes the first ID 0.
    /// </summary>
    private int                             m_CreatedItemId                  = 0;

    /// <summary>
    /// Hover that fired items are aimed at, chosen by OnClicked_FindEnemy.
    /// </summary>
    public HoverController              targetHoverController            = null;
    public float                        Distance                         = 0;

    /// <summary>
    /// Returns false for every item-box pickup in this room.
    /// </summary>
    protected override bool OnCollectCreatedItem(int createdItemBoxId, Gamer collectGamer)
    {
        return false;
    }

    protected override void OnFixedUpdated()
    {
    }
    /// <summary>
    /// Only the camera that is Camera.main at start stays active. After the race manager
    /// initializes, the raceCourseId argument is replaced by the first course of kind Game, if
    /// there is one. That course and the item buttons are then built inside the callback.
    /// </summary>
    protected override void OnStarted(int raceCourseId)
    {
        // Initalize Camera
        if (null != movement)
        {
            movement.SetMovement(false);
        }

        current = Camera.main;
        foreach (Camera camera in cameras)
        {
            camera.gameObject.SetActive(camera == current);
        }
        m_RaceManager.Initalize(() =>
        {
            foreach (Backends.Protocols.Races.RaceCourse raceCourse in m_RaceManager.SceneRaceCourses)
            {
                if (Backends.Protocols.Races.ERaceCourseKind.Game == raceCourse.Kind)
                {
                    raceCourseId = raceCourse.CourseId;
                    break;
                }
            }
            Debug.Log(string.Format("TutorialGameRoom, RaceCourse Id : {0}", raceCourseId));
            MakeItemGameRoomCourse(raceCourseId);
            MakeItemsInScrollView();
        });
    }

    /// <summary>
    /// Builds the course, then places one hover per start point, each with a new GUID: the first
    /// gets the player's MyGamer and every later one an AIGamer. Start point i uses hover i of the
    /// asset list; for example, with 3 hovers and 5 start points, points 3 and 4 get random hovers.
    /// </summary>
    private void MakeItemGameRoomCourse(int itemGameRoomCourseId)
    {
        m_RaceManager.MakecourseSelection(itemGameRoomCourseId, () =>
        {
            List<StartPosition>               raceStartPoints       = m_RaceManager.GetStartPositionManager().StartPoints;
            bool                              bCreatedMyHoverController  = false;

            List<HoverItem>                    hoverItems       = GameAssetsManager.Instance.GetHovers().Hovers;
            for (int i = 0; i < raceStartPoints.Count; ++i)
            {
                Backends.Protocols.Games.EquipList             equipList = new Backends.Protocols.Games.EquipList();
                // Start positions beyond the hover list get a random hover; Random.Range with ints
                // excludes the upper bound, so any hover of the list may be chosen here.
                if (hoverItems.Count > i)
                    equipList.HoverId = hoverItems[i].ID;
                else
                    equipList.HoverId = hoverItems[ Random.Range(0, hoverItems.Count)].ID;

                if (raceStartPoints.Count <= i)
                {
                    break;
                }
                // Create Hover Controller
                else if (!bCreatedMyHoverController)
                {
                    MyGamer                     ownerGamer          = new MyGamer(System.Guid.NewGuid().ToString(), equipList);
                    bCreatedMyHoverController   = true;

                    CreateHover(ownerGamer, raceStartPoints[i].RaceNumber, OnComplatedMyCreatedHover);
                }
                else
                {
                    AIGamer aiGamer             = new AIGamer(System.Guid.NewGuid().ToString(), equipList);
                    CreateHover(aiGamer, raceStartPoints[i].RaceNumber, OnComplatedOtherCreatedHover);
                }
            }
        });
    }

    /// <summary>
    /// Creates one button per consumable item, skipping item boxes and default items; a click calls
    /// OnDoIt_Clicked_ItemContentControl with that item.
    /// </summary>
    public void MakeItemsInScrollView()
    {
        foreach (ConsumeItemItem item in GameAssetsManager.Instance.GetItems().Items)
        {
            if (Backends.Protocols.Games.EItemCategories.ItemBox == item.Category || Backends.Protocols.Games.EItemCategories.DefaultItem == item.Category)
                continue;

            GameObject gameObject = Instantiate(itemContentControlPrefab, itemContentScrollViewContent.transform);
            ItemContentControl itemContentControl = gameObject.GetComponent<ItemContentControl>();
            if (null != itemContentControl)
                itemContentControl.Initalize(item, OnDoIt_Clicked_ItemContentControl, false);

            itemContentControls.Add(itemContentControl);
        }
    }

    /// <summary>
    /// Fires the clicked item from the player's hover at targetHoverController with the next
    /// created-item ID; without a target the click is ignored.
    /// </summary>
    private void OnDoIt_Clicked_ItemContentControl(ConsumeItemItem item)
    {
        Debug.Log(string.Format("ItemGameRoomControl, Item : {0}", item));

        if (null == targetHoverController)
            return;

        CreateItem(OwnerHoverController.OwnerGamer, item.ID, m_CreatedItemId++, targetHoverController.OwnerGamer.GetGuid(), null);
    }

    /// <summary>
    /// Moves the target to the next non-player hover in HoverControllers, wrapping after the last.
    /// For example, with the list player, A, B: no target picks A, A moves to B, and B wraps back
    /// to A. Item buttons are then enabled only while a target exists.
    /// </summary>
    public void OnClicked_FindEnemy()
    {
        List<HoverController> hoverControllers = HoverControllers;
        for (int i = 0; i < hoverControllers.Count; ++i)
        {
            if (hoverControllers[i] == OwnerHoverController)
                continue;

            if (null == targetHoverController)
            {
                targetHoverController = hoverControllers[i];
                break;
            }
            else if (hoverControllers[i] == targetHoverController)
            {
                if (i + 1 >= hoverControllers.Count)
                {
                    foreach (HoverController hoverController  in hoverControllers)
                    {
                        if (hoverController != OwnerHoverController && hoverController != targetHoverController)
                        {
                            targetHoverController = hoverController;
                            break;
                        }
                    }
                }
                else
                    targetHoverController   = hoverControllers[i + 1];
                break;
            }
        }

        if (null != targetHoverController)
        {
            List<GameObject> gameObjects = targetHoverController.GetHover().FindPart(Backends.Protocols.Games.EquipKind.BodyColor);
        }

        foreach (ItemContentControl itemContentControl in itemContentControls)
        {
            itemContentControl.SetCanUse(null != targetHoverController);
        }
    }

    public void OnClicked_MainMenu()
    {
        SceneManager.LoadScene(DevelopmentMainMenuControl.SceneMainMenu);
    }

    public void OnClicked_Damaged()
    {
        RunMissileDamaged(3);
    }

    /// <summary>
    /// Activates the camera after current, wrapping from the last to the first; for example, with 3
    /// cameras, index 2 goes to index 0. If current is not in the array, every camera is turned off
    /// and current becomes null.
    /// </summary>
    public void OnClickedChangedCamera()
    {
        Camera nextCamera = null;
        for (int i = 0; i < cameras.Length; ++i)
        {
            if (cameras[i] == current)
            {
                if (i + 1 >= cameras.Length)
                    nextCamera = cameras[0];
                else
                    nextCamera = cameras[i + 1];
                break;
            }
        }

        for (int i = 0; i < cameras.Length; ++i)
        {
            cameras[i].gameObject.SetActive(cameras[i] == nextCamera);
        }

        current = nextCamera;
    }

    /// <summary>
    /// Boosting
    /// </summary>
    public void OnClicked_Booster()
    {
        StartCoroutine(OnDoItBoosterStart());
    }

    public void OnClicked_BoosterSelf()
    {
        StartCoroutine(OnDoItBoosterStartMyHover());
    }

    /// <summary>
    /// Keeps the player's booster on for just over 3 seconds of real time; unscaledDeltaTime keeps
    /// the countdown independent of Time.timeScale.
    /// </summary>
    private System.Collections.IEnumerator OnDoItBoosterStartMyHover()
    {
        OwnerHoverController.GetHover().BoosterStart();

        float seconds = 3.0f;
        while (seconds >= 0.0f)
        {
            seconds -= Time.unscaledDeltaTime;
            yield return null;
        }

        OwnerHoverController.GetHover().BoosterEnd();
    }

    /// <summary>
    /// Same 3-second boost for every hover; the boosters ended are those in the list read at the
    /// start.
    /// </summary>
    private System.Collections.IEnumerator OnDoItBoosterStart()
    {
        List<HoverController> hoverControllers       = HoverControllers;
        foreach (HoverController hoverController in hoverControllers)
        {
            hoverController.GetHover().BoosterStart();
        }

        float seconds = 3.0f;
        while (seconds >= 0.0f)
        {
            seconds -= Time.unscaledDeltaTime;
            yield return null;
        }

        foreach (HoverController hoverController in hoverControllers)
        {
            hoverController.GetHover().BoosterEnd();
        }
    }

    public void OnClicked_Starter()
    {
        List<HoverController> hoverControllers = HoverControllers;
        foreach (HoverController hoverController in hoverControllers)
        {
            hoverController.GetHover().StarterStart();
        }
    }

    /// <summary>
    /// Forwards to the four-argument overload with null for both item click callbacks.
    /// </summary>
    private void OnComplatedMyCreatedHover(Gamer createdGamer, HoverController hoverController)
    {
        OnComplatedMyCreatedHover(createdGamer, hoverController, null, null);
    }

    /// <summary>
    /// AI hovers are only registered through AddHoverController.
    /// </summary>
    private void OnComplatedOtherCreatedHover(Gamer createdGamer, HoverController hoverController)
    {
        AddHoverController(createdGamer, hoverController);
    }

    protected override void OnUpdated()
    {
        if (null == OwnerHoverController)
            return;

        if (Physics.Raycast(OwnerHoverController.transform.position, OwnerHoverController.transform.forward, out RaycastHit hitInfo, LayerMask.NameToLayer("Vehicles")))
        {
            GameObject gameObject    = hitInfo.transform.gameObject;
        }
    }

    /// <summary>
    /// Editor gizmo: a blue ray from the player's hover toward the target, or, with no target, a
    /// red ray 100 units along its forward direction.
    /// </summary>
    void OnDrawGizmos()
    {
        if (null == OwnerHoverController)
            return;

        if (null != targetHoverController)
        {
            Gizmos.color    = Color.blue;
            Gizmos.DrawRay(OwnerHoverController.transform.position, (targetHoverController.transform.position - OwnerHoverController.transform.position)
                * Vector3.Distance(OwnerHoverController.transform.position, targetHoverController.transform.position));
        }
        else
        {
            Gizmos.color    = Color.red;
            Gizmos.DrawRay(OwnerHoverController.transform.position, OwnerHoverController.transform.forward * 100);
        }
    }

    /// <summary>
    /// Binds the movement control to the player's hover and makes the first camera carrying an RVP
    /// CameraControl follow it; later cameras are left unchanged.
    /// </summary>
    protected override void OnDoItComplatedMyCreatedHover(Gamer createdGamer, HoverController hoverController, OwnedConsumeItemControl.OnClickedOwnedConsumeItem onDoItClickedOwned, UnOwnedConsumeItemControl.OnClickedOwnedConsumeItem onDoItClickedUnOwned)
    {
        // Movement
        if (null != movement)
        {
            movement.Initalize(hoverController, null, true);
        }

        // Camera
        foreach (Camera camera in cameras)
        {
            RVP.CameraControl cameraControl = camera.GetComponent<CameraControl>();
            if (cameraControl)
            {
                cameraControl.target = hoverController.transform;
                cameraControl.Initialize();
                break;
            }
        }
    }
}
