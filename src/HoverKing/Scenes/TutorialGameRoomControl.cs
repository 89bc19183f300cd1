/*
 * Drives a scripted tutorial race. OnStarted hides the UI, builds the tutorial course and spawns
 * the player's hover, AI hovers and a parked target hover. When the camera intro ends, the start
 * panel appears. Dismissing that panel starts a coroutine loop that waits for every requested
 * hover, runs the countdown and item boxes, then watches the finish area. TutorialArea triggers
 * open panels whose buttons share a cooldown and one-shot flags, and the missile and shield steps
 * fire items between the parked hover and the player. Leaving the results reports completion to
 * the backend, or reloads the scene in development, and a reward box then leads to the tutorial
 * garage.
 */
using Firebase.Analytics;
using GalroVan.HoverKing.Backends.Protocols.Columbus;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Backends.Protocols.Races;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.Items;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.UserInterfaces;
using GalroVan.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GalroVan.HoverKing.Race;

namespace GalroVan.HoverKing.Scenes
{
    /// <summary>
    /// Specializes the race room for the tutorial, with each tutorial step opened by a TutorialArea
    /// entry and closed by a button handler below. RequireComponent ensures
    /// GetComponent&lt;AudioSource&gt; in OnStarted finds a source for PlayButtonSound.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class TutorialGameRoomControl : RaceGameRoomControl
    {
        #region Tutorial.1

        /// <summary>
        /// Shown once the camera intro ends; OnClickedTutorialStart hides it and starts the room
        /// loop.
        /// </summary>
        [Header("Tutorial.1 : Tutorial Start")]
        [SerializeField]
        GameObject m_TutorialStart;

        #endregion

        #region Tutorial.2

        [Header("Tutorial.2 : Movement")]
        [SerializeField]
        GameObject m_TutorialMovement;

        #endregion

        #region Tutorial.3

        [Header("Tutorial.3 : ItemBox Description")]
        [SerializeField]
        GameObject m_TutorialDescriptItemBox;

        #endregion

        #region Tutorial.4

        [Header("Tutorial.4 : Weapon Use")]

        [SerializeField]
        GameObject m_TutorialConsumeItemEquipment;
        /// <summary>
        /// Placement for the extra AI hover used as the missile target; when it is null no such
        /// hover is spawned, and missile use then finds no target and returns.
        /// </summary>
        [SerializeField]
        Transform m_trMissileHover;
        /// <summary>
        /// Road path id looked up for that hover's race point; DoItStarted logs an error when it is
        /// zero or negative, but setup still continues.
        /// </summary>
        [SerializeField]
        int m_MissileHoverRacePointPathId = 0;
        /// <summary>
        /// Set in the creation callback, so it stays null until that callback runs or when no
        /// placement transform is assigned.
        /// </summary>
        HoverController m_CreatedMissileHover = null;
        /// <summary>
        /// The m_bComplated* flags make each tutorial button act once; later clicks return early.
        /// </summary>
        bool m_bComplatedWeaponEquipment = false;

        #endregion

        #region Tutorial.5

        [Header("Tutorial.5 : Shield Use")]

        [SerializeField]
        GameObject m_TutorialUseShield;
        bool m_bComplatedUseShield = false;

        #endregion

        #region Tutorial.6

        [Header("Tutorial.6 : Boost")]
        [SerializeField]
        GameObject m_TutorialBoost;
        bool m_bComplatedMovement = false;
        bool m_bComplatedBoost = false;
        bool m_bComplatedDescriptItemBox = false;

        #endregion

        #region Tutorial.99999 : Other Tutorial Workings.

        /// <summary>
        /// Toggled together with its label text by OnClicked_PostProcess.
        /// </summary>
        [SerializeField]
        Button btnPostProcessing = null;
        [SerializeField]
        PostProcessingBehaviour behaviour = null;

        #endregion

        #region Tutorial Member Values

        /// <summary>
        /// Seconds added to activateSeconds after the intro and after each area entry; while the
        /// total is positive every tutorial button handler ignores clicks. With 1 second and two
        /// areas entered back to back, clicks are ignored for about 2 seconds.
        /// </summary>
        [Space]
        [Header("Tutorial")]
        [Range(0, 5)]
        [SerializeField]
        float userInteractionSeconds = 1;
        #endregion

        #region MemberValiables

        /// <summary>
        /// Total hovers placed on start points, the player's included, capped by the number of
        /// start points: with 5 and only 3 start points, 1 player and 2 AI hovers are made.
        /// </summary>
        [Header("Developments")]
        [SerializeField]
        int m_AIHoverCount = 5;
        /// <summary>
        /// Missile and shield ids are recorded by the first item-box collection; they stay 0 until
        /// then, or when no item of that category exists.
        /// </summary>
        int m_MissileItemId = 0;
        bool m_UsedMissile = false;
        bool m_bCanUseConsumeItem = false;
        int m_ShieldItemId = 0;
        /// <summary>
        /// Counts every CreateHover request; DoItRoomControl waits until HoverControllers holds
        /// this many before starting the countdown.
        /// </summary>
        int m_RequestHoverControllerCount = 0;
        /// <summary>
        /// Post-incremented for each created item, so items get ids 0, 1, 2 and so on.
        /// </summary>
        int m_CreatedItemIdGenerator = 0;
        /// <summary>
        /// Taken in OnStarted, so finish times include the camera intro and any time spent on
        /// tutorial panels.
        /// </summary>
        long startMilliSeconds;

        #endregion
        #region Sounds
        [Header("Sounds")]
        [SerializeField]
        AudioClip audioClipConfirm = null;
        [SerializeField]
        AudioClip audioClipTutorialAppear = null;
        #endregion

        /// <summary>
        /// Private and not serialized; the virtual IsDevelopment is what decides the development
        /// path, and a derived class can override it.
        /// </summary>
        bool isDevelopment = false;
        AudioSource audioSource = null;

        /// <summary>
        /// Cooldown in unscaled seconds, counted down in OnUpdated and raised by the intro and area
        /// entries.
        /// </summary>
        float activateSeconds = 0f;

        /// <summary>
        /// Filled once the race manager finishes initializing, before base.OnStarted reads it.
        /// </summary>
        int tutorialRaceCourseId = 0;

        /// <summary>
        /// Makes OnCollectCreatedItem hand out items only on the first collection.
        /// </summary>
        bool bCollectedCreateItemBox = false;

        protected virtual bool IsDevelopment() { return isDevelopment; }

        /// <summary>
        /// The raceCourseId argument is not used: base.OnStarted runs only after DoItStarted has
        /// built the tutorial course, and it receives the tutorial course id found there. The
        /// canvas is hidden here and shown again when the camera intro reports completion.
        /// </summary>
        protected override void OnStarted(int raceCourseId)
        {
            startMilliSeconds = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            FindObjectOfType<Canvas>().GetComponent<CanvasGroup>().alpha = 0f;
            audioSource = GetComponent<AudioSource>();
            // Do Until Started.
            DoItStarted(() =>
            {
                base.OnStarted(tutorialRaceCourseId);
            });


            // The camera's animation listener calls OnAroundWorldComplated at the end of the
            // intro, which reveals the start panel.
            var listener = cameraControl.GetComponent<GameCameraAnimEventListener>();
            listener.Initalize(OnAroundWorldComplated);
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventTutorialBegin);
        }

