using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GalroVan.HoverKing;
using GalroVan.HoverKing.Backends;
using GalroVan.HoverKing.Backends.Protocols.Columbus;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.Scenes;
using GalroVan.HoverKing.UserInterfaces;
using GalroVan.HoverKing.UserInterfaces.Games;
using GalroVan.HoverKing.UserInterfaces.GameWaitRoom;
using GalroVan.HoverKing.Utils.MessageParser;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static HoverKing.Tests.GameRun;
using Object = UnityEngine.Object;

namespace HoverKing.Tests
{
    public class OnlineRaceTests
    {
        static GameManager Game => GameManager.Instance;
        static GameServers.GameServer Server => GameRun.Server;
        static OwnerGamer Owner => Game.GetOwnerGamer();
        static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
        static GameRoomControl Room => Find<GameRoomControl>();
        static string Scene => SceneManager.GetActiveScene().name;
        static ConsumeItemElement[] Slots<T>() where T : Object => Field<ConsumeItemElement[]>(Find<T>(), "m_ConsumeItems");

        // Frames a millisecond of real time apart, so that the server's replies and countdowns come in.
        static void Wait(Func<bool> done, int frames = 5000) => Assert.True(EngineHost.RunUntil(() => { Thread.Sleep(1); return done(); }, frames));

        // A new player in the main menu who bought (for diamonds) and equipped hover 2, and the given items.
        static void Start(params int[] purchases)
        {
            Server.WaitGameRoomSeconds = Server.CountdownSeconds = 0;
            StartMainMenu();
            string uid = Owner.GetGuid();
            object done = null;
            void Ask(Action request) { done = null; request(); Wait(() => done != null); }
            foreach (int id in purchases.Prepend(802))
                Ask(() => Game.RequestGaragePurchase(id, m => done = m));
            Ask(() => Game.Cosmos.RequestInventories(uid, (ok, code, text) => done = Inventories.Parser.ParseJson(text)));
            var owned = (Inventories)done;
            var items = owned.ConsumeItems;
            Ask(() => Game.Cosmos.RequestEquipHover(uid, new EquipHoverMessage { HoverUid = owned.Hovers[0].ItemUid, Equiped = true }, m => done = m));
            foreach (var item in items)
                Ask(() => Game.Cosmos.RequestEquipConsumeItem(uid, new EquipConsumeItemMessage { ConsumeItemUid = item.ItemUid, Equiped = true, Ordered = 10 + 10 * items.IndexOf(item) }, m => done = m));
        }

        // The race button of the main menu, then the league's entry in the wait room.
        static void Enter(int raceLeagueId)
        {
            if (Scene != GameManager.SceneGameWaitRoomName)
            {
                Find<MainMenuSceneControl>().OnClickedGameWaitRoomButton();
                Assert.True(GameRun.RunUntilScene(GameManager.SceneGameWaitRoomName));
                EngineHost.RunFrame();
            }
            Object.FindObjectsOfType<WaitGameRoomContentControl>().Single(e => Field<int>(e, "m_RaceLeagueId") == raceLeagueId).GetComponent<Button>().onClick.Invoke();
        }

