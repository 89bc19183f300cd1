/*
 * Declares the Cosmos protocol's message types as plain property bags; encoding, parsing, merging,
 * equality and cloning are all inherited from ProtocolMessage, which finds each class's fields
 * through its Descriptor. Each Descriptor picks the message at a fixed index of
 * CosmosReflection.Descriptor.MessageTypes, and ProtocolMessage reads that property by reflection,
 * so a class's index and its place in that list have to stay in step. Several messages embed
 * others. Account and CosmosGamer together make up BearerGamer. Purchased, which carries a Games
 * Wallet and a list of product ids, appears inside the purchase, advertisement-completed and
 * reward messages.
 */
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using GalroVan.HoverKing.Backends.Protocols.Common;
using GalroVan.HoverKing.Backends.Protocols.Games;

namespace GalroVan.HoverKing.Backends.Protocols.Cosmos
{
    /// <summary>
    /// Carried in lists by CosmosServiceUnavailable.Elements; each element is encoded as a whole
    /// nested message.
    /// </summary>
    public sealed class ServiceElement : ProtocolMessage<ServiceElement>
    {
        /// <summary>
        /// Position 0 of the Cosmos descriptor's message list; ProtocolMessage takes every field of
        /// this class from the message found there.
        /// </summary>
        public static MessageDescriptor Descriptor => CosmosReflection.Descriptor.MessageTypes[0];

        /// <summary>
        /// Strings start as "" rather than null, matching the proto3 default, so an unset string
        /// still compares equal after an encode and parse round trip.
        /// </summary>
        public string ServiceUid { get; set; } = "";
        public eServiceCode ServiceCode { get; set; }
        public string ServiceName { get; set; } = "";
        public string ServiceAddress { get; set; } = "";
        public long ConnectDateTimeSeconds { get; set; }
        public bool Development { get; set; }
        public int GamerCount { get; set; }
        public long ResponseEpochSeconds { get; set; }
        public long ResponseMilliSeconds { get; set; }
    }

    /// <summary>
    /// Combined with CosmosGamer inside BearerGamer.
    /// </summary>
    public sealed class Account : ProtocolMessage<Account>
    {
        public static MessageDescriptor Descriptor => CosmosReflection.Descriptor.MessageTypes[1];

        public string FirebaseUid { get; set; } = "";
        public string CosmosUid { get; set; } = "";
        public long CreatedDateTimeSeconds { get; set; }
        public long LastLoginDateTimeSeconds { get; set; }
        public long LastLogoutDateTImeSeconds { get; set; }
        public int LoginCount { get; set; }
        public bool IsEditor { get; set; }
        /// <summary>
        /// DeviceCode, AuthorizationKindCode and CountryCode use enums registered in
        /// GamesReflection and are written as varint numbers; the enum codec turns any int back
        /// into the enum, so a number with no named member still survives a round trip.
        /// </summary>
        public EDeviceCode DeviceCode { get; set; }
        public AuthorizationKind AuthorizationKindCode { get; set; }
        public ELanguageKind CountryCode { get; set; }
    }

    public sealed class GamerContent : ProtocolMessage<GamerContent>
    {
        public static MessageDescriptor Descriptor => CosmosReflection.Descriptor.MessageTypes[2];

        public ETutorialStatus TutorialStatus { get; set; }
    }

    public sealed class CosmosGamer : ProtocolMessage<CosmosGamer>
    {
        public static MessageDescriptor Descriptor => CosmosReflection.Descriptor.MessageTypes[3];

        public string CosmosUid { get; set; } = "";
        public string Name { get; set; } = "";
        /// <summary>
        /// Stays null until set or parsed; a null Content is left out of the encoding, and parsing
        /// such bytes gives null again rather than an empty GamerContent.
        /// </summary>
        public GamerContent Content { get; set; }
    }

    /// <summary>
    /// Either nested record may be null, in which case it is simply not encoded; when both are null
    /// the message encodes to zero bytes.
    /// </summary>
    public sealed class BearerGamer : ProtocolMessage<BearerGamer>
    {
        public static MessageDescriptor Descriptor => CosmosReflection.Descriptor.MessageTypes[4];