        /// <summary>
        /// Restores the UI and arms the cooldown, so the start panel cannot be dismissed for
        /// userInteractionSeconds.
        /// </summary>
        void OnAroundWorldComplated()
        {
            cameraControl.Initialize();
            FindObjectOfType<Canvas>().GetComponent<CanvasGroup>().alpha = 1f;
            Debug.Log("TutorialGameRoomControl, Tutorial Started.");
            m_TutorialStart.SetActive(true);
            activateSeconds += userInteractionSeconds;
        }

        /// <summary>
        /// Disables the boost, movement and rank UI until tutorial areas turn them on, hooks
        /// movement and boost presses and every TutorialArea in the scene to this class, then
        /// initializes the race manager. The first course of kind Tutorial is used; if none exists
        /// the id stays 0 and course selection is attempted with 0.
        /// </summary>
        void DoItStarted(UnityAction onDoItComplated = null)
        {
            if (0 >= m_MissileHoverRacePointPathId)
            {
                Debug.LogError(string.Format("Missile Hover RacePoint is not set. Path Id : {0}", m_MissileHoverRacePointPathId));
            }

            userInterface.ActivateBoost(false);
            userInterface.ActivateMovement(false);
            userInterface.ActivateRank(false, 0);

            // Every movement or boost press reaches these handlers; their null checks, cooldown
            // check and flags let each act only once.
            userInterface.RegisterMovementClicked(OnClickedMovement, OnClickedBoost);

            var tutorialAreas = FindObjectsOfType<TutorialArea>();
            foreach (var ta in tutorialAreas)
            {
                ta.Initialize(OnDoItEnteredTutorialArea);
            }



            m_RaceManager.Initalize(() =>
            {
                int tutorialCourseId = 0;
                var raceCourses = m_RaceManager.SceneRaceCourses;
                foreach (var rc in raceCourses)
                {
                    if (rc.Kind == ERaceCourseKind.Tutorial)
                    {
                        tutorialCourseId = rc.CourseId;
                        break;
                    }
                }
                Debug.Log(string.Format("TutorialGameRoom, RaceCourse Id : {0}", tutorialCourseId));
                this.tutorialRaceCourseId = tutorialCourseId;
                MakeTutorialCourse(tutorialCourseId, onDoItComplated);
            });

        }