        [Fact]
        public void EnteringPaysTheFeeAndLoadsTheRaceTooLittleOpensTheMarketALostLinkEndsIt()
        {
            // League 2 takes 500 coins and 2 batteries, league 1 a battery.
            Server.StartingWallet.Coin = 400;
            try { Start(); } finally { Server.StartingWallet.Coin = 5000; }
            int battery = Owner.Wallet.Battery;
            Enter(2);
            EngineHost.RunFrame();
            Assert.Single(MarketBoxes());
            Assert.Null(Game.Columbus);

            Enter(1);
            Wait(() => Room?.OwnerHoverController != null);
            Assert.Equal(("3.GameRoom.Port", battery - 1, true), (Scene, Owner.Wallet.Battery, Owner.HaveInventories));
            var me = Room.OwnerHoverController;
            Assert.Equal((1, 2, new Vector3(-6, 2, 0)), (GameRoomManager.Instance.GameRoom.RaceGamerCount, me.OwnerGamer.CurrentHoverId, me.transform.position));

            // A connection lost in the race ends it in the main menu.
            Field<System.Net.Sockets.Socket>(Game.Columbus, "m_Socket").Close();
            Assert.True(GameRun.RunUntilScene(GameManager.SceneMainMenuName));
            Assert.Null(Game.Columbus);

            // So does the server closing the player's session, at once rather than at the next heartbeat, and the game runs on.
            Enter(1);
            Wait(() => Room?.OwnerHoverController != null);
            foreach (object session in Field<System.Collections.IList>(Server, "m_Sessions").Cast<object>().ToArray())
                if (Field<object>(session, "Player") is object player && Field<string>(player, "Uid") == Owner.GetGuid())
                    Field<System.Net.Sockets.TcpClient>(session, "Client").Close();
            Wait(() => Scene == GameManager.SceneMainMenuName, 60);
            EngineHost.RunUntil(() => { Thread.Sleep(1); return false; }, 300);
            Assert.Equal(GameManager.SceneMainMenuName, Scene);
            Assert.Null(Game.Columbus);

            // A Columbus that refuses the connection ends it too, and one whose host is not found fails to connect.
            using (var down = GameServers.GameServer.Start())
            {
                Field<System.Net.Sockets.TcpListener>(down, "m_Tcp").Stop();
                Environment.SetEnvironmentVariable("HURBBLE_ADDRESS", down.HurbbleAddress);
                try { Enter(1); Wait(() => Scene == GameManager.SceneMainMenuName && Game.Columbus == null); }
                finally { Environment.SetEnvironmentVariable("HURBBLE_ADDRESS", Server.HurbbleAddress); }
            }
            var columbus = new GameObject().AddComponent<ColumbusClient>();
            columbus.ServiceElement = new ServiceElement { ServiceAddress = "tcp://columbus.invalid:1" };
            Assert.False(columbus.Connect(null));
        }

