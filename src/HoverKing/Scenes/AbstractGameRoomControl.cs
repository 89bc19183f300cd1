/*
 * Runs the shared flow of a race room scene, and concrete rooms supply the start, per-frame and
 * item-collection steps. On start it reads the current room from GameRoomManager, loads its course
 * if one is set, and then calls the subclass's OnStarted. Gamers, hover controllers, item boxes
 * and consumable items are kept in lock-guarded registries. Gamers are keyed by session guid,
 * hover controllers by Gamer, and item boxes and items by their created ids. Hovers, items and
 * particles load asynchronously and are finished in completion callbacks. Each spawned item is
 * wired back to this class's handlers, which keep the item registry in step and spawn effects,
 * while a coroutine re-ranks all hovers every physics step for the forward and backward lookups.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using GalroVan.Models;
using GalroVan.HoverKing.Race;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.Items;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Utils;
using GalroVan.HoverKing.UserInterfaces;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Backends.Protocols.Columbus;
using static GalroVan.HoverKing.Games.GameRoomManager;

namespace GalroVan.HoverKing.Scenes
{
    /// <summary>
    /// Subclasses must implement OnStarted, OnUpdated, OnFixedUpdated, OnCollectCreatedItem and
    /// OnDoItComplatedMyCreatedHover, and may override the empty virtual hooks.
    /// </summary>
    public abstract class AbstractGameRoomControl : SceneControl
    {
        [Header("Enviorments")]
        [SerializeField]
        protected RaceManager m_RaceManager;

        [Header("Items")]
        [SerializeField]
        protected MissileDamagedControl missileDamagedControl;

        [Header("ItemBox")]
        [SerializeField]
        protected GameObject m_ItemboxPrefab;

        /// <summary>
        /// Returns a snapshot copied under the lock, so callers can iterate it while boxes are
        /// added or removed elsewhere.
        /// </summary>
        public List<ItemBoxObject> ItemBoxes { 
            get {
                List<ItemBoxObject> result = new();

                lock(m_CreatedItemBoxs)
                    result.AddRange(m_CreatedItemBoxs.Values);

                return result;
            }
        }

        public RaceManager RaceManager { get { return m_RaceManager; }}
        protected GameRoomProperties m_GameRoom;
        protected GameRoomStatus m_GameRoomStatus;

        /// <summary>
        /// Each read builds a new copy under m_HoverControllersLock, so sorting or editing the
        /// result never reorders the stored list.
        /// </summary>
        protected List<HoverController> HoverControllers { get { 
                List<HoverController> result = new();
                lock(m_HoverControllersLock) {
                    result.AddRange(m_HoverControllers);
                }
                return result; 
            }
        }
        /// <summary>
        /// Assigned only in OnComplatedMyCreatedHover and null until then; the forward and backward
        /// lookups and the appear handler read it.
        /// </summary>
        protected HoverController m_OwnerHoverController;
        public HoverController OwnerHoverController { get { return m_OwnerHoverController; }}
        protected bool m_IsRaceStarted = false;

        /// <summary>
        /// One lock guards both m_CreatedHoverControllers and m_HoverControllers so the dictionary
        /// and the list always change together.
        /// </summary>
        private object m_HoverControllersLock = new();
        /// <summary>
        /// Keyed by the Gamer object itself, so guid-based lookups first go through m_Gamers to get
        /// that object.
        /// </summary>
        private Dictionary<Gamer, HoverController> m_CreatedHoverControllers = new();
        private List<HoverController> m_HoverControllers = new();
        /// <summary>
        /// Maps session guid to Gamer; the first Gamer added for a guid is kept.
        /// </summary>
        private Dictionary<string, Gamer> m_Gamers = new();
        private Dictionary<int, ItemBoxObject> m_CreatedItemBoxs = new();
        /// <summary>
        /// Live consumable items keyed by their created id, filled and emptied by the item create
        /// and remove handlers.
        /// </summary>
        private Dictionary<long, AbstractConsumeItem> m_CreatedConsumeItems = new();

        /// <summary>
        /// True only while the status is exactly GameRoomGameProgress.
        /// </summary>
        public bool IsGameRoomStarted()
        {
            return GameRoomStatus.GameRoomGameProgress == m_GameRoomStatus;
        }

        /// <summary>
        /// Runs after the room is found and before any course is selected.
        /// </summary>
        protected virtual void OnPreStart()
        {

        }

        /// <summary>
        /// Sealed so every room follows the same order: check setup, fetch the room, run
        /// OnPreStart, then reach OnStarted.
        /// </summary>
        protected sealed override void DoStart()
        {
            if (null == m_RaceManager)
            {
                Debug.LogError("RaceManager is not set.");
            }

            // Without a room the scene goes back to the main menu and returns, so OnPreStart and
            // OnStarted are never called.
            m_GameRoom = GameRoomManager.Instance.GameRoom;
            if (m_GameRoom == null) {
                Debug.LogError("GameRoom is not empty.");
                GameManager.Instance.OnClickedGotoMainMenu();
                return;
            }

            OnPreStart();
            // A positive course id defers OnStarted until course selection calls back: id 3 gives
            // OnStarted(3) later. Zero or negative calls OnStarted(0) at once.
            if (0 < m_GameRoom.RaceCourseId)
            {
                RaceManager.MakecourseSelection(m_GameRoom.RaceCourseId, () => {
                    OnStarted(m_GameRoom.RaceCourseId);
                });
            }
            else
            {
                OnStarted(0);
            }
        }

        /// <summary>
        /// Unity calls this every frame; it only forwards to the subclass hook.
        /// </summary>
        private void Update()
        {
            OnUpdated();
        }

        /// <summary>
        /// Unity calls this every physics step; it only forwards to the subclass hook.
        /// </summary>
        private void FixedUpdate()
        {
            OnFixedUpdated();
        }

        protected abstract void OnStarted(int raceCourseId);
        protected abstract void OnUpdated();
        protected abstract void OnFixedUpdated();
        /// <summary>
        /// Does nothing when no damage control is assigned in the inspector.
        /// </summary>
        protected void RunMissileDamaged(int seconds) {
            if(null == missileDamagedControl)
                return;

            missileDamagedControl.RunDamaged(seconds);
        }

        /// <summary>
        /// Spawns at the start position registered for the race line, using its world position and
        /// Euler rotation, and starts the hover at the road's first race point.
        /// </summary>
        protected void CreateHover(Gamer gamer, int raceLineId, UnityAction<Gamer, HoverController> doItComplated) {
            Debug.LogFormat("CreateHover, RaceLine : {0}, Gamer : {1}", raceLineId, gamer.ToString());
            
            var startPosition = RaceManager.GetStartPositionManager().FindStartPosition(raceLineId);
            CreateHover(gamer, startPosition.transform.position, startPosition.transform.rotation.eulerAngles, RaceManager.GetRoadManager().GetFirstRacePoint(), doItComplated);
        }

        /// <summary>
        /// The hover appears only when the prefab load calls back. Owner is set and the controller
        /// initialized before it is placed, then the completion callback runs. The controller is
        /// not registered here; callers do that, for example through AddHoverController.
        /// </summary>
        protected void CreateHover(Gamer gamer, Vector3 position, Vector3 rotation, RacePoint racePoint, UnityAction<Gamer, HoverController> doItComplated) {
            Debug.Log(string.Format("AbstractGameRoomControl, Gamer Hover Id : {0}, Gamer Kind : {1}, Position : {2}, RacePoint PathId : {3}", gamer.CurrentHoverId, gamer.GetGamerKind(), position, racePoint.PathId));
            ResourceLoader.RequestDrawHover(gamer.CurrentHoverId, (GameObject hoverPrefab) => {
                GameObject createdHoverGameObject = GameObject.Instantiate(hoverPrefab);
                HoverController createdHoverController = createdHoverGameObject.GetComponent<HoverController>();
                createdHoverController.OwnerGamer = gamer;
                createdHoverController.OnHoverControllerInitalized(gamer, racePoint, this);
                createdHoverGameObject.transform.SetPositionAndRotation(position, Quaternion.Euler(rotation));

                doItComplated?.Invoke(gamer, createdHoverController);

                return;
            });
        }

        /// <summary>
        /// Hook for race point passes; empty by default.
        /// </summary>
        public virtual void OnPassRacePoint(HoverController hoverController, RacePoint racePoint) 
        {

        }

        /// <summary>
        /// Resolves both hovers only after the prefab loads. The target may be null, but with no
        /// source hover nothing is built and the callback never runs. Registration is not done
        /// here: it happens in the OnDoCreated handler passed to the item's Initialize.
        /// </summary>
        protected void CreateItem(Gamer gamer, int consumeItemId, long createdItemId, string destSessionUid, UnityAction<Gamer, AbstractConsumeItem> doItComplated) {
            ResourceLoader.RequestDrawItems(consumeItemId, (GameObject itemPrefab, EItemCategories kind, ItemPropertyItem item) => { 
                HoverController destHoverController = FindHoverController(destSessionUid);
                HoverController sourceHoverController = FindHoverController(gamer.GetGuid());
                if(null == sourceHoverController) {
                    return;
                }
                AbstractConsumeItem consumeItem = null;
                switch(kind) {
                    case EItemCategories.Missile:
                        consumeItem = MakeMissile(itemPrefab, sourceHoverController, destHoverController, consumeItemId, createdItemId);
                        break;
                    case EItemCategories.Bomb:
                        consumeItem = MakeBoom(itemPrefab, sourceHoverController, destHoverController, consumeItemId, createdItemId);
                        break;
                        
                    case EItemCategories.Shield:
                        // A shield acts on its owner, so the source hover is passed as the target
                        // too.
                        consumeItem = MakeShield(itemPrefab, sourceHoverController, sourceHoverController, consumeItemId, createdItemId);
                        break;

                    default:
                        // For an unknown category consumeItem stays null, so the failure below is
                        // logged and the callback is skipped.
                        Debug.LogErrorFormat("Abstract Consume Item Created is failure. Item Kind : {0}", kind);
                        break;
                }

                if(null != consumeItem)
                    doItComplated?.Invoke(gamer, consumeItem);
                else Debug.LogError(string.Format("AbstractGameRoomControl, Item make failed. ConsumeItemId : {0}", consumeItemId));
            });
        }

        /// <summary>
        /// An effect id with no asset bundle entry returns without invoking the callback.
        /// </summary>
        protected void CreateParticle(Gamer gamer, int effectId, UnityAction<Gamer, GameObject> doItComplated)
        {
            AssetbundleItem assetbundle = GameAssetsManager.Instance.GetAssetbundles().FindAssetbundle(effectId);
            if(null == assetbundle) {
                return;
            }

            GameAssetsManager.Instance.GameAssetBundle.LoadParticle(assetbundle, (GameObject ob) => {
                doItComplated?.Invoke(gamer, ob);
            });
        }

        /// <summary>
        /// The missile spawns at the source position plus MissileLocation, added in world space and
        /// not rotated with the hover. Without a prefab it becomes an empty object at the origin
        /// named by its created id.
        /// </summary>
        private AbstractConsumeItem MakeMissile(GameObject missilePrefab, HoverController sourceHover, HoverController destHover, int consumeItemId, long createdItemId) 
        {
            GameObject createdMissile = null;
            if(null != missilePrefab) {
                createdMissile = GameObject.Instantiate(missilePrefab, sourceHover.transform.position + sourceHover.MissileLocation, sourceHover.transform.rotation);
            } else {
                createdMissile = new GameObject(string.Format("Missile_{0}", createdItemId));
            }

            Missile newMissile = createdMissile.AddComponent<Missile>();
            AbstractConsumeItem.CreatedItemArgments createItemArgments = new AbstractConsumeItem.CreatedItemArgments() {
                    consumeItemId = consumeItemId, createdItemId = createdItemId,
                    sourceHover = sourceHover, destHover = destHover
            };
            // The first argument tells the item whether the local player's hover fired it. The
            // four handlers route its lifecycle back into this class.
            newMissile.Initialize(sourceHover == OwnerHoverController, createItemArgments,
                new AbstractConsumeItem.OnDoCreated(OnDoItConsumeItemCreated),
                new AbstractConsumeItem.OnDoAppear(OnDoItConsumeItemAppear),
                new AbstractConsumeItem.OnDoExplosion(OnDoItConsumeItemExplosion),
                new AbstractConsumeItem.OnDoRemove(OnDoItConsumeItemRemove));

            return newMissile;
        }

        /// <summary>
        /// The destHover parameter is not used; both ends of the shield are the source hover.
        /// </summary>
        private AbstractConsumeItem MakeShield(GameObject shieldPrefab, HoverController sourceHover, HoverController destHover, int consumeItemId, long createdItemId) 
        {
            GameObject createdShield = null;
            if(null != shieldPrefab) {
                createdShield = GameObject.Instantiate(shieldPrefab, sourceHover.transform.position + sourceHover.MissileLocation, sourceHover.transform.rotation);
            } else {
                createdShield = new GameObject(string.Format("Shield_{0}", createdItemId));
            }

            Shield newShield = createdShield.AddComponent<Shield>();
            AbstractConsumeItem.CreatedItemArgments createItemArgments = new AbstractConsumeItem.CreatedItemArgments() {
                    consumeItemId = consumeItemId, createdItemId = createdItemId,
                    sourceHover = sourceHover, destHover = sourceHover
            };
            newShield.Initialize(sourceHover == OwnerHoverController, createItemArgments,
                new AbstractConsumeItem.OnDoCreated(OnDoItConsumeItemCreated),
                new AbstractConsumeItem.OnDoAppear(OnDoItConsumeItemAppear),
                new AbstractConsumeItem.OnDoExplosion(OnDoItConsumeItemExplosion),
                new AbstractConsumeItem.OnDoRemove(OnDoItConsumeItemRemove));

            return newShield;
        }

        private AbstractConsumeItem MakeBoom(GameObject missilePrefab, HoverController sourceHover, HoverController destHover, int consumeItemId, long createdItemId) {
            // Like missile and shield, a bomb without a prefab gets a bare named object.
            GameObject createdBoom = null != missilePrefab
                ? GameObject.Instantiate(missilePrefab, sourceHover.transform.position + sourceHover.MissileLocation, sourceHover.transform.rotation)
                : new GameObject(string.Format("Bomb_{0}", createdItemId));

            // Set up the same way as missile and shield: same arguments, same four lifecycle
            // handlers.
            Bomb bomb = createdBoom.AddComponent<Bomb>();
            AbstractConsumeItem.CreatedItemArgments createItemArgments = new AbstractConsumeItem.CreatedItemArgments() {
                    consumeItemId = consumeItemId, createdItemId = createdItemId,
                    sourceHover = sourceHover, destHover = destHover
            };
            bomb.Initialize(sourceHover == OwnerHoverController, createItemArgments,
                new AbstractConsumeItem.OnDoCreated(OnDoItConsumeItemCreated),
                new AbstractConsumeItem.OnDoAppear(OnDoItConsumeItemAppear),
                new AbstractConsumeItem.OnDoExplosion(OnDoItConsumeItemExplosion),
                new AbstractConsumeItem.OnDoRemove(OnDoItConsumeItemRemove));

            return bomb;
        }

        /// <summary>
        /// Error hook; empty by default.
        /// </summary>
        protected virtual void OnError()
        {

        }

        /// <summary>
        /// Picks the racer with the smallest positive rank gap ahead of the owner. Owner at rank 4
        /// with others at 1, 2, 3 and 5 gives gaps 3, 2, 1 and -1, so rank 3 is returned. The 9999
        /// start lets any real gap win, and tied ranks (gap 0) are never chosen.
        /// </summary>
        protected HoverController FindForwardHoverController() {
            // The leader has no one ahead, so it logs and returns null.
            if(OwnerHoverController.CurrentRank == 1) {
                Debug.LogErrorFormat(string.Format("AbstractGameRoomControl, FindForwardHoverController is not failed. Current Rank : {0}", OwnerHoverController.CurrentRank));
                return null;
            }

            var orderedControllers = HoverControllers;
            int currentSessionRank = OwnerHoverController.CurrentRank;
            HoverController forwardHoverController = null;
            int minValue = 9999;
            foreach(var value in orderedControllers) {
                if(value == OwnerHoverController) {
                    continue;
                }

                int diffValue = currentSessionRank - value.CurrentRank;
                if(0 < diffValue && minValue > diffValue) {
                    forwardHoverController = value;
                    minValue = diffValue;
                }
            }

            // If no racer has a lower rank, forwardHoverController is still null at this point and
            // null is returned.
            Debug.Log(string.Format("AbstractGameRoomControl, Forward Hover is found. Gamer : {0}", forwardHoverController?.OwnerGamer.GetGuid()));
            return forwardHoverController;
        }

        /// <summary>
        /// Mirror of the forward search: the smallest positive gap behind the owner. Owner at rank
        /// 2 with others at 1, 3 and 4 gives gaps -1, 1 and 2, so rank 3 is returned. The
        /// descending sort does not change which racer wins.
        /// </summary>
        protected HoverController FindBackwardHoverController() {
            var orderedControllers = HoverControllers.OrderByDescending(v => v.CurrentRank).ToList();
            // An owner whose rank equals the number of hovers is last, so there is no one behind.
            if(OwnerHoverController.CurrentRank == orderedControllers.Count) {
                return null;
            }

            int currentSessionRank = OwnerHoverController.CurrentRank;
            HoverController backwardHoverController = null;
            int minValue = 9999;
            foreach(var value in orderedControllers) {
                if(value == OwnerHoverController) {
                    continue;
                }
                
                int diffValue = value.CurrentRank - currentSessionRank;
                if(0 < diffValue && minValue > diffValue) {
                    backwardHoverController = value;
                    minValue = diffValue;
                }
            }

            Debug.Log(string.Format("AbstractGameRoomControl, Backward Hover is found. Gamer : {0}", backwardHoverController?.OwnerGamer.GetGuid()));
            return backwardHoverController;
        }

        /// <summary>
        /// Sets the started flag before telling each registered hover's starter to begin.
        /// </summary>
        protected virtual void RaceStart()
        {
            m_IsRaceStarted = true;
            for(int i = 0; i < HoverControllers.Count; i++)
                HoverControllers[i].GetHover().StarterStart();
        }

        /// <summary>
        /// Registers the item under its created id; a duplicate id keeps the first item. Always
        /// returns true.
        /// </summary>
        protected virtual bool OnDoItConsumeItemCreated(HoverController sourceHover, HoverController destHover, AbstractConsumeItem item)
        {
            AddCreatedItem(item.CreatedItemId(), item);
            return true;
        }
        /// <summary>
        /// Skips when the item has no appear effect (id 0 or less). The particle is loaded through
        /// the local owner's gamer. It spawns at the target hover if that exists, otherwise at the
        /// item, and is parented to the item so it moves with it.
        /// </summary>
        protected virtual void OnDoItConsumeItemAppear(HoverController sourceHover, HoverController destHover, AbstractConsumeItem item) {
            int effectId = item.Properties.AppearEffectId;
            if(0 >= effectId) {
                return;
            }

            CreateParticle(OwnerHoverController.OwnerGamer, effectId, (Gamer gamer, GameObject praticlePrefab) => {
                // The target test uses Unity's object truth check, so a destroyed hover counts as
                // absent.
                GameObject createdParticle = GameObject.Instantiate(praticlePrefab, (destHover ? destHover.transform : item.transform).position, Quaternion.identity, item.transform);
                var mainParticle =  createdParticle.GetComponent<ParticleSystem>();
                if(null != mainParticle) {
                    // Lifetime comes from the root ParticleSystem's duration. Otherwise the
                    // longest child duration is used, and with no systems at all it is 0, so the
                    // object is destroyed at the end of the frame.
                    Destroy(createdParticle, mainParticle.main.duration);
                } else {
                    var particleSystems = createdParticle. GetComponentsInChildren<ParticleSystem>();
                    float duration = 0.0f;
                    foreach(var particle in particleSystems) {
                        if(duration < particle.main.duration)
                            duration = particle.main.duration;
                    }

                    Destroy(createdParticle, duration);
                }
            });
        }
        /// <summary>
        /// Skips when the item has no boom effect. Once the particle loads, the target's Explosion
        /// is called for every category, shields included.
        /// </summary>
        protected virtual void OnDoItConsumeItemExplosion(HoverController ownerHover, HoverController destHover, AbstractConsumeItem item) {
            int effectId = item.Properties.BoomEffectId;
            if(0 >= effectId) {
                return;
            }
            
            CreateParticle(ownerHover.OwnerGamer, effectId, (Gamer gamer, GameObject praticlePrefab) => {
                destHover?.Explosion();
                GameObject createdParticle = null;
                // Only missiles and bombs on a destination spawn an explosion particle. Other
                // categories return before any object is created.
                if(destHover && (item.GetCategories() == EItemCategories.Missile || item.GetCategories() == EItemCategories.Bomb))
                    createdParticle = GameObject.Instantiate(praticlePrefab, destHover.transform.position, Quaternion.identity);
                if(null == createdParticle)
                    return;
                var mainParticle =  createdParticle.GetComponent<ParticleSystem>();
                if(null != mainParticle) {
                    Destroy(createdParticle, mainParticle.main.duration);
                } else {
                    var particleSystems = createdParticle. GetComponentsInChildren<ParticleSystem>();
                    float duration = 0.0f;
                    foreach(var particle in particleSystems) {
                        if(duration < particle.main.duration)
                            duration = particle.main.duration;
                    }

                    Destroy(createdParticle, duration);
                }

            });
            
        }
        /// <summary>
        /// Removes the item only from the registry; its game object is not destroyed here.
        /// </summary>
        protected virtual void OnDoItConsumeItemRemove(HoverController ownerHover, AbstractConsumeItem item) {
            RemoveCreatedItem(item.CreatedItemId());
        }

        /// <summary>
        /// The stored status drives IsGameRoomStarted and ends the rank coroutine.
        /// </summary>
        protected void SetGameRoomStatus(GameRoomStatus status) {
            m_GameRoomStatus = status;
            Debug.Log("GameRoomStatus : " + m_GameRoomStatus);
        }

        protected GameRoomStatus GetGameRoomStatus() {
            return m_GameRoomStatus;
        }

        /// <summary>
        /// Needs both the prefab and a matching box position, otherwise it returns silently. The
        /// box is spawned as a child of that position and aligned with it.
        /// </summary>
        protected void CreateCreatedItemBox(int createdItemBoxId) {
            if(null == m_ItemboxPrefab) {
                return;
            }

            ItemBoxPosition itemBox = m_RaceManager.FindItemBox(createdItemBoxId);
            if(null == itemBox) {
                return;
            }

            var newItemObject = GameObject.Instantiate(m_ItemboxPrefab, itemBox.transform);
            newItemObject.transform.SetPositionAndRotation(itemBox.transform.position, itemBox.transform.rotation);

            var newItemBox = newItemObject.GetComponent<ItemBoxObject>();
            if(null != newItemBox) {
                // OnCollectCreatedItem becomes the box's collect callback. The box is registered
                // under the id it reports after SetItemBox; a prefab without ItemBoxObject stays
                // in the scene unregistered.
                newItemBox.SetItemBox(createdItemBoxId, OnCollectCreatedItem);
                AddCreatedItemBox(newItemBox.CreatedItemBoxId(), newItemBox);
            }
        }

        /// <summary>
        /// Called when a gamer collects a box; subclasses decide the result.
        /// </summary>
        protected abstract bool OnCollectCreatedItem(int createdItemBoxId, Gamer collectGamer);

        /// <summary>
        /// The first Gamer for a guid wins; later adds with the same guid are ignored.
        /// </summary>
        protected void AddGamer(string sessionGuid, Gamer gamer) {
            lock(m_Gamers) {
                if(!m_Gamers.ContainsKey(sessionGuid)) {
                    m_Gamers[sessionGuid] = gamer;
                }
            }
        }

        protected Gamer FindGamer(string sessionGuid) {
            Gamer result = null;
            lock(m_Gamers) {
                if(m_Gamers.ContainsKey(sessionGuid)) {
                    result = m_Gamers[sessionGuid];
                }
            }

            return result;
        }

        /// <summary>
        /// Only the guid mapping goes. The controller keyed by this Gamer stays registered, but
        /// FindHoverController by this guid now returns null.
        /// </summary>
        protected void RemoveGamer(string sessionGuid) {
            if(m_Gamers.ContainsKey(sessionGuid)) {
                m_Gamers.Remove(sessionGuid);
            }
        }

        /// <summary>
        /// Counts controllers registered per gamer, read under the shared lock.
        /// </summary>
        protected int GetCountOfHoverController() {
            int result = 0;
            lock(m_HoverControllersLock) {
                result = m_CreatedHoverControllers.Count;
            }

            return result;
        }

        /// <summary>
        /// Registers the gamer by guid first, then adds the controller to both collections only if
        /// the gamer has none. A second controller for the same gamer is dropped, so list and
        /// dictionary stay paired.
        /// </summary>
        protected void AddHoverController(Gamer gamer, HoverController hoverController) {
            AddGamer(gamer.GetGuid(), gamer);
            lock(m_HoverControllersLock) {
                if(!m_CreatedHoverControllers.ContainsKey(gamer)) {
                    m_CreatedHoverControllers[gamer] = hoverController;
                    m_HoverControllers.Add(hoverController);
                }
            }
        }

        /// <summary>
        /// Two-step lookup: guid to Gamer, then Gamer to controller. Either step missing gives
        /// null.
        /// </summary>
        protected HoverController FindHoverController(string sessionGuid) {
            Gamer gamer = FindGamer(sessionGuid);
            if(null == gamer) {
                return null;
            }

            HoverController result = null;
            lock(m_HoverControllersLock) {
                if(m_CreatedHoverControllers.ContainsKey(gamer)) {
                    result = m_CreatedHoverControllers[gamer];
                }
            }

            return result;
        }

        /// <summary>
        /// Removes the controller from both collections together. The gamer stays in m_Gamers, and
        /// the outcome is only logged.
        /// </summary>
        protected void RemoveHoverController(string sessionGuid) {
            Gamer gamer = FindGamer(sessionGuid);
            if(null == gamer) {
                return;
            }

            bool isSuccess = false;
            HoverController controller = FindHoverController(gamer.GetGuid());
            if(null != controller) {
                lock(m_HoverControllersLock) {
                    if(m_CreatedHoverControllers.ContainsKey(gamer)) {
                        isSuccess = true;
                        m_CreatedHoverControllers.Remove(gamer);
                        m_HoverControllers.Remove(controller);
                    }
                }
            }

            Debug.LogFormat(string.Format("AbstractGameRoomControl, Remove CratedHoverController Success : {0}, Session Guid : {1}", isSuccess, gamer.ToString()));
        }

        /// <summary>
        /// The first box registered under an id wins.
        /// </summary>
        protected void AddCreatedItemBox(int createdItemBoxId, ItemBoxObject itembokObject) {
            lock(m_CreatedItemBoxs) {
                if(!m_CreatedItemBoxs.ContainsKey(createdItemBoxId)) {
                    m_CreatedItemBoxs[createdItemBoxId] = itembokObject;
                }
            }
        }

        protected ItemBoxObject FindCreatedItemBox(int createdItemBoxId) {
            ItemBoxObject result = null;
            lock(m_CreatedItemBoxs) {
                if(m_CreatedItemBoxs.ContainsKey(createdItemBoxId)) {
                    result = m_CreatedItemBoxs[createdItemBoxId];
                }
            }

            return result;
        }

        /// <summary>
        /// Takes the box out of the registry under the lock, then calls RemoveItemBoxObject outside
        /// it. The truth check skips a missing or already destroyed box.
        /// </summary>
        protected void RemoveCreatedItemBox(int createdItemBoxId) {
            ItemBoxObject result = null;
            lock(m_CreatedItemBoxs) {
                if(m_CreatedItemBoxs.ContainsKey(createdItemBoxId)) {
                    result = m_CreatedItemBoxs[createdItemBoxId];
                    m_CreatedItemBoxs.Remove(createdItemBoxId);
                }
            }

            if(result)
                result.RemoveItemBoxObject();
        }

        /// <summary>
        /// The first item registered under an id wins.
        /// </summary>
        protected void AddCreatedItem(long createdItemId, AbstractConsumeItem item) {
            lock(m_CreatedConsumeItems) {
                if(!m_CreatedConsumeItems.ContainsKey(createdItemId)) {
                    m_CreatedConsumeItems[createdItemId] = item;
                }
            }
        }

        protected AbstractConsumeItem FindCreateItem(long createdItemId) {
            AbstractConsumeItem result = null;
            lock(m_CreatedConsumeItems) {
                if(m_CreatedConsumeItems.ContainsKey(createdItemId)) {
                    result = m_CreatedConsumeItems[createdItemId];
                }
            }

            return result;
        }

        /// <summary>
        /// Removing an unknown id does nothing.
        /// </summary>
        protected void RemoveCreatedItem(long createdItemId) {
            lock(m_CreatedConsumeItems) {
                if(m_CreatedConsumeItems.ContainsKey(createdItemId)) {
                    m_CreatedConsumeItems.Remove(createdItemId);
                }
            }
        }

        /// <summary>
        /// Order matters: the owner is set before registration and before the subclass hook, so the
        /// hook already sees OwnerHoverController. Engine ignition comes last.
        /// </summary>
        protected virtual void OnComplatedMyCreatedHover(Gamer createdGamer, HoverController hoverController, 
            OwnedConsumeItemControl.OnClickedOwnedConsumeItem onDoItClickedOwned, UnOwnedConsumeItemControl.OnClickedOwnedConsumeItem onDoItClickedUnOwned) {
            m_OwnerHoverController = hoverController;
            AddHoverController(createdGamer, hoverController);

            OnDoItComplatedMyCreatedHover(createdGamer, m_OwnerHoverController, onDoItClickedOwned, onDoItClickedUnOwned);
            OwnerHoverController.Parent.engine.ignition = true;
        }

        protected abstract void OnDoItComplatedMyCreatedHover(Gamer createdGamer, HoverController hoverController, OwnedConsumeItemControl.OnClickedOwnedConsumeItem onDoItClickedOwned, UnOwnedConsumeItemControl.OnClickedOwnedConsumeItem onDoItClickedUnOwned);

        /// <summary>
        /// Each call starts another rank loop; nothing here stops an earlier one.
        /// </summary>
        protected void StartCalculateRankControl() {
            StartCoroutine(DoItCalculateRank());
        }

        IEnumerator DoItCalculateRank()
        {
            // The loop runs while the status enum value is below GameRoomFinished, so it depends
            // on the enum order. Any status declared after GameRoomFinished also stops the loop.
            while(GameRoomStatus.GameRoomFinished > m_GameRoomStatus)
            {
                // Sorts a fresh copy using HoverController's default comparison, then gives ranks
                // by position: with three hovers, the first after sorting gets 1 and the last gets
                // 3.
                var orderControllers = HoverControllers;
                orderControllers.Sort();
                for (int i = 0; i < orderControllers.Count; i++ )
                    orderControllers[i].CurrentRank = (i + 1);

                // Yields once per physics step, so ranks are refreshed at the fixed update rate
                // until the status reaches GameRoomFinished.
                yield return new WaitForFixedUpdate();
            }
        }

    }
}