        /// <summary>
        /// After the course is selected, hovers are spawned on start points in order: the first as
        /// the player's MyGamer, the rest as AIGamer, each with a random hover id and a fresh GUID.
        /// The parked target hover is spawned afterwards when a placement exists. onDoItComplated
        /// runs once the requests are issued; DoItRoomControl uses the request count, not this
        /// callback, to know when all hovers exist.
        /// </summary>
        void MakeTutorialCourse(int tutorialRaceCourseId, UnityAction onDoItComplated = null)
        {
            Debug.Log(string.Format("TutorialGameRoom, Make Tutorial Course. Race Course Id : {0}", tutorialRaceCourseId));
            m_RaceManager.MakecourseSelection(tutorialRaceCourseId, () =>
            {
                var startPositionManager = m_RaceManager.GetStartPositionManager();
                var startPoints = startPositionManager.StartPoints;

                bool bMadeMyHover = false;
                var hovers = GameAssetsManager.Instance.GetHovers().Hovers;
                int rand = 0;
                for (int idx = 0; idx < m_AIHoverCount; ++idx)
                {
                    EquipList randEqi = new EquipList();
                    // Unity's integer Random.Range excludes the upper bound, so "Count" picks any
                    // hover in the list; with 3 hovers indices 0, 1 and 2 come up.
                    rand = UnityEngine.Random.Range(0, hovers.Count);
                    randEqi.HoverId = hovers[rand].ID;
                    // A hover id is drawn before this check, but the loop stops as soon as the
                    // start points run out.
                    if (startPoints.Count <= idx)
                    {
                        break;
                    }

                    if (false == bMadeMyHover)
                    {
                        MyGamer myOwerGamer = new MyGamer(System.Guid.NewGuid().ToString(), randEqi);
                        bMadeMyHover = true;
                        CreateHover(myOwerGamer, startPoints[idx].RaceNumber, OnComplatedMyCreatedHover);
                    }
                    else
                    {
                        AIGamer aigamer = new AIGamer(System.Guid.NewGuid().ToString(), randEqi);
                        CreateHover(aigamer, startPoints[idx].RaceNumber, OnComplatedOtherCreatedHover);
                    }

                    ++m_RequestHoverControllerCount;
                }
                if (null != m_trMissileHover)
                {
                    EquipList randEqi = new EquipList();
                    // Here the excluded upper bound is Count - 1, so with 3 hovers only indices 0
                    // and 1 can be drawn.
                    rand = UnityEngine.Random.Range(0, hovers.Count - 1);
                    randEqi.HoverId = hovers[rand].ID;
                    var oneAIGamer = new AIGamer(Guid.NewGuid().ToString(), randEqi);
                    var racePoint = m_RaceManager.GetRoadManager().Find(m_MissileHoverRacePointPathId);
                    // This failure is only logged; the hover is still created with the null race
                    // point.
                    if (null == racePoint)
                    {
                        Debug.LogError(string.Format("TutorialGameRoomControl, RacePoint is not found of MissileHover. RacePoint Path Id : {0}", m_MissileHoverRacePointPathId));
                    }
                    // The racer is disabled and the hover frozen so it stays at its placement; the
                    // WeaponEquipment area later re-enables the racer. Registering it through
                    // AddHoverController lets the request count match, and it then also counts in
                    // rank sizing and finish checks.
                    CreateHover(oneAIGamer, m_trMissileHover.position, m_trMissileHover.rotation.eulerAngles, racePoint, (gamer, hovercontroller) =>
                    {
                        hovercontroller.GetRacer().enabled = false;
                        hovercontroller.Freeze(true, false);
                        AddHoverController(gamer, hovercontroller);
                        m_CreatedMissileHover = hovercontroller;
                    });
                    ++m_RequestHoverControllerCount;
                }

                onDoItComplated?.Invoke();
            });
        }


