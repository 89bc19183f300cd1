// Stand-in for the game's Columbus server (part of the game-server stand-in): race rooms over TCP, in the frames that
// ColumbusClient writes and reads (2-byte length, 4-byte packet id, both little-endian, then the message's bytes).
// Gamers of a league wait together for a room, enter it, count down, race, and get their result at the course's
// last race point; movements, race points, items and effects are passed on to the rest of the room.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;
using GalroVan.HoverKing.Backends.Protocols.Columbus;
using GalroVan.HoverKing.Backends.Protocols.Common;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Backends.Protocols.Races;
using GalroVan.HoverKing.Backends.Protocols.Satellite;
using GalroVan.HoverKing.Race;
using GalroVan.Models;
using Google.Protobuf;

namespace GameServers
{
    public sealed partial class GameServer
    {
        private const int ItemBoxRespawnMilliSeconds = 5000;

        private sealed class Session
        {
            public TcpClient Client;
            public readonly object SendLock = new object();
            public readonly string Uid = Guid.NewGuid().ToString("N");
            public Player Player;
            public Room Room;
            public int RaceLineId, Progress, Rank;
            public bool Entered, Ready, Finished;
            public GamerMovementMessage LastMovement = new GamerMovementMessage();
            // Items taken from item boxes in this race, by item id.
            public readonly Dictionary<int, int> BoxItems = new Dictionary<int, int>();
        }

        private sealed class Room
        {
            public readonly string Uid = Guid.NewGuid().ToString("N");
            public int RaceLeagueId;
            public RaceCourse Course;
            public long WaitUntilSeconds, StartMilliSeconds, CreatedItemId;
            public int FinishedCount;
            public bool Created, Started;
            public readonly List<Session> Gamers = new List<Session>();
            public readonly HashSet<int> ItemBoxes = new HashSet<int>();
        }

        private readonly List<Session> m_Sessions = new List<Session>();
        private readonly Dictionary<int, Room> m_WaitingRooms = new Dictionary<int, Room>();

        private async Task ServeTcp()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await m_Tcp.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }

