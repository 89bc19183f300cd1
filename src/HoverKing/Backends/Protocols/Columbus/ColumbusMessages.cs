/*
 * Declares the Columbus protocol's message classes, one for each message type in
 * ColumbusReflection's descriptor. Each class exposes that descriptor through a static Descriptor
 * property and its fields as plain properties. Most come in pairs: a message a gamer sends and a
 * Noti message that names a gamer by session uid or wraps the sent message. A settings tree is
 * rooted at ColumbusJson. Common behaviour comes from the ProtocolMessage base, which takes each
 * class as its own type argument.
 */
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using GalroVan.HoverKing.Backends.Protocols.Common;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Backends.Protocols.Races;

namespace GalroVan.HoverKing.Backends.Protocols.Columbus
{
    /// <summary>
    /// A pair of paths, held by the ColumbusJson section of the same name.
    /// </summary>
    public sealed class GameScript : ProtocolMessage<GameScript>
    {
        /// <summary>
        /// The index is this class's position in ColumbusReflection's descriptor. It is 0 here and
        /// rises by one per class, in declaration order, up to 33 for
        /// GameRoomCreateItemNotiMessage. Moving or inserting a class without renumbering would
        /// pair it with another message's descriptor.
        /// </summary>
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[0];

        /// <summary>
        /// String properties start as empty strings and are null only if a caller assigns null, so
        /// readers can compare or concatenate them without a null check.
        /// </summary>
        public string ScriptPath { get; set; } = "";
        public string RacePath { get; set; } = "";
    }

    public sealed class Hurbble : ProtocolMessage<Hurbble>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[1];