        /// <summary>
        /// Only the first collection, by any gamer, has an effect. It removes every created item
        /// box and puts one missile and one shield into the unowned consume-item control, taking
        /// the first item of each category in the item list. collectGamer is not consulted, and
        /// every call returns true.
        /// </summary>
        protected override bool OnCollectCreatedItem(int createdItemBoxId, Gamer collectGamer)
        {
            if (bCollectedCreateItemBox == true)
            {
                return true;
            }

            bCollectedCreateItemBox = true;
            foreach (var item in ItemBoxes)
            {
                RemoveCreatedItemBox(item.CreatedItemBoxId());
            }

            List<ConsumeItemItem> consumeItemItems = GameAssetsManager.Instance.GetItems().Items;

            foreach (var item in consumeItemItems)
            {
                if (item.Category != EItemCategories.Missile)
                {
                    continue;
                }
                userInterface.GetUnOwnedConsumeItemControl().EquipConsumeItem(item.ID, 1);
                m_MissileItemId = item.ID;
                break;
            }

            foreach (var item in consumeItemItems)
            {
                if (item.Category != EItemCategories.Shield)
                {
                    continue;
                }
                userInterface.GetUnOwnedConsumeItemControl().EquipConsumeItem(item.ID, 1);
                m_ShieldItemId = item.ID;
                break;
            }

            return true;
        }

        protected void OnComplatedOtherCreatedHover(Gamer createdGamer, HoverController hoverController)
        {
            AddHoverController(createdGamer, hoverController);
        }
        /// <summary>
        /// Hands OnClickedUnOwnedConsumeItem to the base as the item-slot click handler, then moves
        /// the room to Recruited.
        /// </summary>
        protected void OnComplatedMyCreatedHover(Gamer createdGamer, HoverController hoverController)
        {
            base.OnComplatedMyCreatedHover(createdGamer, hoverController, null, OnClickedUnOwnedConsumeItem);

            SetGameRoomStatus(GameRoomStatus.GameRoomRecurited);
        }