                var session = new Session { Client = client };
                lock (m_Lock)
                {
                    m_Sessions.Add(session);
                }
                // A thread of its own: the loop blocks on its reads, which on the shared pool would starve the rest.
                _ = Task.Factory.StartNew(() => Receive(session), TaskCreationOptions.LongRunning);
            }
        }

        private void Receive(Session session)
        {
            try
            {
                Stream stream = session.Client.GetStream();
                var length = new byte[2];
                while (true)
                {
                    stream.ReadExactly(length);
                    var frame = new byte[BinaryPrimitives.ReadUInt16LittleEndian(length) - 2];
                    stream.ReadExactly(frame);
                    lock (m_Lock)
                    {
                        Dispatch(session, (PacketID)BinaryPrimitives.ReadInt32LittleEndian(frame), frame.AsSpan(4).ToArray());
                    }
                }
            }
            catch (Exception)
            {
                // The gamer has gone (or sent a frame that is not one).
            }

            lock (m_Lock)
            {
                LeaveRoom(session);
                m_Sessions.Remove(session);
            }
            session.Client.Close();
        }

        private static void Send(Session session, PacketID packetId, IMessage message)
        {
            byte[] payload = message.ToByteArray();
            var frame = new byte[payload.Length + 6];
            BinaryPrimitives.WriteUInt16LittleEndian(frame, (ushort)frame.Length);
            BinaryPrimitives.WriteInt32LittleEndian(frame.AsSpan(2), (int)packetId);
            payload.CopyTo(frame, 6);
            try
            {
                lock (session.SendLock)
                {
                    session.Client.GetStream().Write(frame, 0, frame.Length);
                }
            }
            catch (Exception)
            {
            }
        }

        private static void ToRoom(Room room, Session except, PacketID packetId, IMessage message)
        {
            foreach (Session gamer in room.Gamers.Where(gamer => gamer != except))
            {
                Send(gamer, packetId, message);
            }
        }

        private void After(int milliSeconds, Action action)
        {
            Task.Delay(milliSeconds).ContinueWith(task =>
            {
                lock (m_Lock)
                {
                    action();
                }
            });
        }

        private void Dispatch(Session session, PacketID packetId, byte[] payload)
        {
            Room room = session.Room;
            if (PacketID.RegisterGamer == packetId)
            {
                Register(session, RegisterGamerMessage.Parser.ParseFrom(payload));
                return;
            }

            // The heartbeat needs no answer; the rest is of a created room only.
            if (null == room || !room.Created)
            {
                return;
            }

            switch (packetId)
            {
                case PacketID.GamerEnter:
                    Enter(session, GamerEnterMessage.Parser.ParseFrom(payload));
                    break;

                case PacketID.GamerEnterComplated:
                    session.Ready = true;
                    TryStart(room);
                    break;

                case PacketID.GamerLeave:
                    LeaveRoom(session);
                    break;

                case PacketID.GamerMovement:
                    session.LastMovement = GamerMovementMessage.Parser.ParseFrom(payload);
                    ToRoom(room, session, PacketID.GamerMovementNoti, new GamerMovementNotiMessage { SessionUid = session.Uid, Movement = session.LastMovement, Rank = RankOf(session), IsFinished = session.Finished });
                    break;

                case PacketID.GamerPassRacePoint:
                    PassRacePoint(session, GamerPassRacePointMessage.Parser.ParseFrom(payload));
                    break;

                case PacketID.GamerCollectedItem:
                    CollectItem(session, GamerCollectedItemMessage.Parser.ParseFrom(payload));
                    break;

                case PacketID.GamerUsedItem:
                    UseItem(session, GamerUsedItemMessage.Parser.ParseFrom(payload));
                    break;

                case PacketID.GamerItemMovement:
                    ToRoom(room, session, PacketID.GamerItemMovementNoti, new GamerItemMovementNotiMessage { Movement = GamerItemMovementMessage.Parser.ParseFrom(payload) });
                    break;

                case PacketID.GamerEffectMovement:
                    ToRoom(room, session, PacketID.GamerEffectMovementNoti, new GamerEffectMovementNotiMessage { Movement = GamerEffectMovementMessage.Parser.ParseFrom(payload) });
                    break;
            }
        }

        /// <summary>
        /// One of the game courses of the league's race scene (StreamingAssets/Races/&lt;scene&gt;.json).
        /// </summary>
        private RaceCourse PickCourse(RaceLeagueItem league)
        {
            string path = Path.Combine(UnityEngine.Application.streamingAssetsPath, RaceManager.GetRacesDirectoryName(), league.RaceCourse + ".json");
            if (!File.Exists(path))
            {
                return null;
            }

            List<RaceCourse> courses = s_Parser.Parse<SceneRaceCourse>(File.ReadAllText(path)).Courses.ToList();
            List<RaceCourse> games = courses.Where(course => ERaceCourseKind.Game == course.Kind).ToList();
            courses = 0 < games.Count ? games : courses;
            return 0 < courses.Count ? courses[m_Random.Next(courses.Count)] : null;
        }

        /// <summary>
        /// Puts the gamer in the league's waiting room; the room is made when it is full or its wait is over.
        /// </summary>
        private void Register(Session session, RegisterGamerMessage message)
        {
            Player player = FindPlayer(message.CosmosUid, null);
            RaceLeagueItem league = m_RaceLeagues.Find(message.RaceLeagueId);
            message.GamerSessionUid = session.Uid;
            if (null != session.Room)
            {
                message.Result = EResponseResult.GamerRegisterHasWaitRoom;
                Send(session, PacketID.RegisterGamer, message);
                return;
            }

            Room room = null == player || null == league ? null : m_WaitingRooms.GetValueOrDefault(league.ID) ?? OpenRoom(league);
            if (null == room)
            {
                message.Result = EResponseResult.BadRequest;
                Send(session, PacketID.RegisterGamer, message);
                return;
            }

            session.Player = player;
            session.Room = room;
            room.Gamers.Add(session);

            message.Result = EResponseResult.Success;
            message.WaitGameRoomSeconds = room.WaitUntilSeconds;
            Send(session, PacketID.RegisterGamer, message);

            if (room.Gamers.Count >= room.Course.Starts.Count)
            {
                CreateRoom(room);
            }
        }

        /// <summary>
        /// A new waiting room of the league on one of its courses; null when the league has none.
        /// </summary>
        private Room OpenRoom(RaceLeagueItem league)
        {
            RaceCourse course = PickCourse(league);
            if (null == course)
            {
                return null;
            }

            var room = new Room { RaceLeagueId = league.ID, Course = course, WaitUntilSeconds = Now + WaitGameRoomSeconds };
            m_WaitingRooms[league.ID] = room;
            After(WaitGameRoomSeconds * 1000, () => CreateRoom(room));
            return room;
        }

        private void CreateRoom(Room room)
        {
            if (room.Created)
            {
                return;
            }

            room.Created = true;
            if (m_WaitingRooms.GetValueOrDefault(room.RaceLeagueId) == room)
            {
                m_WaitingRooms.Remove(room.RaceLeagueId);
            }

            for (int i = 0; i < room.Gamers.Count; ++i)
            {
                Session gamer = room.Gamers[i];
                gamer.RaceLineId = i < room.Course.Starts.Count ? room.Course.Starts[i].RaceLineId : i + 1;
                Send(gamer, PacketID.GameRoomCreatedNoti, new GameRoomCreatedNotiMessage
                {
                    RaceLeagueId = room.RaceLeagueId,
                    RaceCourseId = room.Course.CourseId,
                    RaceLineId = gamer.RaceLineId,
                    RaceGamerCount = room.Gamers.Count
                });
            }
        }

        private GameRoomGamer RoomGamer(Session session)
        {
            var equipList = new EquipList();
            Inventories inventories = session.Player.Inventories;
            InventoriesItem hover = inventories.Hovers.FirstOrDefault(item => item.Equiped);
            equipList.HoverId = hover?.ItemId ?? 0;
            // A part made for each hover is worn only on its own hover, as OwnerGamer builds the list.
            equipList.PartIds.AddRange(inventories.Parts.Where(part => part.Equiped && (!(m_Parts.FindPart(part.ItemId)?.bEachPart ?? false) || part.HoverUid == hover?.ItemUid)).Select(part => part.ItemId));
            equipList.ItemIds.AddRange(inventories.ConsumeItems.Where(item => item.Equiped).Select(item => item.ItemId));
            return new GameRoomGamer { SessionUid = session.Uid, GamerName = session.Player.Name ?? string.Empty, RaceLineId = session.RaceLineId, EquipList = equipList };
        }

        /// <summary>
        /// Answers with the gamers already in the room and tells them of the newcomer.
        /// </summary>
        private void Enter(Session session, GamerEnterMessage message)
        {
            Room room = session.Room;
            var reply = new GamerEnterMessage { Important = message.Important, Result = EResponseResult.Success, GameRoomMemberCount = room.Gamers.Count };
            Session[] entered = room.Gamers.Where(gamer => gamer.Entered && gamer != session).ToArray();
            reply.Gamers.AddRange(entered.Select(RoomGamer));
            session.Entered = true;
            Send(session, PacketID.GamerEnter, reply);
            foreach (Session gamer in entered)
            {
                Send(gamer, PacketID.GamerEnterNoti, new GamerEnterNotiMessage { Gamer = RoomGamer(session) });
            }
        }

        /// <summary>
        /// Once every gamer has drawn the room, counts down, lays out the item boxes and starts the race.
        /// </summary>
        private void TryStart(Room room)
        {
            if (room.Started || 0 == room.Gamers.Count || room.Gamers.Any(gamer => !gamer.Ready))
            {
                return;
            }

            room.Started = true;
            room.StartMilliSeconds = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + CountdownSeconds * 1000L;
            ToRoom(room, null, PacketID.GameRoomRaceStartCountdownNoti, new GameRoomRaceStartCountdownNotiMessage { StartMilliSeconds = room.StartMilliSeconds });

            var itemBoxes = new GameRoomCreateItemNotiMessage();
            itemBoxes.CreatedItemBoxIds.AddRange(room.Course.ItemBoxs.Select(itemBox => itemBox.ItemBoxId));
            room.ItemBoxes.UnionWith(itemBoxes.CreatedItemBoxIds);
            ToRoom(room, null, PacketID.GameRoomCreateItemNoti, itemBoxes);

            After(CountdownSeconds * 1000, () => ToRoom(room, null, PacketID.GameRoomRaceStartNoti, new GameRoomRaceStartNotiMessage()));
        }

        /// <summary>
        /// Finished gamers by their finish, then the rest by the race points they have passed.
        /// </summary>
        private static int RankOf(Session session)
        {
            Room room = session.Room;
            return session.Finished ? session.Rank
                : 1 + room.FinishedCount + room.Gamers.Count(gamer => !gamer.Finished && gamer.Progress > session.Progress);
        }

        private void PassRacePoint(Session session, GamerPassRacePointMessage message)
        {
            Room room = session.Room;
            ToRoom(room, session, PacketID.GamerPassRacePointNoti, new GamerPassRacePointNotiMessage { SessionUid = session.Uid, RacePointId = message.RacePointId });

            int index = room.Course.Paths.ToList().FindIndex(path => path.PathId == message.RacePointId);
            session.Progress = Math.Max(session.Progress, index + 1);
            if (room.Started && !session.Finished && 0 <= index && room.Course.Paths.Count - 1 == index)
            {
                Finish(session);
            }
        }

        /// <summary>
        /// The gamer passed the last race point: ranks it, keeps its reward for /api/gamerreward and sends the result.
        /// </summary>
        private void Finish(Session session)
        {
            Room room = session.Room;
            session.Finished = true;
            session.Rank = ++room.FinishedCount;

            var reward = new GamerReward { GamerRewardId = Guid.NewGuid().ToString("N"), CosmosUid = session.Player.Uid, RaceLeagueId = room.RaceLeagueId, Rank = session.Rank };
            m_Rewards[reward.GamerRewardId] = reward;

            Send(session, PacketID.GameRoomRaceResultNoti, new GameRoomRaceResultNotiMessage
            {
                GamerRewardId = reward.GamerRewardId,
                GameRoomId = room.Uid,
                RaceLeagueId = room.RaceLeagueId,
                RaceCourseId = room.Course.CourseId,
                FinishedInform = new FinishedGamer
                {
                    SessionUid = session.Uid,
                    Rank = session.Rank,
                    Distance = session.Progress,
                    Seconds = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - room.StartMilliSeconds,
                    Name = session.Player.Name ?? string.Empty
                }
            });

            // A finished gamer sends no more movements, so the room is told here.
            ToRoom(room, session, PacketID.GamerMovementNoti, new GamerMovementNotiMessage { SessionUid = session.Uid, Movement = session.LastMovement, Rank = session.Rank, IsFinished = true });
        }

        /// <summary>
        /// The first to reach a box takes it: an item box entry of the item table, whose gifts go to the gamer. The box
        /// comes back a while later.
        /// </summary>
        private void CollectItem(Session session, GamerCollectedItemMessage message)
        {
            Room room = session.Room;
            var reply = new GamerCollectedItemMessage { ItemBoxId = message.ItemBoxId, Result = EResponseResult.GameRoomCollectFailure };
            if (room.Started && room.ItemBoxes.Remove(message.ItemBoxId))
            {
                List<ConsumeItemItem> boxes = m_Items.Items.Where(item => EItemCategories.ItemBox == item.Category && null != item.ItemProperty).ToList();
                ConsumeItemItem box = 0 < boxes.Count ? boxes[m_Random.Next(boxes.Count)] : null;
                if (null != box)
                {
                    ItemPropertyItem gift = box.ItemProperty;
                    reply.ConsumeItemId = box.ID;
                    session.BoxItems[gift.ItemBoxGiveItemId] = session.BoxItems.GetValueOrDefault(gift.ItemBoxGiveItemId) + gift.ItemBoxGiveItemCount;
                    Wallet wallet = session.Player.Wallet;
                    wallet.Diamond += gift.ItemBoxGiveDiamondCount;
                    wallet.Coin += gift.ItemBoxGiveCoinCount;
                    wallet.Battery += gift.ItemBoxGiveBatteryCount;
                }
                reply.Result = EResponseResult.Success;

                After(ItemBoxRespawnMilliSeconds, () =>
                {
                    if (room.ItemBoxes.Add(message.ItemBoxId))
                    {
                        var noti = new GameRoomCreateItemNotiMessage();
                        noti.CreatedItemBoxIds.Add(message.ItemBoxId);
                        ToRoom(room, null, PacketID.GameRoomCreateItemNoti, noti);
                    }
                });
            }

            Send(session, PacketID.GamerCollectedItem, reply);
            if (EResponseResult.Success == reply.Result)
            {
                ToRoom(room, null, PacketID.GamerCollectedItemNoti, new GamerCollectedItemNotiMessage { ItemBoxId = message.ItemBoxId });
            }
        }

        /// <summary>
        /// Uses an equipped item of the account (IsOwned) or one taken from a box in this race, and fires it in the room.
        /// </summary>
        private void UseItem(Session session, GamerUsedItemMessage message)
        {
            Room room = session.Room;
            var reply = new GamerUsedItemMessage { ConsumeItemId = message.ConsumeItemId, DestSessionUid = message.DestSessionUid, IsOwned = message.IsOwned, Result = EResponseResult.GameRoomUsedFailure };
            InventoriesItem owned = session.Player.Inventories.ConsumeItems.FirstOrDefault(item => item.ItemId == message.ConsumeItemId && item.Equiped && 0 < item.ItemCount);
            if (room.Started && message.IsOwned && null != owned)
            {
                reply.ConsumeItemCount = --owned.ItemCount;
                reply.Result = EResponseResult.Success;
            }
            else if (room.Started && !message.IsOwned && 0 < session.BoxItems.GetValueOrDefault(message.ConsumeItemId))
            {
                reply.ConsumeItemCount = --session.BoxItems[message.ConsumeItemId];
                reply.Result = EResponseResult.Success;
            }

            Send(session, PacketID.GamerUsedItem, reply);
            if (EResponseResult.Success == reply.Result)
            {
                ToRoom(room, null, PacketID.GamerUsedItemNoti, new GamerUsedItemNotiMessage
                {
                    ConsumeItemId = message.ConsumeItemId,
                    CreatedItemId = ++room.CreatedItemId,
                    OwnerSessionUid = session.Uid,
                    DestSessionUid = message.DestSessionUid
                });
            }
        }

        private void LeaveRoom(Session session)
        {
            Room room = session.Room;
            if (null == room)
            {
                return;
            }

            session.Room = null;
            room.Gamers.Remove(session);
            if (room.Created)
            {
                ToRoom(room, null, PacketID.GamerLeaveNoti, new GamerLeaveNotiMessage { SessionUid = session.Uid });
                TryStart(room);
            }
        }
    }
}