        public string HurbbleAddress { get; set; } = "";
        public int HurbbleRequestSeconds { get; set; }
    }

    public sealed class Cosmos : ProtocolMessage<Cosmos>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[2];

        public bool Development { get; set; }
    }

    public sealed class Satellite : ProtocolMessage<Satellite>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[3];

        public bool Development { get; set; }
    }

    /// <summary>
    /// The settings root nests the GameScript, Hurbble, Cosmos and Satellite sections. Cosmos and
    /// Satellite each carry their own Development flag beside the top-level one. A flag read from
    /// one of them says nothing about the others.
    /// </summary>
    public sealed class ColumbusJson : ProtocolMessage<ColumbusJson>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[4];

        /// <summary>
        /// Message-typed properties have no initializer, so each section is null until it is set.
        /// Check it before reading its fields.
        /// </summary>
        public GameScript GameScript { get; set; }
        public Hurbble Hurbble { get; set; }
        public Cosmos Cosmos { get; set; }
        public Satellite Satellite { get; set; }
        public int AcceptorThreadCount { get; set; }
        public int DispatcherThreadCount { get; set; }
        public string LogPath { get; set; } = "";
        public string ColumbusAddress { get; set; } = "";
        public int ColumbusPort { get; set; }
        public bool Development { get; set; }
        public bool IsIPv6 { get; set; }
        public int WaitGamerMinSeconds { get; set; }
    }

    public sealed class GameRoomGamer : ProtocolMessage<GameRoomGamer>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[5];

        /// <summary>
        /// SessionUid is the key that the Noti messages below use to name a gamer.
        /// </summary>
        public string SessionUid { get; set; } = "";
        public string GamerName { get; set; } = "";
        public int RaceLineId { get; set; }
        public EquipList EquipList { get; set; }
    }

    public sealed class FinishedGamer : ProtocolMessage<FinishedGamer>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[6];

        public string SessionUid { get; set; } = "";
        public int Rank { get; set; }
        public long Distance { get; set; }
        public long Seconds { get; set; }
        public string Name { get; set; } = "";
    }

    public sealed class HeartBeatMessage : ProtocolMessage<HeartBeatMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[7];

        /// <summary>
        /// This is unsigned, unlike the signed long second and millisecond counts on the other
        /// messages, so comparing it with them needs a cast.
        /// </summary>
        public ulong CurrentDateTimeSeconds { get; set; }
    }

    /// <summary>
    /// One class holds CosmosUid and RaceLeagueId together with Result, GamerSessionUid and
    /// WaitGameRoomSeconds. Result is the Common namespace's EResponseResult, the same enum used by
    /// the other Result properties here.
    /// </summary>
    public sealed class RegisterGamerMessage : ProtocolMessage<RegisterGamerMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[8];

        public string CosmosUid { get; set; } = "";
        public int RaceLeagueId { get; set; }
        public EResponseResult Result { get; set; }
        public string GamerSessionUid { get; set; } = "";
        public long WaitGameRoomSeconds { get; set; }
    }

    public sealed class GameRoomCreatedNotiMessage : ProtocolMessage<GameRoomCreatedNotiMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[9];

        public int RaceLeagueId { get; set; }
        public int RaceCourseId { get; set; }
        public int RaceLineId { get; set; }
        public int RaceGamerCount { get; set; }
    }

    public sealed class GameRoomRemovedNotiMessage : ProtocolMessage<GameRoomRemovedNotiMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[10];

        public int LeaveGameNumber { get; set; }
    }

    public sealed class GamerEnterMessage : ProtocolMessage<GamerEnterMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[11];

        public int Important { get; set; }
        public EResponseResult Result { get; set; }
        /// <summary>
        /// The list is get-only and created with the message, so Gamers is never null; fill it with
        /// Add rather than by assignment. GameRoomMemberCount is stored separately and is not
        /// computed from Gamers.Count, so keep the two consistent when building a message.
        /// </summary>
        public RepeatedField<GameRoomGamer> Gamers { get; } = new RepeatedField<GameRoomGamer>();
        public int GameRoomMemberCount { get; set; }
    }

    public sealed class GamerEnterNotiMessage : ProtocolMessage<GamerEnterNotiMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[12];

        public GameRoomGamer Gamer { get; set; }
    }

    public sealed class GamerLeaveMessage : ProtocolMessage<GamerLeaveMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[13];

        public int Important { get; set; }
    }

    public sealed class GamerLeaveNotiMessage : ProtocolMessage<GamerLeaveNotiMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[14];

        public string SessionUid { get; set; } = "";
    }

    public sealed class GamerEnterComplatedMessage : ProtocolMessage<GamerEnterComplatedMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[15];

        public long ComplatedDateTimeSeconds { get; set; }
    }

    public sealed class GamerMovementMessage : ProtocolMessage<GamerMovementMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[16];

        /// <summary>
        /// UnityEngine is not among this file's usings, so Vector3 here is whatever type the
        /// imported namespaces supply. Engine positions and rotations have to be converted into it
        /// and back.
        /// </summary>
        public Vector3 Position { get; set; }
        public Vector3 Rotation { get; set; }
        public Vector3 Velocity { get; set; }
        public float Steer { get; set; }
        public float Accelation { get; set; }
        public bool IsBoost { get; set; }
    }

    public sealed class GamerMovementNotiMessage : ProtocolMessage<GamerMovementNotiMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[17];

        public string SessionUid { get; set; } = "";
        /// <summary>
        /// Wraps a sent movement message and adds SessionUid, Rank and IsFinished, so a reader must
        /// check that Movement is not null before using it.
        /// </summary>
        public GamerMovementMessage Movement { get; set; }
        public int Rank { get; set; }
        public bool IsFinished { get; set; }
    }

    public sealed class GamerPassRacePointMessage : ProtocolMessage<GamerPassRacePointMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[18];

        public int RacePointId { get; set; }
    }

    public sealed class GamerPassRacePointNotiMessage : ProtocolMessage<GamerPassRacePointNotiMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[19];

        public string SessionUid { get; set; } = "";
        /// <summary>
        /// Same RacePointId as the sent message, plus the SessionUid of the gamer it concerns.
        /// </summary>
        public int RacePointId { get; set; }
    }

    public sealed class GamerPassFinishPointMesage : ProtocolMessage<GamerPassFinishPointMesage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[20];

        public long Current { get; set; }
    }

    public sealed class GamerCollectedItemMessage : ProtocolMessage<GamerCollectedItemMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[21];

        public int ItemBoxId { get; set; }
        public EResponseResult Result { get; set; }
        public int ConsumeItemId { get; set; }
    }

    public sealed class GamerCollectedItemNotiMessage : ProtocolMessage<GamerCollectedItemNotiMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[22];

        /// <summary>
        /// This carries only the box id; which consumable was obtained travels in
        /// GamerCollectedItemMessage's ConsumeItemId.
        /// </summary>
        public int ItemBoxId { get; set; }
    }

    public sealed class GamerUsedItemMessage : ProtocolMessage<GamerUsedItemMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[23];

        public int ConsumeItemId { get; set; }
        public string DestSessionUid { get; set; } = "";
        public bool IsOwned { get; set; }
        public int ConsumeItemCount { get; set; }
        public EResponseResult Result { get; set; }
    }

    public sealed class GamerUsedItemNotiMessage : ProtocolMessage<GamerUsedItemNotiMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[24];

        public int ConsumeItemId { get; set; }
        /// <summary>
        /// CreatedItemId is a long here and in GamerItemMovementMessage, while CreatedEffectId
        /// below is an int. Keep the widths apart when storing these ids together.
        /// </summary>
        public long CreatedItemId { get; set; }
        public string OwnerSessionUid { get; set; } = "";
        public string DestSessionUid { get; set; } = "";
    }

    public sealed class GamerItemMovementMessage : ProtocolMessage<GamerItemMovementMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[25];

        public string OwnerSessionUid { get; set; } = "";
        public long CreatedItemId { get; set; }
        public Vector3 Position { get; set; }
        public Vector3 Rotation { get; set; }
    }

    public sealed class GamerItemMovementNotiMessage : ProtocolMessage<GamerItemMovementNotiMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[26];

        /// <summary>
        /// Only the wrapped movement is carried; owner and item id are read through Movement, which
        /// is null until set.
        /// </summary>
        public GamerItemMovementMessage Movement { get; set; }
    }

    public sealed class GamerEffectMovementMessage : ProtocolMessage<GamerEffectMovementMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[27];

        public int CreatedEffectId { get; set; }
        public string SourceSessionUid { get; set; } = "";
        public string DestSessionUid { get; set; } = "";
    }

    public sealed class GamerEffectMovementNotiMessage : ProtocolMessage<GamerEffectMovementNotiMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[28];

        public GamerEffectMovementMessage Movement { get; set; }
    }

    public sealed class GameRoomRaceStartCountdownNotiMessage : ProtocolMessage<GameRoomRaceStartCountdownNotiMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[29];

        /// <summary>
        /// This is the only millisecond field here; the other time fields are named in seconds.
        /// Mixing them needs a factor of 1000, for example 3 seconds is 3000.
        /// </summary>
        public long StartMilliSeconds { get; set; }
    }

    public sealed class GameRoomRaceStartNotiMessage : ProtocolMessage<GameRoomRaceStartNotiMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[30];

        public int Important { get; set; }
    }

    public sealed class GameRoomRaceEndCountdownNotiMessage : ProtocolMessage<GameRoomRaceEndCountdownNotiMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[31];

        public int CountDownCount { get; set; }
    }

    public sealed class GameRoomRaceResultNotiMessage : ProtocolMessage<GameRoomRaceResultNotiMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[32];

        public string GamerRewardId { get; set; } = "";
        public string GameRoomId { get; set; } = "";
        public int RaceLeagueId { get; set; }
        public int RaceCourseId { get; set; }
        /// <summary>
        /// A single FinishedGamer, not a collection, so each result notification describes one
        /// entry. It is null until set.
        /// </summary>
        public FinishedGamer FinishedInform { get; set; }
    }

    public sealed class GameRoomCreateItemNotiMessage : ProtocolMessage<GameRoomCreateItemNotiMessage>
    {
        public static MessageDescriptor Descriptor => ColumbusReflection.Descriptor.MessageTypes[33];

        /// <summary>
        /// Get-only like Gamers above, so it is never null and is filled with Add. Its ids are
        /// ints, the same width as ItemBoxId on the collect messages.
        /// </summary>
        public RepeatedField<int> CreatedItemBoxIds { get; } = new RepeatedField<int>();
    }
}