        /// <summary>
        /// Ignored until the WeaponEquipment area sets m_bCanUseConsumeItem. The target defaults to
        /// the player's own hover, which is the shield case. A missile targets the parked hover and
        /// a bomb targets the hover from FindBackwardHoverController; without such a target the
        /// item is not used. The slot is marked used before the item is created.
        /// </summary>
        void OnClickedUnOwnedConsumeItem(int ordered, int consumeItemId)
        {
            if (false == m_bCanUseConsumeItem)
            {
                return;
            }
            ConsumeItemItem usedItem = GameAssetsManager.Instance.GetItems().FindItem(consumeItemId);
            if (null == usedItem)
            {
                return;
            }

            HoverController destHover = this.OwnerHoverController;
            if (usedItem.Category == EItemCategories.Missile)
            {
                destHover = m_CreatedMissileHover;
                if (null == destHover)
                {
                    return;
                }
            }
            else if (usedItem.Category == EItemCategories.Bomb)
            {
                destHover = FindBackwardHoverController();
                if (null == destHover)
                {
                    return;
                }
            }

            userInterface.GetUnOwnedConsumeItemControl().UsedConsumeItem(consumeItemId);

            // The target guid is empty when there is no target hover. In the callback, a bomb or
            // missile aimed at the player's hover plays the damage effect for DurationSeconds
            // truncated to int, so 2.7 gives 2.
            CreateItem(OwnerHoverController.OwnerGamer, consumeItemId, m_CreatedItemIdGenerator++, destHover ? destHover.OwnerGamer.GetGuid() : string.Empty, (Gamer gamer, AbstractConsumeItem item) =>
            {
                if (destHover == this.OwnerHoverController)
                {
                    EItemCategories category = item.GetCategories();
                    if (EItemCategories.Bomb == category || EItemCategories.Missile == category)
                    {
                        RunMissileDamaged((int)item.Properties.DurationSeconds);
                    }
                }
            });
        }

        /// <summary>
        /// Creates one item box for each box defined by the race manager's item spawn.
        /// </summary>
        void CreateItemBoxs()
        {
            var itemSpawn = m_RaceManager.GetItemSpawn();
            var itemBoxs = itemSpawn.ItemBoxs;
            foreach (var r in itemBoxs)
            {
                CreateCreatedItemBox(r.ItemBoxId);
            }
        }

        /// <summary>
        /// Runs once per fixed update until the coroutine is stopped. In Recruited it waits until
        /// every requested hover is registered. It then switches to CountDownStarted first, so the
        /// start block runs only once, and starts the race, the countdown and the item boxes. The
        /// countdown callback moves the room on to GameProgress.
        /// </summary>
        IEnumerator DoItRoomControl()
        {
            while (true)
            {
                switch (GetGameRoomStatus())
                {
                    case GameRoomStatus.GameRoomRecurited:
                        {
                            if (m_RequestHoverControllerCount == HoverControllers.Count)
                            {
                                SetGameRoomStatus(GameRoomStatus.GameRoomCountDownStarted);
                                userInterface.RaceStart();
                                RaceStart();
                                CreateCountDown(OnComplatedCountDownStart);

                                CreateItemBoxs();
                            }
                        }
                        break;
                    case GameRoomStatus.GameRoomCountDownStarted:
                        {

                        }
                        break;
                    case GameRoomStatus.GameRoomGameProgress:
                        {
                            foreach (var hoverController in HoverControllers)
                            {
                                // Every registered hover, the parked one included, gets
                                // IsRaceCompleted and an elapsed time the first time it is in the
                                // finish area. Only the player's hover plays the finish effect and
                                // ends the race. The status stays GameProgress afterwards, and the
                                // IsRaceCompleted check stops repeats.
                                if (m_RaceManager.IsFinishedArea(hoverController.transform.position))
                                {
                                    if (hoverController.IsRaceCompleted == true)
                                    {
                                        continue;
                                    }
                                    hoverController.IsRaceCompleted = true;
                                    // For example, a start at 1,000,000 ms and a finish at
                                    // 1,095,500 ms stores 95,500.
                                    hoverController.FinishMilliSeconds = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - startMilliSeconds;
                                    if (OwnerHoverController != hoverController)
                                    {
                                        continue;
                                    }
                                    RunFinishEffect();
                                    DoRaceFinished();
                                }
                            }
                        }
                        break;
                }

                yield return new WaitForFixedUpdate();
            }
        }

        private void DoRaceFinished()
        {
            RaceFinished(0, OwnerHoverController.CurrentRank, OwnerHoverController.FinishMilliSeconds, false, true);
        }