        public Account Account { get; set; }
        public CosmosGamer CosmosGamer { get; set; }
    }

    public sealed class IAPReceipt : ProtocolMessage<IAPReceipt>
    {
        public static MessageDescriptor Descriptor => CosmosReflection.Descriptor.MessageTypes[5];

        public string TransactionId { get; set; } = "";
        public string Receipt { get; set; } = "";
    }

    /// <summary>
    /// Embedded by GaragePurchaseMessage, StorePurchaseMessage, AdvertisementComplatedMessage,
    /// GamerRewardMessage and FacebookRewardMessage.
    /// </summary>
    public sealed class Purchased : ProtocolMessage<Purchased>
    {
        public static MessageDescriptor Descriptor => CosmosReflection.Descriptor.MessageTypes[6];

        public Wallet Wallet { get; set; }
        /// <summary>
        /// Get-only and created with the object, so parsing or MergeFrom appends ids to the
        /// existing list instead of replacing it.
        /// </summary>
        public RepeatedField<int> ProductIds { get; } = new RepeatedField<int>();
        public bool IsDouble { get; set; }
    }

    public sealed class CosmosServiceUnavailable : ProtocolMessage<CosmosServiceUnavailable>
    {
        public static MessageDescriptor Descriptor => CosmosReflection.Descriptor.MessageTypes[7];

        /// <summary>
        /// Each element is parsed into a new ServiceElement through that type's own ProtocolMessage
        /// parser; the order of the input is kept.
        /// </summary>
        public RepeatedField<ServiceElement> Elements { get; } = new RepeatedField<ServiceElement>();
    }

    public sealed class BearerMessage : ProtocolMessage<BearerMessage>
    {
        public static MessageDescriptor Descriptor => CosmosReflection.Descriptor.MessageTypes[8];

        public EDeviceCode DeviceCode { get; set; }
        public AuthorizationKind AuthorizationKind { get; set; }
        public ELanguageKind LanguageKind { get; set; }
        public string Name { get; set; } = "";
        /// <summary>
        /// Nests a full BearerGamer, so one BearerMessage carries Account and CosmosGamer two
        /// levels down.
        /// </summary>
        public BearerGamer Gamer { get; set; }
    }

    public sealed class GaragePurchaseMessage : ProtocolMessage<GaragePurchaseMessage>
    {
        public static MessageDescriptor Descriptor => CosmosReflection.Descriptor.MessageTypes[9];

        public int GaragePurchaseId { get; set; }
        public string HoverUid { get; set; } = "";
        public EResponseResult Result { get; set; }
        public Purchased Purchased { get; set; }
    }

    public sealed class StorePurchaseMessage : ProtocolMessage<StorePurchaseMessage>
    {
        public static MessageDescriptor Descriptor => CosmosReflection.Descriptor.MessageTypes[10];

        public int StorePurchaseId { get; set; }
        public EDeviceCode DeviceCode { get; set; }
        /// <summary>
        /// A single IAPReceipt message; if the field occurs twice in the input, the second
        /// occurrence merges into the first instead of adding another.
        /// </summary>
        public IAPReceipt Receipts { get; set; }
        public EResponseResult Result { get; set; }
        public Purchased Purchased { get; set; }
    }

    public sealed class EquipHoverMessage : ProtocolMessage<EquipHoverMessage>
    {
        public static MessageDescriptor Descriptor => CosmosReflection.Descriptor.MessageTypes[11];

        public string HoverUid { get; set; } = "";
        public int HoverId { get; set; }
        public bool Equiped { get; set; }
        public EResponseResult Result { get; set; }
    }

    public sealed class EquipPartMessage : ProtocolMessage<EquipPartMessage>
    {
        public static MessageDescriptor Descriptor => CosmosReflection.Descriptor.MessageTypes[12];