        [Fact]
        public void TheRaceSendsMovesAndPointsAppliesTheRivalsAndFiresItemsByRank()
        {
            // Shield and five bombs are equipped; the item box on the way gives a missile.
            Start(823, 826);
            Server.WaitGameRoomSeconds = 2;
            // The countdown holds both hovers at the start while the rival's points and position come in.
            Server.CountdownSeconds = 2;
            // A rival in league 1 through the game's own Columbus client.
            var rival = new GameObject().AddComponent<ColumbusClient>();
            Object.DontDestroyOnLoad(rival.gameObject);
            var got = new List<(PacketID Id, byte[] Body)>();
            foreach (PacketID id in Enum.GetValues(typeof(PacketID)))
                rival.RegisterPackProc(id, body => got.Add((id, body)));
            rival.RegisterPackProc(PacketID.GameRoomCreatedNoti, body => rival.SendMessage(PacketID.GamerEnter, new GamerEnterMessage()));
            bool entered = false;
            rival.RegisterPackProc(PacketID.GamerEnter, body => entered = true);
            rival.ServiceElement = new ServiceElement { ServiceAddress = "tcp://127.0.0.1:" + Server.TcpPort };
            rival.Connect(() => rival.SendMessage(PacketID.RegisterGamer, new RegisterGamerMessage { CosmosUid = Owner.GetGuid(), RaceLeagueId = 1 }));
            Wait(() => got.Count > 0);
            string its = RegisterGamerMessage.Parser.ParseFrom(got[0].Body).GamerSessionUid;
            IEnumerable<byte[]> Got(PacketID id) => got.Where(g => g.Id == id).Select(g => g.Body);
            Enter(1);
            HoverController other = null;
            Wait(() => entered && Room?.OwnerHoverController != null && (other = Object.FindObjectsOfType<HoverController>().FirstOrDefault(h => h.OwnerGamer is OtherGamer)) != null);
            var me = Room.OwnerHoverController;
            // Until the rival is ready there is no countdown and no rank: a bomb tapped now finds no one behind and stays.
            Slots<OwnedConsumeItemControl>()[1].GetComponent<Button>().onClick.Invoke();
            Assert.True(Slots<OwnedConsumeItemControl>()[1].IsEquiped());
            rival.SendMessage(PacketID.GamerEnterComplated, new GamerEnterComplatedMessage());
            string mine = me.OwnerGamer.GetGuid();
            Assert.Equal((its, -2f), (other.OwnerGamer.GetGuid(), me.transform.position.x));

            // The rival is ahead at z 120, past race points 1 and 2.
            rival.SendMessage(PacketID.GamerPassRacePoint, new GamerPassRacePointMessage { RacePointId = 1 });
            rival.SendMessage(PacketID.GamerPassRacePoint, new GamerPassRacePointMessage { RacePointId = 2 });
            rival.SendMessage(PacketID.GamerMovement, new GamerMovementMessage { Position = new Vector3(-6, 2, 120).VectorToMessageVector() });
            var missile = Slots<UnOwnedConsumeItemControl>()[0];
            // The rival's messages come over the server in real time; its position comes after its points.
            Wait(() => 120 == (int)Math.Round(other.transform.position.z));
            // The rival ahead bombs the player: the hit caps the speed at 5 km/h, a boost then too, and the boost's cap follows.
            rival.SendMessage(PacketID.GamerUsedItem, new GamerUsedItemMessage { ConsumeItemId = 403, IsOwned = true, DestSessionUid = mine });
            Wait(() => me.IsDamaged);
            var boost = Find<BoostButton>();
            boost.OnPointerDown(null);
            Wait(() => me.Parent.engine.boosting);
            EngineHost.RunFrame();
            Assert.Equal(5, me.MaxSpeed());
            Wait(() => !me.IsDamaged);
            Assert.Equal(247, me.MaxSpeed());
            boost.OnPointerUp(null);
            // Held past the item box until the missile comes, however late the server's reply is handled.
            Wait(() => me.transform.position.z > 75);
            me.Freeze(true, false);
            Wait(() => missile.IsEquiped());
            Assert.Equal((2, 120), (me.CurrentRank, (int)Math.Round(other.transform.position.z)));
            missile.GetComponent<Button>().onClick.Invoke();
            me.Freeze(false, false);
            Wait(() => me.CurrentRank == 1);
            foreach (var slot in Slots<OwnedConsumeItemControl>().Reverse())
                slot.GetComponent<Button>().onClick.Invoke();
            Wait(() => Got(PacketID.GamerUsedItemNoti).Count() == 4 && !Slots<OwnedConsumeItemControl>()[0].IsEquiped());

            Assert.Equal(new[] { (403, mine, its), (401, its, mine), (403, its, mine), (402, mine, mine) },
                Got(PacketID.GamerUsedItemNoti).Select(GamerUsedItemNotiMessage.Parser.ParseFrom).Select(i => (i.ConsumeItemId, i.DestSessionUid, i.OwnerSessionUid)));
            Assert.Equal(new[] { 1, 2 }, Got(PacketID.GamerPassRacePointNoti).Select(b => GamerPassRacePointNotiMessage.Parser.ParseFrom(b).RacePointId).Take(2));
            Assert.True(GamerMovementNotiMessage.Parser.ParseFrom(Got(PacketID.GamerMovementNoti).Last()).Movement.Position.Z > 100);
        }

        [Theory]
        [InlineData(false, 1)]
        [InlineData(true, 2)]
        public void TheResultGivesTheRanksRewardWithOrWithoutTheAdThenTheWaitRoom(bool advertisement, int times)
        {
            Start();
            Enter(1);
            Wait(() => Find<RaceResultPanelControl>() != null);
            var wallet = Owner.Wallet.Clone();

            // League 1's reward for the first: 100 coins and a battery, twice over after the ad; a page each.
            (advertisement ? (Action)Room.OnClicked_RaceResultAdvertisement : Room.OnClicked_RaceResultExit)();
            MessageBoxContent box = null;
            Wait(() => (box = Find<MessageBoxContent>()) != null);
            Assert.Equal((wallet.Coin + 100 * times, wallet.Battery + times), (Owner.Wallet.Coin, Owner.Wallet.Battery));
            var confirm = Field<Button>(box, "m_ConformButton");
            for (int page = 0; page < 2; ++page)
            {
                Wait(() => confirm.interactable);
                confirm.onClick.Invoke();
            }
            Assert.True(GameRun.RunUntilScene(GameManager.SceneGameWaitRoomName));
            Assert.Null(Game.Columbus);
        }
    }
}