        /// <summary>
        /// The advertisement flag is not used; leaving the result screen goes straight to the
        /// completion request.
        /// </summary>
        protected override void DoRaceResultExit(bool bAdvertisement)
        {
            RequestComplatedTutorial();
        }

        /// <summary>
        /// In development the current scene is reloaded. Otherwise an owner and a cosmos gamer are
        /// needed, and the request is sent only while the stored status is below
        /// ComplatedTutorialGame; if it is not, this method does nothing further. The progress
        /// circle shown here is removed in OnDoItReceivedComplatedTutorial.
        /// </summary>
        void RequestComplatedTutorial()
        {
            if (true == IsDevelopment())
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                return;
            }

            var owner = GameManager.Instance.GetOwnerGamer();
            if (owner == null)
            {
                return;
            }
            var cosmos = GameManager.Instance.GetBearerGamer().CosmosGamer;
            if (cosmos == null)
            {
                return;
            }

            if (cosmos.Content.TutorialStatus < ETutorialStatus.ComplatedTutorialGame)
            {
                FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventTutorialComplete, FirebaseEvents.ParamsKind, ETutorialStatus.ComplatedTutorialGame.ToString());
                GameManager.Instance.MakeProgressCircle();
                GameManager.Instance.Cosmos.RequestComplatedTutorial(owner.GetGuid(), ETutorialStatus.ComplatedTutorialGame, OnDoItReceivedComplatedTutorial);
            }
        }

        /// <summary>
        /// Entering GameProgress is what lets DoItRoomControl start checking the finish area.
        /// </summary>
        void OnComplatedCountDownStart()
        {
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventTutorialBegin, FirebaseEvents.ParamsHoverId, OwnerHoverController.OwnerGamer.CurrentHoverId.ToString());
            SetGameRoomStatus(GameRoomStatus.GameRoomGameProgress);
        }

        /// <summary>
        /// Unscaled time keeps the cooldown running whatever Time.timeScale is. The value may end
        /// slightly below zero, since the handlers only test whether it is positive.
        /// </summary>
        protected override void OnUpdated()
        {
            if (0f < activateSeconds)
            {
                activateSeconds -= Time.unscaledDeltaTime;
            }
            if (false == IsGameRoomStarted())
            {
                return;
            }
        }

        protected override void OnFixedUpdated()
        {

        }

        /// <summary>
        /// These overrides only forward to the base class.
        /// </summary>
        protected override void OnDoItConsumeItemExplosion(HoverController ownerHover, HoverController destHover, AbstractConsumeItem item)
        {
            base.OnDoItConsumeItemExplosion(ownerHover, destHover, item);
        }

        protected override bool OnDoItConsumeItemCreated(HoverController sourceHover, HoverController destHover, AbstractConsumeItem item)
        {
            return base.OnDoItConsumeItemCreated(sourceHover, destHover, item);
        }

        protected override void OnDoItConsumeItemAppear(HoverController sourceHover, HoverController destHover, AbstractConsumeItem abstractConsumeItem)
        {
            base.OnDoItConsumeItemAppear(sourceHover, destHover, abstractConsumeItem);
        }

        protected override void OnDoItConsumeItemRemove(HoverController ownerHover, AbstractConsumeItem item)
        {
            base.OnDoItConsumeItemRemove(ownerHover, item);
        }

        /// <summary>
        /// Ignored while the cooldown runs. This is where DoItRoomControl is started, so the room
        /// loop begins once the player dismisses the start panel.
        /// </summary>
        public void OnClickedTutorialStart()
        {
            if (0f >= activateSeconds)
            {
                m_TutorialStart.SetActive(false);
                SetGameRoomStatus(GameRoomStatus.GameRoomRecurited);
                StartCoroutine(DoItRoomControl());
            }
        }

        /// <summary>
        /// Each kind shows its panel, and the movement and boost kinds also enable their UI
        /// controls when that panel is assigned. WeaponEquipment allows item use and lets the
        /// parked hover race. UseShield has the parked hover fire the recorded missile at the
        /// player. Every entry, of any kind, adds to the cooldown and plays the appear sound.
        /// </summary>
        void OnDoItEnteredTutorialArea(TutorialArea.TutorialKind kind, HoverController hoverController)
        {
            if (kind == TutorialArea.TutorialKind.Movement)
            {
                if (null != m_TutorialMovement)
                {
                    m_TutorialMovement.SetActive(true);
                    userInterface.ActivateMovement(true);
                }
            }
            else if (kind == TutorialArea.TutorialKind.ItemBox)
            {
                if (null != m_TutorialDescriptItemBox)
                {
                    m_TutorialDescriptItemBox.SetActive(true);
                }
            }
            else if (kind == TutorialArea.TutorialKind.UseBoost)
            {
                if (null != m_TutorialBoost)
                {
                    m_TutorialBoost.SetActive(true);
                    userInterface.ActivateBoost(true);
                }
            }
            else if (kind == TutorialArea.TutorialKind.WeaponEquipment)
            {
                m_bCanUseConsumeItem = true;
                m_TutorialConsumeItemEquipment.SetActive(true);
                if (null != m_CreatedMissileHover)
                {
                    m_CreatedMissileHover.GetRacer().enabled = true;
                }
            }
            else if (kind == TutorialArea.TutorialKind.UseShield)
            {
                m_TutorialUseShield.SetActive(true);

                var destOwnerGamer = OwnerHoverController.OwnerGamer;
                // destOwnerGamer is captured now and compared with the owner when the callback
                // runs; the damage effect length is DurationSeconds truncated to int.
                CreateItem(m_CreatedMissileHover.OwnerGamer, m_MissileItemId, m_CreatedItemIdGenerator++, destOwnerGamer.GetGuid(), (Gamer gamer, AbstractConsumeItem item) =>
                {
                    if (destOwnerGamer == OwnerHoverController.OwnerGamer)
                    {
                        EItemCategories category = item.GetCategories();
                        if (EItemCategories.Bomb == category || EItemCategories.Missile == category)
                        {
                            RunMissileDamaged((int)item.Properties.DurationSeconds);
                        }
                    }
                });
            }
            activateSeconds += userInteractionSeconds;

            GameManager.Instance.PlayAudioEffect(audioClipTutorialAppear);
        }

        /// <summary>
        /// Dismisses the movement panel once, after the cooldown, and sets Time.timeScale back to
        /// 1.
        /// </summary>
        void OnClickedMovement()
        {
            if (null == m_TutorialMovement)
            {
                return;
            }
            if (0f < activateSeconds)
            {
                return;
            }
            if (m_bComplatedMovement)
            {
                return;
            }
            PlayButtonSound();
            m_bComplatedMovement = true;
            m_TutorialMovement.SetActive(false);
            Time.timeScale = 1f;
        }

        /// <summary>
        /// Same pattern as the movement handler, for the boost panel.
        /// </summary>
        void OnClickedBoost()
        {
            if (null == m_TutorialBoost)
            {
                return;
            }
            if (0f < activateSeconds)
            {
                return;
            }

            if (m_bComplatedBoost)
            {
                return;
            }
            PlayButtonSound();
            m_bComplatedBoost = true;
            m_TutorialBoost.SetActive(false);
            Time.timeScale = 1f;
        }

        /// <summary>
        /// The completion flag is set before the m_UsedMissile check, so only one click after the
        /// cooldown is accepted; m_UsedMissile is set only here.
        /// </summary>
        public void OnClickedItemBoxDescription()
        {
            if (0f < activateSeconds)
            {
                return;
            }
            if (m_bComplatedDescriptItemBox)
            {
                return;
            }
            m_bComplatedDescriptItemBox = true;
            if (m_UsedMissile)
            {
                return;
            }
            PlayButtonSound();
            m_TutorialDescriptItemBox.SetActive(false);
            m_UsedMissile = true;
            Time.timeScale = 1f;
        }

        /// <summary>
        /// The parked hover takes the player's velocity so it starts alongside. The missile is then
        /// fired through OnClickedUnOwnedConsumeItem if the control reports it at a positive slot
        /// order. That path needs m_bCanUseConsumeItem, which entering the WeaponEquipment area
        /// sets.
        /// </summary>
        public void OnClickedWeaponEquipment()
        {
            if (0f < activateSeconds)
            {
                return;
            }
            if (m_bComplatedWeaponEquipment)
            {
                return;
            }
            PlayButtonSound();
            if (m_CreatedMissileHover)
            {
                m_CreatedMissileHover.Parent.rb.velocity = OwnerHoverController.Parent.rb.velocity;
            }
            m_bComplatedWeaponEquipment = true;
            Time.timeScale = 1f;
            this.m_TutorialConsumeItemEquipment.SetActive(false);
            int ordered = userInterface.GetUnOwnedConsumeItemControl().FindOrdered(m_MissileItemId);
            if (0 < ordered)
            {
                OnClickedUnOwnedConsumeItem(ordered, m_MissileItemId);
            }
        }

        /// <summary>
        /// Fires the shield at the player's own hover the same way, then marks the parked hover as
        /// finished so DoItRoomControl no longer stamps a time on it.
        /// </summary>
        public void OnClickedUseShield()
        {
            if (0f < activateSeconds)
            {
                return;
            }

            if (m_bComplatedUseShield)
            {
                return;
            }
            PlayButtonSound();
            this.m_bComplatedUseShield = true;
            this.m_TutorialUseShield.SetActive(false);
            Time.timeScale = 1f;
            int ordered = userInterface.GetUnOwnedConsumeItemControl().FindOrdered(m_ShieldItemId);
            if (0 < ordered)
            {
                OnClickedUnOwnedConsumeItem(ordered, m_ShieldItemId);
            }
            m_CreatedMissileHover.IsRaceCompleted = true;
        }
        /// <summary>
        /// Shows the reward box and replaces the wallet when one is sent. It also stores the
        /// returned tutorial status locally, where the status check in RequestComplatedTutorial
        /// reads it.
        /// </summary>
        void OnDoItReceivedComplatedTutorial(ComplatedTutorialMessage message)
        {
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventTutorialComplete, FirebaseEvents.ParamsKind, ETutorialStatus.ComplatedTutorialGame.ToString());
            GameManager.Instance.RemoveProgressCircle();
            GameManager.Instance.CreateRewardResourceMessageBoxContent(message.DiamondCount, message.Coin, message.Battery, OnDoItClickedRewardResourceMessageBoxContent);
            if (null != message.Wallet)
            {
                GameManager.Instance.GetOwnerGamer().SetWallet(message.Wallet);
            }
            GameManager.Instance.GetBearerGamer().CosmosGamer.Content.TutorialStatus = message.TutorialStatus;
        }

        /// <summary>
        /// Inventories are refreshed before the tutorial garage scene is loaded.
        /// </summary>
        void OnDoItClickedRewardResourceMessageBoxContent()
        {
            GameManager.Instance.RequestInventories(() =>
            {
                GameManager.Instance.LoadScene(GameManager.SceneTutorialGarageName, string.Empty, string.Empty);
            });
        }

        /// <summary>
        /// Flips the post-processing behaviour and sets the button label from the resulting state.
        /// </summary>
        void OnClicked_PostProcess()
        {
            behaviour.enabled = !behaviour.isActiveAndEnabled;
            var txtBtn = this.btnPostProcessing.transform.GetComponentInChildren<Text>();
            txtBtn.text = behaviour.isActiveAndEnabled ? "Activated" : "DeActivated";
        }

        /// <summary>
        /// Nothing plays if OnStarted found no AudioSource.
        /// </summary>
        void PlayButtonSound()
        {
            if (null == audioSource)
            {
                return;
            }
            audioSource.PlayOneShot(audioClipConfirm);
        }

        /// <summary>
        /// The rank display is sized by HoverControllers.Count, which includes the parked hover
        /// when it exists. Rank calculation starts before the base race start runs.
        /// </summary>
        protected override void RaceStart()
        {
            userInterface.ActivateRank(true, HoverControllers.Count);
            StartCalculateRankControl();
            base.RaceStart();
        }
    }
}