        public string HoverUid { get; set; } = "";
        public string PartUid { get; set; } = "";
        public int PartId { get; set; }
        public bool Equiped { get; set; }
        public EResponseResult Result { get; set; }
        /// <summary>
        /// Repeated int field: written packed or unpacked as the descriptor's IsPacked says, and
        /// read in either form.
        /// </summary>
        public RepeatedField<int> UnEquipPartIds { get; } = new RepeatedField<int>();
    }

    public sealed class EquipConsumeItemMessage : ProtocolMessage<EquipConsumeItemMessage>
    {
        public static MessageDescriptor Descriptor => CosmosReflection.Descriptor.MessageTypes[13];

        public string CosmosUid { get; set; } = "";
        public string ConsumeItemUid { get; set; } = "";
        public int ConsumeId { get; set; }
        public bool Equiped { get; set; }
        public int Ordered { get; set; }
        public EResponseResult Result { get; set; }
        public int ConsumeItemCount { get; set; }
        public string UnEquipedConsumeItemUid { get; set; } = "";
    }

    public sealed class ComplatedTutorialMessage : ProtocolMessage<ComplatedTutorialMessage>
    {
        public static MessageDescriptor Descriptor => CosmosReflection.Descriptor.MessageTypes[14];

        public string CosmosUid { get; set; } = "";
        public ETutorialStatus TutorialStatus { get; set; }
        public int DiamondCount { get; set; }
        public int Coin { get; set; }
        public int Battery { get; set; }
        /// <summary>
        /// Holds a Wallet next to separate DiamondCount, Coin and Battery ints; the two are encoded
        /// independently, and nothing in this class keeps them in agreement.
        /// </summary>
        public Wallet Wallet { get; set; }
    }

    public sealed class AdvertisementRequestMessage : ProtocolMessage<AdvertisementRequestMessage>
    {
        public static MessageDescriptor Descriptor => CosmosReflection.Descriptor.MessageTypes[15];

        public long Current { get; set; }
        /// <summary>
        /// Advertisements comes from the Games protocol and is also used by
        /// AdvertisementComplatedMessage.
        /// </summary>
        public Advertisements Advertisement { get; set; }
        public EResponseResult Result { get; set; }
    }

    public sealed class AdvertisementComplatedMessage : ProtocolMessage<AdvertisementComplatedMessage>
    {
        public static MessageDescriptor Descriptor => CosmosReflection.Descriptor.MessageTypes[16];

        public long Current { get; set; }
        public Advertisements Advertisement { get; set; }
        public EResponseResult Result { get; set; }
        public Purchased Purchased { get; set; }
    }

    public sealed class EntranceMessage : ProtocolMessage<EntranceMessage>
    {
        public static MessageDescriptor Descriptor => CosmosReflection.Descriptor.MessageTypes[17];

        public int RaceLeagueId { get; set; }
        public EResponseResult Result { get; set; }
        /// <summary>
        /// Wallet from the Games protocol; a null Wallet is left out of the encoding.
        /// </summary>
        public Wallet Wallet { get; set; }
    }

    public sealed class RechargeMessage : ProtocolMessage<RechargeMessage>
    {
        public static MessageDescriptor Descriptor => CosmosReflection.Descriptor.MessageTypes[18];

        public long Current { get; set; }
        public EResponseResult Result { get; set; }
        public Wallet Wallet { get; set; }
    }

    public sealed class GamerRewardMessage : ProtocolMessage<GamerRewardMessage>
    {
        public static MessageDescriptor Descriptor => CosmosReflection.Descriptor.MessageTypes[19];

        public string GamerRewardId { get; set; } = "";
        public bool BAdvertisement { get; set; }
        public long ClientDateTimeSeconds { get; set; }
        public Purchased Purchased { get; set; }
    }

    public sealed class FacebookRewardMessage : ProtocolMessage<FacebookRewardMessage>
    {
        public static MessageDescriptor Descriptor => CosmosReflection.Descriptor.MessageTypes[20];

        /// <summary>
        /// The only field is a Purchased, so an instance whose Purchased is null encodes to zero
        /// bytes.
        /// </summary>
        public Purchased Purchased { get; set; }
    }
}
