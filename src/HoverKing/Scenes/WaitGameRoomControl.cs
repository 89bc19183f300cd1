/*
 * Takes the player from picking a race league to a created game room. A league click is checked
 * against the wallet, and then an entrance request is sent. On success, a Columbus client is made,
 * Hurbble is asked for Columbus service servers, and the one with the fewest gamers is connected.
 * Once connected, packet handlers are registered, a heartbeat starts and a register message is
 * sent. Its reply starts a wait countdown, and a room-created notice stores the room properties
 * and loads the race scene. Failures show a message box that disconnects Columbus or returns to
 * the main menu.
 */
using GalroVan.HoverKing.Backends;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.HoverKing.Backends.Protocols.Columbus;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.UserInterfaces;
using GalroVan.HoverKing.UserInterfaces.GameWaitRoom;
using GalroVan.Models;
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace GalroVan.HoverKing.Scenes
{
    public class WaitGameRoomControl : SceneControl
    {
        [SerializeField]
        private LocalizeText           m_ConnectLocalize;
        [SerializeField]
        private Text                   txtWaitRoomSeconds;

        [SerializeField]
        private WaitGameRoomContentControl m_WaitGameRoomContentPort;
        [SerializeField]
        private WaitGameRoomContentControl m_WaitGameRoomContentPortLeague;
        [SerializeField]
        private GameObject                 m_ProcessContent;

        /// <summary>
        /// Set from the click until the entrance reply, and cleared early when the league or wallet
        /// check fails, so repeat clicks during a pending request are ignored.
        /// </summary>
        private bool                       bWaitConnected;
        /// <summary>
        /// Stored in MakeColumbus and sent later in the register message built in
        /// OnConnectedColumbus.
        /// </summary>
        private int                        m_RaceLeagueId;
        /// <summary>
        /// Absolute Unix time in seconds taken from the register reply. The countdown subtracts the
        /// current UTC time from it.
        /// </summary>
        private long                       waitGameRoomEpochSeconds;

        protected override void DoStart()
        {
            if (null == m_ConnectLocalize)
            {
                Debug.LogError("WaitGameroomControl, ConnectLocalize is not set.");
            }

            if (null == m_WaitGameRoomContentPort)
            {
                Debug.LogError("WaitGameRoomControl, WaitGameRoomContentPort is not set.");
            }

            if (null == m_WaitGameRoomContentPortLeague)
            {
                Debug.LogError("WaitGameRoomControl, WaitGameRoomContentPortLeague is not set.");
            }

            if (null == m_ProcessContent)
            {
                Debug.LogError("WaitGameRoomControl, ProcessContent is not set.");
            }

            // Both the standard and league ports feed the same click handler. The null-conditional
            // calls stop an unset port from throwing after the error logs above.
            m_WaitGameRoomContentPort?.InitializeEvents(OnDoItClickedWaitGameRoomContent);
            m_WaitGameRoomContentPortLeague?.InitializeEvents(OnDoItClickedWaitGameRoomContent);
        }

        private void OnDoItClickedWaitGameRoomContent(int raceLeagueId)
        {
            // 연속으로 들어가는 것을 방지함.
            if (bWaitConnected == true)
            {
                return;
            }
            bWaitConnected = true;

            Debug.LogFormat("WaitGameRoomControl, RaceLeague Id : {0}", raceLeagueId);

            // An unknown league id clears the guard and sends nothing.
            RaceLeagueItem raceLeagueItem = GameAssetsManager.Instance.GetRaceLeagues().Find(raceLeagueId);
            if (raceLeagueItem == null)
            {
                bWaitConnected = false;
                return;
            }

            // 지갑에 있는 코인과 배터리의 개수를 가지고 선택할 수 있는 Race League인지 판단함.
            OwnerGamer ownerGamer = GameManager.Instance.GetOwnerGamer();
            // When the wallet check fails, the market box for that league opens instead of an
            // entrance request.
            if (!PurchaseVerify.HasWallet(ownerGamer.Wallet, raceLeagueItem))
            {
                bWaitConnected = false;
                GameManager.Instance.CreateMessageBoxMarket(ownerGamer.Wallet, raceLeagueItem);
                return;
            }

            // The progress circle stays until OnResponseEntrance removes it, whatever the reply
            // is.
            GameManager.Instance.MakeProgressCircle();
            GameManager.Instance.RequestEntrance(raceLeagueId, OnResponseEntrance);
        }

        private void OnResponseEntrance(EntranceMessage message)
        {
            GameManager.Instance.RemoveProgressCircle();
            // The guard is cleared for every reply, null or not, so a failed entrance lets the
            // player click again.
            bWaitConnected = false;

            if (message == null)
            {
                Debug.LogError("WaitGameRoomControl, Response entrace is failed.");
                return;
            }

            Debug.Log(string.Format("WaitGameRoomControl, Entrance Result : {0}", message.Result));

            // Results other than success are only logged above: the wallet and connection stay as
            // they were.
            if (message.Result == Backends.Protocols.Common.EResponseResult.Success)
            {
                // Wallet을 갱신 해야 함.
                GameManager.Instance.GetOwnerGamer().SetWallet(message.Wallet);
                MakeColumbus(message.RaceLeagueId);
                return;
            }
        }

        private void SetProcessName(string localizationName)
        {
            // Makes the progress panel visible before its localization key changes. Across the
            // flow the key moves from STR_CONNECTING through planet finding, moving and arriving
            // to STR_SEARCHING_OPPONENTS.
            if (m_ProcessContent.activeInHierarchy == false)
            {
                m_ProcessContent.SetActive(true);
            }
            m_ConnectLocalize.SetName(localizationName);
        }

        private void MakeColumbus(int raceLeagueId)
        {
            RaceLeagueItem raceLeagueItem = GameAssetsManager.Instance.GetRaceLeagues().Find(raceLeagueId);
            if (raceLeagueItem == null)
            {
                Debug.LogError(string.Format("WaitGameRoomControl, RaceLeagueId : {0}", raceLeagueId));
                return;
            }

            // 여기에 들어가는 경우는 게임이 죽는 현상이다.
            // 정상적일 경우는 GameManager에서 게임 씬을 불러 올때 GameManager.Instance.Columbus를 nullptr로 만듦
            // 즉, 정상적인 상황일 경우에는 들어 갈 수 없음.
            if (GameManager.Instance.Columbus)
            {
                return;
            }

            m_RaceLeagueId = raceLeagueItem.ID;
            Debug.Log(string.Format("WaitGameRoomControl, Make Cosmos. RaceLeague : {0}", raceLeagueItem.ToString()));
            // Columbus creation waits until inventories are loaded, requesting them first when the
            // owner reports none yet.
            if (GameManager.Instance.GetOwnerGamer().HaveInventories == true)
            {
                OnDoItMakeColumbus();
            }
            else
            {
                GameManager.Instance.RequestInventories(() =>
                {
                    OnDoItMakeColumbus();
                });
            }
        }

        /// <summary>
        /// Clears any earlier game room, so the only room set later comes from
        /// OnReadGameRoomCreatedNoti. If MakeColumbusClient returns false, nothing further happens:
        /// no text change and no service request.
        /// </summary>
        private void OnDoItMakeColumbus()
        {
            // 이전 게임룸은 무조건 삭제함.
            GameRoomManager.Instance.GameRoom = null;

            // 허블로 전달하기 위해서 여기서 ColumbusClient가 생성됨.
            if (GameManager.Instance.MakeColumbusClient() == true)
            {
                SetProcessName("STR_CONNECTING");
                // The reply comes to OnComplatedHurbble with a success flag, an HTTP status code
                // and a JSON body.
                GameManager.Instance.Hurbble.GetService(Backends.Protocols.Cosmos.eServiceCode.ColumbusService, OnComplatedHurbble, false);
            }
        }

        public void OnClickedBackButton()
        {
            // Disconnects with Completed when a client exists, then goes to the main menu in every
            // case.
            ColumbusClient columbus = GameManager.Instance.Columbus;
            if (null != columbus)
            {
                columbus.DisConnectSocket(DisconnectKind.Completed);
            }

            GameManager.Instance.OnClickedGotoMainMenu();
        }

        private void OnComplatedHurbble(bool bSuccess, long statusCode, string message)
        {
            // 허블에 콜럼버스 서비스를 요청한 결과가 실패이거나 응답받은 HTTP 코드가 200이 아닌 경우
            if ((bSuccess == false) || (statusCode != 200L))
            {
                Debug.LogErrorFormat("Request columbus service to hurbble is error. {0}, StatusCode : {1}, Message : {2}", bSuccess, statusCode, message);

                // The box goes to the main menu only when Columbus is null. When a client exists,
                // it only disconnects the client with ConnectError.
                GameManager.Instance.CreateMessagebox(
                    "The service is currently unavailable",
                    "STR_CONFIRM",
                    () =>
                    {
                        ColumbusClient columbus = GameManager.Instance.Columbus;
                        if (null != columbus)
                        {
                            columbus.DisConnectSocket(DisconnectKind.ConnectError);
                        }
                        else
                        {
                            GameManager.Instance.OnClickedGotoMainMenu();
                        }
                    });
                return;
            }

            SetProcessName("DES_FIND_PLANETS");

            // The body is parsed as JSON into a list of service elements. A null result gets the
            // same message box as a failed request.
            CosmosServiceUnavailable cosmosServiceUnavailable = CosmosServiceUnavailable.Parser.ParseJson(message);
            if (cosmosServiceUnavailable == null)
            {
                Debug.LogErrorFormat("Element parse error. Message : {0}", message);

                GameManager.Instance.CreateMessagebox(
                    "The service is currently unavailable.",
                    "STR_CONFIRM",
                    () =>
                    {
                        ColumbusClient columbus = GameManager.Instance.Columbus;
                        if (null != columbus)
                        {
                            columbus.DisConnectSocket(DisconnectKind.ConnectError);
                        }
                        else
                        {
                            GameManager.Instance.OnClickedGotoMainMenu();
                        }
                    });
                return;
            }

            // Like the two checks above, this box goes back to the main menu when Columbus is null.
            if (cosmosServiceUnavailable.Elements.Count <= 0)
            {
                Debug.LogError("Columbus Service is not available.");

                GameManager.Instance.CreateMessagebox(
                    "The service is currently unavailable.",
                    "STR_CONFIRM",
                    () =>
                    {
                        ColumbusClient columbus = GameManager.Instance.Columbus;
                        if (null != columbus)
                        {
                            columbus.DisConnectSocket(DisconnectKind.ConnectError);
                        }
                        else
                        {
                            GameManager.Instance.OnClickedGotoMainMenu();
                        }
                    });
                return;
            }

            // Copies the elements into an array that the random ordering below reads.
            Backends.Protocols.Cosmos.ServiceElement[] elements = new Backends.Protocols.Cosmos.ServiceElement[cosmosServiceUnavailable.Elements.Count];
            cosmosServiceUnavailable.Elements.CopyTo(elements, 0);

            System.Random rand = new System.Random();
            // Ordering by a random key shuffles the servers, and the strict comparison below keeps
            // the first match in shuffled order, so ties on GamerCount go to a random server.
            // Example: counts 4,2,2 pick one of the two 2s.
            var sortedElements = elements.OrderBy(item => rand.Next()).ToList();

            var optimizeElement = sortedElements[0];
            // The least loaded server is picked. Example: loads 5,3,1 pick 1.
            for (int ix = 1; ix < sortedElements.Count; ++ix)
            {
                if (optimizeElement.GamerCount > sortedElements[ix].GamerCount)
                {
                    optimizeElement = sortedElements[ix];
                }
            }

            ColumbusClient columbusClient = GameManager.Instance.Columbus;
            // With no Columbus (the player has left), there is nothing to connect.
            if (null == columbusClient)
            {
                Debug.LogError("Columbus is null.");
                return;
            }

            SetProcessName("DES_FINDED_PLANETS_MOVE");

            // 최적의 ColumbusClient에 선택함.
            GameManager.Instance.Columbus.ServiceElement = optimizeElement;
            // The chosen element is set on the client before Connect, which calls
            // OnConnectedColumbus on success.
            if (GameManager.Instance.Columbus.Connect(OnConnectedColumbus) == false)
            {
                Debug.LogError("Columbus connect is failure.");

                //서버에서 Disconnect 패킷이 오면 클라이언트는 게임을 종료하고 MainMenus로 이동함.
                //그런데 서버를 이전에 갔다가 다시 온 경우 Columbus가 클리어 됨.
                //클라이언트는 게임을 종료하지 못하고 MainMenus로 가지 못하는 현상이 발생하여 추가 함.
                ColumbusClient columbus = GameManager.Instance.Columbus;
                if (null != columbus)
                {
                    columbus.DisConnectSocket(DisconnectKind.ConnectError);
                }
            }
        }

        private void OnConnectedColumbus()
        {
            SetProcessName("DES_ARRIVE_PLANET");

            // Handlers are registered and the heartbeat started before the register message goes
            // out, so its reply and any room notice find a handler waiting.
            ColumbusClient columbus = GameManager.Instance.Columbus;

            // Register packet receive call back function.
            columbus.RegisterPackProc(PacketID.RegisterGamer, OnReadRegisterGamerMessage);
            columbus.RegisterPackProc(PacketID.GameRoomCreatedNoti, OnReadGameRoomCreatedNoti);

            // Start Heartbeat
            StartCoroutine(DoItHeartbeat());

            // Carries the owner GUID and the league id stored in MakeColumbus, and its reply is
            // read by OnReadRegisterGamerMessage.
            RegisterGamerMessage registerGamerMessage = new RegisterGamerMessage();
            registerGamerMessage.CosmosUid = GameManager.Instance.GetOwnerGamer().GetGuid();
            registerGamerMessage.RaceLeagueId = m_RaceLeagueId;
            columbus.SendMessage(PacketID.RegisterGamer, registerGamerMessage);
        }

        private void OnReadRegisterGamerMessage(byte[] buffers)
        {
            RegisterGamerMessage registerGamerMessage = null;
            try
            {
                registerGamerMessage = RegisterGamerMessage.Parser.ParseFrom(buffers);
            }
            catch (Exception e)
            {
                Debug.LogError(string.Format("WaitGameRoomControl, RagisterGamerMessage parse failed. Exception : {0}, Buffer length : {1}", e.Message, buffers?.Length));
            }

            // A parse exception is caught and logged above and leaves the message null. That case
            // disconnects with GameError and starts no countdown.
            if (registerGamerMessage == null)
            {
                GameManager.Instance.Columbus?.DisConnectSocket(DisconnectKind.GameError);
                return;
            }

            // The session uid is handed to the game room manager before the countdown and search
            // text start.
            GameRoomManager.Instance.SessionUid = registerGamerMessage.GamerSessionUid;

            waitGameRoomEpochSeconds = registerGamerMessage.WaitGameRoomSeconds;

            StartCoroutine(DoItCalculateWaitRoom());

            SetProcessName("STR_SEARCHING_OPPONENTS");
        }

        private IEnumerator DoItCalculateWaitRoom()
        {
            // Remaining seconds are the server deadline minus the current UTC Unix time. The
            // do-while shows a value at least once: a deadline 30 s ahead shows 30 down to 0, one
            // second apart, while a past deadline at -5 shows -5 once and stops.
            long remainSeconds = waitGameRoomEpochSeconds - DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            do
            {
                txtWaitRoomSeconds.text = remainSeconds.ToString();

                --remainSeconds;
                yield return new WaitForSeconds(1.0f);
            } while (remainSeconds >= 0L);
        }

        private void OnReadGameRoomCreatedNoti(byte[] buffers)
        {
            // The parsed notice fills a new GameRoomProperties with league, course, line and gamer
            // count, stored as the current room before the scene loads.
            GameRoomCreatedNotiMessage gameRoomCreatedNotiMessage = GameRoomCreatedNotiMessage.Parser.ParseFrom(buffers);
            if (gameRoomCreatedNotiMessage == null)
            {
                Debug.LogErrorFormat("WaitGameRoom, GameRoomCreatedNotiMessage parse error.");
                return;
            }

            GameRoomManager.GameRoomProperties gameRoomProperties = new GameRoomManager.GameRoomProperties();
            gameRoomProperties.RaceLeagueId = gameRoomCreatedNotiMessage.RaceLeagueId;
            gameRoomProperties.RaceCourseId = gameRoomCreatedNotiMessage.RaceCourseId;
            gameRoomProperties.RaceLineId = gameRoomCreatedNotiMessage.RaceLineId;
            gameRoomProperties.RaceGamerCount = gameRoomCreatedNotiMessage.RaceGamerCount;
            
            // 게임룸 세팅
            GameRoomManager.Instance.GameRoom = gameRoomProperties;

            // The race scene loaded is the league's RaceCourse. With an unknown league, the room
            // stays set but no scene loads.
            RaceLeagueItem raceLeagueItem = GameAssetsManager.Instance.GetRaceLeagues().Find(gameRoomProperties.RaceLeagueId);
            if (raceLeagueItem == null)
            {
                Debug.LogError(string.Format("waitGameRoomControl, RaceLeague is not found. RaceLeagueID : {0}", gameRoomProperties.RaceLeagueId));
                return;
            }

            GameManager.Instance.LoadScene(raceLeagueItem.RaceCourse, "SCENES/STR_SCENE_MOVE_RACING", string.Empty);
        }

        private IEnumerator DoItHeartbeat()
        {
            // The client is read again after each 3-second wait, so the loop ends within one
            // interval once GameManager's Columbus is cleared.
            ColumbusClient columbus = GameManager.Instance.Columbus;
            while (columbus)
            {
                GalroVan.HoverKing.Backends.Protocols.Columbus.HeartBeatMessage heartBeatMessage = new Backends.Protocols.Columbus.HeartBeatMessage();
                // Each heartbeat carries the current UTC time as DateTimeOffset ticks.
                heartBeatMessage.CurrentDateTimeSeconds = (ulong)DateTimeOffset.UtcNow.Ticks;
                columbus.SendMessage(PacketID.HeartBeat, heartBeatMessage);

                yield return new WaitForSeconds(3.0f);
                columbus = GameManager.Instance.Columbus;
            }
        }
    }
}
