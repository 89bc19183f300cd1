/*
 * Runs the network side of a multiplayer hover race scene: it builds the local and remote hovers,
 * exchanges race events with the Columbus server, and closes out the race through reward,
 * advertisement and purchase steps. OnStarted registers every packet handler and creates the local
 * hover, whose completion sends GamerEnter; the reply creates the other gamers' hovers and, once
 * all exist, GamerEnterComplated is sent. Countdown and start notices then move the room status
 * forward, after which OnFixedUpdated streams the local hover's movement on every physics step.
 * Item, effect and race point handlers send local actions out and replay remote ones onto the
 * matching hovers, which are looked up by session id. The result notice stores race data that
 * DoRaceResultExit uses later, before the player returns to the wait room scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using GalroVan.HoverKing;
using GalroVan.HoverKing.Backends;
using GalroVan.HoverKing.Backends.Protocols;
using GalroVan.HoverKing.Backends.Protocols.Common;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.HoverKing.Backends.Protocols.Columbus;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.Race;
using GalroVan.HoverKing.UserInterfaces;
using GalroVan.HoverKing.Utils.MessageParser;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Backends.Protocols.Satellite;

namespace GalroVan.HoverKing.Scenes
{
    /// <summary>
    /// Builds on the base race control through the overridden OnStarted, OnFixedUpdated, item and
    /// race point callbacks, turning local events into Columbus messages and server notices into
    /// hover updates.
    /// </summary>
    public class GameRoomControl : RaceGameRoomControl
    {
        /// <summary>
        /// The local gamer's session id, copied from GameRoomManager in OnStarted and used as the
        /// id of the local MyGamer.
        /// </summary>
        string m_SessionUid;
        /// <summary>
        /// Number of hovers still to be created before GamerEnterComplated may be sent. It is set
        /// from the server's member count, then decremented once for the local gamer and once for
        /// each finished remote hover.
        /// </summary>
        int m_GameRoomMembersCount = 0;

        /// <summary>
        /// Items fired by the local hover: added when the base reports one created and removed when
        /// it reports one removed, with each access wrapped in a lock on the list.
        /// </summary>
        private List<AbstractConsumeItem> m_MovementItems = new List<AbstractConsumeItem>();

        /// <summary>
        /// Race data stored from the result notice, because the reward callbacks and
        /// DoRaceResultExit run later; raceLeagueId and raceMilliSeconds feed RaceFinished and the
        /// leaderboard update.
        /// </summary>
        private int raceLeagueId = 0;
        private int raceCourseId = 0;
        private long raceMilliSeconds = 0;

        /// <summary>
        /// Reward id from the result notice, sent back together with the advertisement outcome when
        /// the reward is claimed.
        /// </summary>
        private string gamerRewardId;

        private string gameRoomId;
        #region << Event Function >>
        public GameRoomControl()
        {
            
        }

        /// <summary>
        /// Binds each Columbus packet id to its handler. It runs in OnStarted before GamerEnter is
        /// sent, so the GamerEnter reply and the room notices already have a handler when they
        /// arrive.
        /// </summary>
        private void RegisterPacket()
        {
            // Competition Room Packet Receive Events.
            
            GameManager.Instance.Columbus.RegisterPackProc(PacketID.GamerEnter, new ColumbusClient.OnReadMessage(OnReadGamerEnter));
            GameManager.Instance.Columbus.RegisterPackProc(PacketID.GamerEnterNoti, new ColumbusClient.OnReadMessage(OnReadGamerEnterNoti));
            GameManager.Instance.Columbus.RegisterPackProc(PacketID.GamerLeaveNoti, new ColumbusClient.OnReadMessage(OnReadGamerLeaveNoti));
            GameManager.Instance.Columbus.RegisterPackProc(PacketID.GamerMovementNoti, new ColumbusClient.OnReadMessage(OnReadGamerMovementNoti));
            GameManager.Instance.Columbus.RegisterPackProc(PacketID.GamerPassRacePointNoti, new ColumbusClient.OnReadMessage(OnReadGamerPassRacePointNoti));
            GameManager.Instance.Columbus.RegisterPackProc(PacketID.GamerUsedItem, new ColumbusClient.OnReadMessage(OnReadGamerUseItem));
            GameManager.Instance.Columbus.RegisterPackProc(PacketID.GamerUsedItemNoti, new ColumbusClient.OnReadMessage(OnReadGamerUseItemNoti));
            GameManager.Instance.Columbus.RegisterPackProc(PacketID.GamerItemMovement, new ColumbusClient.OnReadMessage(OnReadGamerItemMovement));
            GameManager.Instance.Columbus.RegisterPackProc(PacketID.GamerItemMovementNoti, new ColumbusClient.OnReadMessage(OnReadGamerItemMovementNoti));
            GameManager.Instance.Columbus.RegisterPackProc(PacketID.GamerEffectMovementNoti, new ColumbusClient.OnReadMessage(OnReadGamerEffectMovementNoti));
            GameManager.Instance.Columbus.RegisterPackProc(PacketID.GamerCollectedItem, new ColumbusClient.OnReadMessage(OnReadGamerCollectedItem));
            GameManager.Instance.Columbus.RegisterPackProc(PacketID.GamerCollectedItemNoti, new ColumbusClient.OnReadMessage(OnReadGamerCollectedItemNoti));
            GameManager.Instance.Columbus.RegisterPackProc(PacketID.GameRoomCreateItemNoti, new ColumbusClient.OnReadMessage(OnReadGameRoomCreateItemNoti));
            GameManager.Instance.Columbus.RegisterPackProc(PacketID.GameRoomRaceStartCountdownNoti, new ColumbusClient.OnReadMessage(OnReadGameRoomRaceStartCountdownNoti));
            GameManager.Instance.Columbus.RegisterPackProc(PacketID.GameRoomRaceStartNoti, new ColumbusClient.OnReadMessage(OnReadGameRoomRaceStartNoti));
            GameManager.Instance.Columbus.RegisterPackProc(PacketID.GameRoomRaceEndCountdownNoti, new ColumbusClient.OnReadMessage(OnReadGameRoomRaceEndCountdownNoti));
            GameManager.Instance.Columbus.RegisterPackProc(PacketID.GameRoomRaceResultNoti, new ColumbusClient.OnReadMessage(OnReadGameRoomRaceResultNoti));
            GameManager.Instance.Columbus.RegisterPackProc(PacketID.GameRoomRemovedNoti, new ColumbusClient.OnReadMessage(OnReadGameRoomRemovedNoti));
        }

        /// <summary>
        /// Callback for the local hover. It passes the owned and unowned item button handlers to
        /// the base setup, then asks the server to enter the room; OnReadGamerEnter handles the
        /// reply.
        /// </summary>
        protected void OnComplatedMyCreatedHover(Gamer createdGamer, HoverController hoverController)
        {
            base.OnComplatedMyCreatedHover(createdGamer, hoverController,
                new OwnedConsumeItemControl.OnClickedOwnedConsumeItem(OnClickedOwnedConsumeItemElement),
                new UnOwnedConsumeItemControl.OnClickedOwnedConsumeItem(OnClickedUnOwnedConsumeItemElement)
            );

            GamerEnterMessage message = new GamerEnterMessage();
            // Fills Important with a random whole number from 1 to 99999. Random.Range with ints
            // excludes the upper bound, so the ceiling leaves the value as it is.
            message.Important = Mathf.CeilToInt(Random.Range(1, 100000));
            GameManager.Instance.Columbus.SendMessage(PacketID.GamerEnter, message);
        }

        /// <summary>
        /// Callback for each remote hover. The ColumbusMovement component added here is what
        /// OnReadGamerMovementNoti later feeds with server positions.
        /// </summary>
        private void OnComplatedOtherCreateHover(Gamer createdGamer, HoverController hoverController)
        {
            if (null == hoverController.gameObject.AddComponent<ColumbusMovement>())
            {
                Debug.LogErrorFormat("GameRoomControl, Hover Controller add columbusmovement. Gamer : {0}", createdGamer.ToString());
            }

            AddHoverController(createdGamer, hoverController);

            // Counts this hover off the total that DoItCheckCreatedHover waits on. Hovers from
            // later enter notices push the count below zero, and the wait loop accepts that.
            --m_GameRoomMembersCount;
        }

        /// <summary>
        /// Checks once per fixed update until every expected hover exists, then tells the server
        /// this client has finished loading. Example: a room count of 3 drops to 2 for the local
        /// gamer in OnReadGamerEnter, then reaches 0 once both remote hovers finish, which ends the
        /// loop.
        /// </summary>
        private IEnumerator DoItCheckCreatedHover()
        {
            while(0 < m_GameRoomMembersCount)
            {
                yield return new WaitForFixedUpdate();
            }

            GamerEnterComplatedMessage message = new GamerEnterComplatedMessage();
            message.ComplatedDateTimeSeconds = System.DateTime.UtcNow.Ticks;
            GameManager.Instance.Columbus.SendMessage(PacketID.GamerEnterComplated, message);

            Debug.LogFormat("GameRoomControl, send GamerEnterComplatedMessage HoverCount : {0}",
                GetCountOfHoverController());

            yield break;
        }

        /// <summary>
        /// Leaves the race: the socket is closed with the Completed kind when a client exists, and
        /// then the wait room scene loads.
        /// </summary>
        private void OnDoItClickedRaceRewardDomain()
        {
            var columbus = GameManager.Instance.Columbus;
            if (null != columbus)
            {
                columbus.DisConnectSocket(DisconnectKind.Completed);
            }
            
            GameManager.Instance.LoadScene(GameManager.SceneGameWaitRoomName, "SCENES/STR_SCENE_MOVE_WAITGAMEROOM", string.Empty);
        }
#endregion
#region << Server Message Events >>
        /// <summary>
        /// Server reply to our GamerEnter. A parse failure or a result other than success drops the
        /// connection as a game error.
        /// </summary>
        private void OnReadGamerEnter(byte[] buffers)
        {
            var gamerEnterMessage = GamerEnterMessage.Parser.ParseFrom(buffers);
            if(null == gamerEnterMessage)
            {
                Debug.LogErrorFormat("[Protobuf] EnterGamerMessage parse failure. Buffer Size : {0}", buffers.Length);
                GameManager.Instance.Columbus.DisConnectSocket(DisconnectKind.GameError);
                return;
            }

            if(gamerEnterMessage.Result != EResponseResult.Success)
            {
                Debug.LogErrorFormat("GameRoomControl, Enter Gamer is failure.");
                GameManager.Instance.Columbus.DisConnectSocket(DisconnectKind.GameError);
                return;
            }

            SetGameRoomStatus(GameRoomStatus.GameRoomRecurited);
            userInterface.SetColumbusStatus("STR_DRAW_HOVER");
            
            // The total includes the local gamer, which is why one extra decrement follows the
            // loop.
            m_GameRoomMembersCount = gamerEnterMessage.GameRoomMemberCount;
            
            foreach(var gamer in gamerEnterMessage.Gamers)
            {
                OtherGamer otherGamer = new OtherGamer(gamer.SessionUid, gamer.EquipList);
                // Each of these hovers finishes through OnComplatedOtherCreateHover, which
                // decrements the pending count.
                CreateHover(otherGamer, gamer.RaceLineId, OnComplatedOtherCreateHover);
            }

            --m_GameRoomMembersCount;

            // Starts the wait for all hovers; the message announcing completion is sent from
            // there.
            StartCoroutine(DoItCheckCreatedHover());
        }

        /// <summary>
        /// Handles a player who joined after us and builds their hover the same way as those in the
        /// enter reply. Its completion also decrements the member count.
        /// </summary>
        private void OnReadGamerEnterNoti(byte[] buffers)
        {
            var request = GamerEnterNotiMessage.Parser.ParseFrom(buffers);
            
            if(null == request)
            {
                Debug.LogErrorFormat("[Protobuf] EnterGamerNotiMessage parse failure. Buffer Size : {0}", buffers.Length);
                GameManager.Instance.Columbus.DisConnectSocket(DisconnectKind.GameError);
                return;
            }

            Debug.LogFormat("GameRoomControl, EnterGamerNoti. Session Guid : {0}", request.Gamer.SessionUid);

            SetColumbusStatus("STR_DRAW_OTHER_HOVERS");

            GameRoomGamer gamer = request.Gamer;
            OtherGamer otherGamer = new OtherGamer(gamer.SessionUid, gamer.EquipList);
            CreateHover(otherGamer, gamer.RaceLineId, OnComplatedOtherCreateHover);
        }

        private void OnReadGameRoomRemovedNoti(byte[] buffers)
        {
        }

        /// <summary>
        /// Only switches the status; from GameRoomGameProgress onward, OnFixedUpdated begins
        /// sending movement.
        /// </summary>
        private void OnReadGameRoomRaceStartNoti(byte[] buffers)
        {
            SetGameRoomStatus(GameRoomStatus.GameRoomGameProgress);
        }

        /// <summary>
        /// Shows the rank display sized to the current hover count, starts rank calculation and the
        /// local race start, then runs the on-screen countdown, whose end only logs.
        /// </summary>
        private void OnReadGameRoomRaceStartCountdownNoti(byte[] buffers)
        {
            SetGameRoomStatus(GameRoomStatus.GameRoomCountDownStarted);

            userInterface.ActivateRank(true, HoverControllers.Count);
            
            StartCalculateRankControl();
            userInterface.RaceStart();
            RaceStart();
            CreateCountDown(OnComplatedCountDown);
        }

        /// <summary>
        /// Removes the leaving player's hover from the room list before destroying its object, then
        /// resizes the rank display; the resize runs even when no hover matched.
        /// </summary>
        private void OnReadGamerLeaveNoti(byte[] buffers)
        {
            var notiMessage = GamerLeaveNotiMessage.Parser.ParseFrom(buffers);
            if(null == notiMessage)
            {
                Debug.LogErrorFormat("[Protobuf] EnterGamerNotiMessage parse failure. Buffer Size : {0}", buffers.Length);
                GameManager.Instance.Columbus.DisConnectSocket(DisconnectKind.GameError);
                return;
            }

            HoverController hover = FindHoverController(notiMessage.SessionUid);
            if(null != hover)
            {
                Debug.LogFormat("GameRoomControl, Remove HoverController : SessionUid : {0}", notiMessage.SessionUid);
                RemoveHoverController(notiMessage.SessionUid);
                Destroy(hover.gameObject);
            }

            userInterface.ActivateRank(true, HoverControllers.Count);
        }

        /// <summary>
        /// Applies one remote movement update: position goes through ColumbusMovement, the booster
        /// is switched on or off by the IsBoost flag of every message, and the race is marked
        /// complete when the server reports the gamer finished. An unknown session id is only
        /// logged.
        /// </summary>
        private void OnReadGamerMovementNoti(byte[] buffers)
        {
            var noti = GamerMovementNotiMessage.Parser.ParseFrom(buffers);
            if(null == noti)
            {
                Debug.LogError(string.Format("GameRoomControl, GamerPassRacePointNotiMessage parse failure. Buffer Size : {0}", buffers.Length));
                GameManager.Instance.Columbus.DisConnectSocket(DisconnectKind.GameError);
                return;
            }
                        
            var hover = FindHoverController(noti.SessionUid);
            if(null != hover)
            {
                ColumbusMovement columbus = hover.gameObject.GetComponent<ColumbusMovement>();
                if(null != columbus)
                {
                    columbus.Movement(noti.Movement);
                }
                
                if(noti.Movement.IsBoost)
                {
                    hover.GetHover().BoosterStart();
                }
                else
                {
                    hover.GetHover().BoosterEnd();
                }

                if(noti.IsFinished)
                {
                    hover.IsRaceCompleted = true;
                    Debug.Log(string.Format("GameRoomControl, Race Completed Guid : {0} is completed.", hover.OwnerGamer.GetGuid()));
                }
            }
            else
            {
                Debug.LogErrorFormat("GameRoomControl, HoverController is not found, Session Uid : {0}",
                    noti.SessionUid);
            }            
        }

        /// <summary>
        /// Moves a remote hover's current race point to the one with the sent id; an id the road
        /// manager cannot find is ignored.
        /// </summary>
        private void OnReadGamerPassRacePointNoti(byte[] buffers)
        {            
            var noti = GamerPassRacePointNotiMessage.Parser.ParseFrom(buffers);
            if(null == noti)
            {
                Debug.LogError(string.Format("GameRoomControl, GamerPassRacePointNotiMessage parse failure. Buffer Size : {0}", buffers.Length));
                GameManager.Instance.Columbus.DisConnectSocket(DisconnectKind.GameError);
                return;
            }
                        
            var hover = FindHoverController(noti.SessionUid);
            if(null != hover)
            {
                var racePoint = m_RaceManager.GetRoadManager().Find(noti.RacePointId);
                if(null != racePoint)
                {
                    hover.SetRacePoint(racePoint);
                }
            }
            else
            {
                Debug.LogErrorFormat("GameRoomControl, HoverController is not found, Session Uid : {0}",
                    noti.SessionUid);
            }
        }

        /// <summary>
        /// Reply to our own item use. Only on success is the item taken out of the owned or unowned
        /// slot list, chosen by the IsOwned flag sent back.
        /// </summary>
        private void OnReadGamerUseItem(byte[] buffers)
        {
            var request = GamerUsedItemMessage.Parser.ParseFrom(buffers);
            if(null == request)
            {
                Debug.LogError(string.Format("GameRoomControl, GamerUsedItemMessage parse failure. Buffer Size : {0}", buffers.Length));
                GameManager.Instance.Columbus.DisConnectSocket(DisconnectKind.GameError);
                return;
            }

            if(request.Result != EResponseResult.Success)
            {
                return;
            }

            if(request.IsOwned)
            {
                userInterface.GetOwnedConsumeItemControl().UsedConsumeItem(request.ConsumeItemId);
            }
            else
            {
                userInterface.GetUnOwnedConsumeItemControl().UsedConsumeItem(request.ConsumeItemId);
            }
        }

        /// <summary>
        /// Notice of an item used by any gamer. The item is spawned from the owner's hover toward
        /// the target, and the damage reaction runs only when the local gamer is the target and did
        /// not fire the item themselves.
        /// </summary>
        private void OnReadGamerUseItemNoti(byte[] buffers)
        {
            var request = GamerUsedItemNotiMessage.Parser.ParseFrom(buffers);
            if(null == request)
            {
                Debug.LogErrorFormat("GameRoomControl, GamerUsedItemNotiMessage parse failure. Buffer Size : {0}", buffers.Length);
                GameManager.Instance.Columbus.DisConnectSocket(DisconnectKind.GameError);
                return;
            }


            HoverController ownerHover = FindHoverController(request.OwnerSessionUid);
            if(null == ownerHover)
            {
                return;
            }

            CreateItem(ownerHover.OwnerGamer, request.ConsumeItemId, request.CreatedItemId, request.DestSessionUid, null);

            if(request.DestSessionUid == OwnerHoverController.OwnerGamer.GetGuid() && request.DestSessionUid != request.OwnerSessionUid)
            {
                RunMissileDamaged(3);
            }
        }

        private void OnReadGamerItemMovement(byte[] buffers)
        {
        }

        private void OnReadGamerItemMovementNoti(byte[] buffers)
        {
            var noti = GamerItemMovementNotiMessage.Parser.ParseFrom(buffers);
            if(null == noti)
            {
                return;
            }

            var movement = noti.Movement;

            AbstractConsumeItem item = FindCreateItem(movement.CreatedItemId);
        }
        
        /// <summary>
        /// Plays an item effect on the target hover. The source and the target must both still be
        /// in the room, or the notice is dropped.
        /// </summary>
        private void OnReadGamerEffectMovementNoti(byte[] buffers)
        {
            var request = GamerEffectMovementNotiMessage.Parser.ParseFrom(buffers);
            if(null == request)
            {
                return;
            }

            HoverController sourceHover = FindHoverController(request.Movement.SourceSessionUid);
            if(null == sourceHover)
            {
                return;
            }

            HoverController destHover = FindHoverController(request.Movement.DestSessionUid);
            if(null == destHover)
            {
                return;
            }

            CreateParticle(
                sourceHover.OwnerGamer,
                request.Movement.CreatedEffectId,
                (Gamer gamer, GameObject particlePrefab) =>
                {
                    // The instance is parented to the target hover so that it follows it.
                    GameObject particleInstance = Instantiate(particlePrefab, destHover.transform.position, Quaternion.identity, destHover.transform);
                    ParticleSystem particleSystem = particleInstance.GetComponent<ParticleSystem>();
                    // The instance lives as long as its particles: the root system's own duration,
                    // or else the longest duration among the child systems. Example: children
                    // lasting 1.5 and 2.0 seconds give 2.0; with no systems at all the duration
                    // stays 0.
                    if(null != particleSystem)
                    {
                        Destroy(particleInstance, particleSystem.main.duration);
                    }
                    else
                    {
                        ParticleSystem[] particles = particleInstance.GetComponentsInChildren<ParticleSystem>();

                        float duration = 0.0f;

                        foreach(var particle_ in particles)
                        {
                            if(duration < particle_.main.duration)
                            {
                                duration = particle_.main.duration;
                            }
                        }
                        Destroy(particleInstance, duration);
                    }
                });
        }

        /// <summary>
        /// Reply to our own item box pickup. A ConsumeItemId of zero or below means nothing was
        /// awarded. Only item box entries are opened, and each grants ItemBoxGiveItemCount of
        /// ItemBoxGiveItemId into the unowned item slots.
        /// </summary>
        private void OnReadGamerCollectedItem(byte[] buffers)
        {
            var request = GamerCollectedItemMessage.Parser.ParseFrom(buffers);
            if(null == request)
            {
                return;
            }
            
            if(request.Result != EResponseResult.Success)
            {
                return;
            }

            if(0 >= request.ConsumeItemId)
            {
                return;
            }

            var item = GameAssetsManager.Instance.GetItems().FindItem(request.ConsumeItemId);
            if(null == item)
            {
                Debug.LogErrorFormat("GameRoomControl, Item Collect failure, ItemBox Id : {0}, ConsumeItemId : {1}",
                    request.ItemBoxId, request.ConsumeItemId);
                return;
            }

            if(item.Category != Backends.Protocols.Games.EItemCategories.ItemBox)
            {
                return;
            }

            userInterface.GetUnOwnedConsumeItemControl().EquipConsumeItem(
                item.ItemProperty.ItemBoxGiveItemId,
                item.ItemProperty.ItemBoxGiveItemCount);
        }

        /// <summary>
        /// Removes the collected box locally, whoever picked it up.
        /// </summary>
        private void OnReadGamerCollectedItemNoti(byte[] buffers)
        {
            var request = GamerCollectedItemNotiMessage.Parser.ParseFrom(buffers);
            if(null == request)
            {
                return;
            }

            int itemboxId = request.ItemBoxId;
            RemoveCreatedItemBox(itemboxId);
        }
        
        private void OnReadGameRoomRaceEndCountdownNoti(byte[] buffers)
        {
            UnityEngine.Debug.Log("GameRoom Race End Countdown.");
        }

        /// <summary>
        /// Ends the local race. Marking the client and the local hover as completed stops
        /// OnFixedUpdated from sending movement.
        /// </summary>
        private void OnReadGameRoomRaceResultNoti(byte[] buffers)
        {
            var request = GameRoomRaceResultNotiMessage.Parser.ParseFrom(buffers);
            if(null == request)
            {
                Debug.LogError(string.Format("GameRoomControl, GameRoomRaceResultNotiMessege parse failed. Buffer Size : {0}", buffers?.Length));
                return;
            }

            GameManager.Instance.Columbus.IsCompleted = true;
            OwnerHoverController.IsRaceCompleted = true;
            Debug.Log(string.Format("GameRoomControl, Race Completed Guid : {0} is completed.", OwnerHoverController.OwnerGamer.GetGuid()));

            raceLeagueId = request.RaceLeagueId;
            raceCourseId = request.RaceCourseId;
            raceMilliSeconds = request.FinishedInform.Seconds;

            gamerRewardId = request.GamerRewardId;
            gameRoomId = request.GameRoomId;
            
            userInterface.DeActivatedUserInterface();

            RunFinishEffect();

            var ownerGuid = GameManager.Instance.GetOwnerGamer().GetGuid();
            // Fetches the reward document asynchronously. Its rank is passed to RaceFinished, and
            // a null document skips RaceFinished.
            GameManager.Instance.Cosmos.RequestGamerRewardDocument(ownerGuid, request.GamerRewardId, document =>
            {
                if(null == document)
                {
                    return;
                }

                RaceFinished(this.raceLeagueId, document.GamerReward.Rank, this.raceMilliSeconds, true, false);
            });
        }

        /// <summary>
        /// Runs when the result screen is left. A leaderboard score is posted only for a positive
        /// race time and only in the scene named 3.GameRoom.Port. With bAdvertisement a rewarded ad
        /// plays first and its outcome is passed on; otherwise the outcome is false.
        /// </summary>
        protected override void DoRaceResultExit(bool bAdvertisement)
        {
            if(raceMilliSeconds > 0)
            {
                if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("3.GameRoom.Port"))
                {
                    SocialAchievements.UpdateLeaderboard(
                        "LEADERBOARD_ID_PLACEHOLDER", // Leaderboard
                        raceMilliSeconds
                        );
                }
            }

            if(bAdvertisement)
            {
                GameManager.Instance.GetAdvertisementsControl().ShowRewardedAdvertisement(OnDoItComplatedAdvertisement);
            }
            else
            {
                OnDoItComplatedAdvertisement(false);                
            }
        }

        /// <summary>
        /// Shows a progress indicator while the reward claim, carrying the ad outcome, is sent.
        /// </summary>
        private void OnDoItComplatedAdvertisement(bool bSuccess)
        {
            GameManager.Instance.MakeProgressCircle();
            GameManager.Instance.RequestGamerReward(gamerRewardId, bSuccess, OnCosmosPut_GamerRewardMessage);
        }

        /// <summary>
        /// Result of the reward claim. On null the player leaves at once. Otherwise the purchases
        /// in the message are applied first, then the time scale is set back to normal speed and
        /// the player leaves.
        /// </summary>
        private void OnCosmosPut_GamerRewardMessage(GamerRewardMessage message)
        {
            GameManager.Instance.RemoveProgressCircle();

            if(null == message)
            {
                OnDoItClickedRaceRewardDomain();
                return;
            }
            
            GameManager.Instance.MakePurchased(message.Purchased, () =>
            {
                Time.timeScale = 1.0f;
                OnDoItClickedRaceRewardDomain();
            });
        }

        /// <summary>
        /// Places each item box that the server created for the room.
        /// </summary>
        private void OnReadGameRoomCreateItemNoti(byte[] buffers)
        {
            var noti = GameRoomCreateItemNotiMessage.Parser.ParseFrom(buffers);
            if(null == noti)
            {
                return;
            }

            for(int i = 0; i < noti.CreatedItemBoxIds.Count; ++i)
            {
                CreateCreatedItemBox(noti.CreatedItemBoxIds[i]);
            }
        }
#endregion
        /// <summary>
        /// Scene entry point. It stops with a logged error when there is no owner gamer and
        /// disconnects through OnError when the course id is 0. Otherwise it hides the rank, clears
        /// the movement button handlers, registers the packets and creates the local hover on the
        /// room's race line.
        /// </summary>
        protected override void OnStarted(int raceCourseId)
        {
            base.OnStarted(raceCourseId);

            var ownerGamer = GameManager.Instance.GetOwnerGamer();
            if(null == ownerGamer)
            {
                Debug.LogError("GameRoomControl, OwnerGamer is not found.");
                return;
            }

            if(raceCourseId == 0)
            {
                OnError();
                return;
            }

            m_SessionUid = GameRoomManager.Instance.SessionUid;

            // The rank stays hidden until the countdown notice turns it on.
            userInterface.ActivateRank(false, 0);
            userInterface.RegisterMovementClicked(null, null);

            RegisterPacket();

            SetColumbusStatus("STR_DRAW_HOVER");

            MyGamer myGamer = new MyGamer(m_SessionUid, ownerGamer.GetEquipManager().GetEquipList());
            CreateHover(myGamer, m_GameRoom.RaceLineId, OnComplatedMyCreatedHover);
        }

        protected void OnClicked_RequestRaceReward()
        {
        }

        /// <summary>
        /// Sends the local hover's state on every physics step, but only while a local hover
        /// exists, the status has reached GameRoomGameProgress in the enum's order, and the race is
        /// not completed.
        /// </summary>
        protected override void OnFixedUpdated()
        {
            HoverController hover = OwnerHoverController;
            if(null == hover)
            {
                return;
            }


            // Game Room Progress Status Begin.
            if(m_GameRoomStatus < GameRoomStatus.GameRoomGameProgress)
            {
                return;
            }

            if(hover.IsRaceCompleted)
            {
                return;
            }

            GamerMovementMessage message = new GamerMovementMessage();
            // Rotation is sent as Euler angles, along with the raw steer, acceleration and boost
            // inputs.
            message.Position = hover.transform.position.VectorToMessageVector();
            message.Rotation = hover.transform.rotation.eulerAngles.VectorToMessageVector();
            message.Steer = hover.Parent.steerInput;
            message.Accelation = hover.Parent.accelInput;
            message.IsBoost = hover.Parent.boostButton;
            GameManager.Instance.Columbus.SendMessage(PacketID.GamerMovement, message);
        }

        protected override void OnUpdated()
        {
        }

        
        /// <summary>
        /// Treats any error as fatal for the session by dropping the connection when a client
        /// exists.
        /// </summary>
        protected override void OnError()
        {
            var columbus = GameManager.Instance.Columbus;
            if(null != columbus)
            {
                GameManager.Instance.Columbus.DisConnectSocket(DisconnectKind.GameError);
            }
        }

        private void OnComplatedCountDown()
        {
            Debug.Log("Complated Countdown.");
        }

        /// <summary>
        /// Only pickups by the local gamer are reported to the server, and those return true;
        /// pickups by other hovers return false without sending anything.
        /// </summary>
        protected override bool OnCollectCreatedItem(int createdItemboxId, Gamer collectGamer)
        {
            if(OwnerHoverController.OwnerGamer == collectGamer)
            {
                GamerCollectedItemMessage message = new GamerCollectedItemMessage();
                message.ItemBoxId = createdItemboxId;
                GameManager.Instance.Columbus.SendMessage(PacketID.GamerCollectedItem, message);

                return true;
            }
            return false;
        }

        private void OnClickedOwnedConsumeItemElement(int ordered, int consumeItemId, InventoriesItem inventoriesItem)
        {
            UsedItem(consumeItemId, true);
        }

        private void OnClickedUnOwnedConsumeItemElement(int ordered, int consumeItemId)
        {
            UsedItem(consumeItemId, false);
        }

        /// <summary>
        /// Picks the target by item category: missiles go at the hover ahead, bombs at the hover
        /// behind, and shields at the local gamer. When there is no hover ahead or behind, nothing
        /// is sent. Other categories are sent without a target, and unknown item ids are ignored.
        /// </summary>
        private void UsedItem(int consumeItemId, bool bOwned)
        {
            var consumeItem = GameAssetsManager.Instance.GetItems().FindItem(consumeItemId);
            if(null == consumeItem)
            {
                return;
            }

            var request = new GamerUsedItemMessage();
            request.ConsumeItemId = consumeItemId;
            request.IsOwned = bOwned;
            if(consumeItem.Category == Backends.Protocols.Games.EItemCategories.Missile)
            {
                HoverController forwardHover = FindForwardHoverController();
                if(null == forwardHover)
                {
                    return;
                }
                request.DestSessionUid = forwardHover.OwnerGamer.GetGuid();
            }
            else if(consumeItem.Category == Backends.Protocols.Games.EItemCategories.Bomb)
            {
                HoverController backwardHover = FindBackwardHoverController();
                if(null == backwardHover)
                {
                    return;
                }
                request.DestSessionUid = backwardHover.OwnerGamer.GetGuid();
            }
            else if(consumeItem.Category == Backends.Protocols.Games.EItemCategories.Shield)
            {
                request.DestSessionUid = OwnerHoverController.OwnerGamer.GetGuid();
            }

            GameManager.Instance.Columbus.SendMessage(PacketID.GamerUsedItem, request);
        }

        /// <summary>
        /// Records items fired by the local hover in m_MovementItems; it returns true in both
        /// cases.
        /// </summary>
        protected override bool OnDoItConsumeItemCreated(HoverController sourceHover, HoverController destHover, AbstractConsumeItem item)
        {
            base.OnDoItConsumeItemCreated(sourceHover, destHover, item);

            if(sourceHover == OwnerHoverController)
            {
                lock(m_MovementItems)
                {
                    m_MovementItems.Add(item);
                }

                return true;
            }

            return true;
        }

        /// <summary>
        /// Sends the appear effect only for items the local hover owns, so each effect goes out
        /// from the client that fired it. An effect id of zero or below means the item has no
        /// effect.
        /// </summary>
        protected override void OnDoItConsumeItemAppear(HoverController sourceHover, HoverController destHover, AbstractConsumeItem item)
        {
            base.OnDoItConsumeItemAppear(sourceHover, destHover, item);

            int effectId = item.Properties.AppearEffectId;
            if(0 >= effectId)
            {
                return;
            }
            
            if(sourceHover != OwnerHoverController)
            {
                return;
            }

            GamerEffectMovementMessage message = new GamerEffectMovementMessage();
            message.CreatedEffectId = effectId;
            message.SourceSessionUid = sourceHover.OwnerGamer.GetGuid();
            message.DestSessionUid = destHover.OwnerGamer.GetGuid();
            GameManager.Instance.Columbus.SendMessage(PacketID.GamerEffectMovement, message);
        }


        /// <summary>
        /// Same as the appear case, but with the explosion effect id.
        /// </summary>
        protected override void OnDoItConsumeItemExplosion(HoverController ownerHover, HoverController destHover, AbstractConsumeItem item)
        {
            base.OnDoItConsumeItemExplosion(ownerHover, destHover, item);

            int effectId = item.Properties.BoomEffectId;
            if(0 >= effectId)
            {
                return;
            }
            
            if(ownerHover != OwnerHoverController)
            {
                return;
            }

            GamerEffectMovementMessage message = new GamerEffectMovementMessage();
            message.CreatedEffectId = effectId;
            message.SourceSessionUid = ownerHover.OwnerGamer.GetGuid();
            message.DestSessionUid = destHover.OwnerGamer.GetGuid();
            GameManager.Instance.Columbus.SendMessage(PacketID.GamerEffectMovement, message);
        }

        /// <summary>
        /// Drops the item from the local list before the base removal runs.
        /// </summary>
        protected override void OnDoItConsumeItemRemove(HoverController ownerHover, AbstractConsumeItem item)
        {
            lock(m_MovementItems)
            {
                m_MovementItems.Remove(item);
            }

            base.OnDoItConsumeItemRemove(ownerHover, item);
        }

        /// <summary>
        /// Reports only the local hover's race points, and a null point is sent as id 0. Remote
        /// hovers get their points from OnReadGamerPassRacePointNoti.
        /// </summary>
        public override void OnPassRacePoint(HoverController hoverController, RacePoint racePoint)
        {
            if(OwnerHoverController == hoverController)
            {   
                GamerPassRacePointMessage message = new GamerPassRacePointMessage();
                message.RacePointId = (null == racePoint) ? 0 : racePoint.PathId;
                GameManager.Instance.Columbus.SendMessage(PacketID.GamerPassRacePoint, message);
            }
        }
    }
}
