/*
 * Declares the protobuf rows and tables that hold scripted game data. Each class takes its
 * descriptor from ServerscriptsReflection at a fixed position from 0 to 20. That position has to
 * match the message's place in the descriptor's list, so adding or moving a message means
 * renumbering the ones after it. Each Implementation class only wraps one repeated list of its row
 * type. Rows refer to rows of other tables only through integer id fields, and nothing in these
 * classes checks them.
 */
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.HoverKing.Backends.Protocols.Games;

namespace GalroVan.HoverKing.Backends.Protocols.Scripts
{
    public sealed class Part : ProtocolMessage<Part>
    {
        /// <summary>
        /// Index 0 is the first message of the file, and each class below counts up by one.
        /// </summary>
        public static MessageDescriptor Descriptor => ServerscriptsReflection.Descriptor.MessageTypes[0];

        public int PartId { get; set; }
        public EquipKind EquipKind { get; set; }
        public int EquipOrdered { get; set; }
        public bool EachPart { get; set; }
    }

    public sealed class Hover : ProtocolMessage<Hover>
    {
        public static MessageDescriptor Descriptor => ServerscriptsReflection.Descriptor.MessageTypes[1];

        public int HoverId { get; set; }
        /// <summary>
        /// This is get-only and built with the message, so it is never null; callers add ids to it
        /// rather than assign a list.
        /// </summary>
        public RepeatedField<int> CanPartIds { get; } = new RepeatedField<int>();
    }

    public sealed class PartImplementation : ProtocolMessage<PartImplementation>
    {
        public static MessageDescriptor Descriptor => ServerscriptsReflection.Descriptor.MessageTypes[2];

        /// <summary>
        /// Every Implementation table below follows this pattern: one get-only repeated field,
        /// empty rather than null on a new message.
        /// </summary>
        public RepeatedField<Part> Parts { get; } = new RepeatedField<Part>();
    }

    public sealed class HoverImplementation : ProtocolMessage<HoverImplementation>
    {
        public static MessageDescriptor Descriptor => ServerscriptsReflection.Descriptor.MessageTypes[3];

        public RepeatedField<Hover> Hovers { get; } = new RepeatedField<Hover>();
    }

    public sealed class Payment : ProtocolMessage<Payment>
    {
        public static MessageDescriptor Descriptor => ServerscriptsReflection.Descriptor.MessageTypes[4];

        public int PaymentId { get; set; }
        public ePaymentKind PaymentKind { get; set; }
        public int PaymentCost { get; set; }
        /// <summary>
        /// Starts as an empty string, not null.
        /// </summary>
        public string StoreProductId { get; set; } = "";
    }

    public sealed class Product : ProtocolMessage<Product>
    {
        public static MessageDescriptor Descriptor => ServerscriptsReflection.Descriptor.MessageTypes[5];

        public int ProductId { get; set; }
        public MarketProductKind ProductKind { get; set; }
        public int ContentId { get; set; }
        public int ItemCount { get; set; }
    }

    public sealed class GaragePurchase : ProtocolMessage<GaragePurchase>
    {
        public static MessageDescriptor Descriptor => ServerscriptsReflection.Descriptor.MessageTypes[6];

        /// <summary>
        /// Refers to a hover, a payment and a product by id only; nothing here checks that those
        /// rows exist.
        /// </summary>
        public int GaragePurchaseId { get; set; }
        public int HoverId { get; set; }
        public int PaymentId { get; set; }
        public int ProductId { get; set; }
        public SaleKind SaleKind { get; set; }
    }

    public sealed class StorePurchase : ProtocolMessage<StorePurchase>
    {
        public static MessageDescriptor Descriptor => ServerscriptsReflection.Descriptor.MessageTypes[7];

        /// <summary>
        /// Unlike GaragePurchase, it carries a list of product ids instead of one, and no hover.
        /// </summary>
        public int Id { get; set; }
        public int PaymentId { get; set; }
        public RepeatedField<int> ProductIds { get; } = new RepeatedField<int>();
    }

    public sealed class ProductImplementation : ProtocolMessage<ProductImplementation>
    {
        public static MessageDescriptor Descriptor => ServerscriptsReflection.Descriptor.MessageTypes[8];

        public RepeatedField<Product> Products { get; } = new RepeatedField<Product>();
    }

    public sealed class PaymentImplementation : ProtocolMessage<PaymentImplementation>
    {
        public static MessageDescriptor Descriptor => ServerscriptsReflection.Descriptor.MessageTypes[9];

        public RepeatedField<Payment> Payments { get; } = new RepeatedField<Payment>();
    }

    public sealed class GaragePurchaseImplementation : ProtocolMessage<GaragePurchaseImplementation>
    {
        public static MessageDescriptor Descriptor => ServerscriptsReflection.Descriptor.MessageTypes[10];

        public RepeatedField<GaragePurchase> GaragePurchases { get; } = new RepeatedField<GaragePurchase>();
    }

    public sealed class StorePurchaseImplementation : ProtocolMessage<StorePurchaseImplementation>
    {
        public static MessageDescriptor Descriptor => ServerscriptsReflection.Descriptor.MessageTypes[11];

        public RepeatedField<StorePurchase> StorePurchases { get; } = new RepeatedField<StorePurchase>();
    }

    public sealed class ItemProperty : ProtocolMessage<ItemProperty>
    {
        public static MessageDescriptor Descriptor => ServerscriptsReflection.Descriptor.MessageTypes[12];

        /// <summary>
        /// The four ItemBoxGive counts are separate fields, not a list, so one row names at most
        /// one item id plus three resource counts.
        /// </summary>
        public int AppearAssetbundleId { get; set; }
        public int AppearEffectId { get; set; }
        public int BoomAssetbundleId { get; set; }
        public int BoomEffectId { get; set; }
        public float DurationSeconds { get; set; }
        public int ItemBoxGiveItemId { get; set; }
        public int ItemBoxGiveItemCount { get; set; }
        public int ItemBoxGiveDiamondCount { get; set; }
        public int ItemBoxGiveCoinCount { get; set; }
        public int ItemBoxGiveBatteryCount { get; set; }
    }

    public sealed class Item : ProtocolMessage<Item>
    {
        public static MessageDescriptor Descriptor => ServerscriptsReflection.Descriptor.MessageTypes[13];

        public int ItemId { get; set; }
        public EItemCategories Categories { get; set; }
        /// <summary>
        /// A message-typed field with no initializer, so it is null on a row built without it; read
        /// it with a null check.
        /// </summary>
        public ItemProperty Property { get; set; }
    }

    public sealed class ItemImplementation : ProtocolMessage<ItemImplementation>
    {
        public static MessageDescriptor Descriptor => ServerscriptsReflection.Descriptor.MessageTypes[14];

        public RepeatedField<Item> Items { get; } = new RepeatedField<Item>();
    }

    public sealed class Advertisement : ProtocolMessage<Advertisement>
    {
        public static MessageDescriptor Descriptor => ServerscriptsReflection.Descriptor.MessageTypes[15];

        /// <summary>
        /// Pairs a Round with one ProductId; nothing stops several rows from sharing a Round.
        /// </summary>
        public int Round { get; set; }
        public int ProductId { get; set; }
    }

    public sealed class AdvertisementImplementation : ProtocolMessage<AdvertisementImplementation>
    {
        public static MessageDescriptor Descriptor => ServerscriptsReflection.Descriptor.MessageTypes[16];

        public RepeatedField<Advertisement> Advertisements { get; } = new RepeatedField<Advertisement>();
    }

    public sealed class RaceLeague : ProtocolMessage<RaceLeague>
    {
        public static MessageDescriptor Descriptor => ServerscriptsReflection.Descriptor.MessageTypes[17];

        public int RaceLeagueId { get; set; }
        /// <summary>
        /// A league row has a single fee and one resource kind for it, not two.
        /// </summary>
        public EResourceKind EntranceKind { get; set; }
        public int EntranceFee { get; set; }
        /// <summary>
        /// StartDay and PeriodHour are plain ints; no unit or range is enforced here.
        /// </summary>
        public int StartDay { get; set; }
        public int PeriodHour { get; set; }
        public string RaceSceneName { get; set; } = "";
    }

    public sealed class RaceLeagueImplementation : ProtocolMessage<RaceLeagueImplementation>
    {
        public static MessageDescriptor Descriptor => ServerscriptsReflection.Descriptor.MessageTypes[18];

        public RepeatedField<RaceLeague> RaceLeagues { get; } = new RepeatedField<RaceLeague>();
    }

    public sealed class RaceWinnerReward : ProtocolMessage<RaceWinnerReward>
    {
        public static MessageDescriptor Descriptor => ServerscriptsReflection.Descriptor.MessageTypes[19];

        /// <summary>
        /// Ties a rank in one league to a list of product ids; nothing stops two rows for the same
        /// league and rank.
        /// </summary>
        public int RaceWinnerRewardId { get; set; }
        public int Rank { get; set; }
        public int RaceLeagueId { get; set; }
        public RepeatedField<int> ProductIds { get; } = new RepeatedField<int>();
    }

    public sealed class RaceWinnerRewardImplementation : ProtocolMessage<RaceWinnerRewardImplementation>
    {
        /// <summary>
        /// Index 20 is the last message in this file.
        /// </summary>
        public static MessageDescriptor Descriptor => ServerscriptsReflection.Descriptor.MessageTypes[20];

        public RepeatedField<RaceWinnerReward> RaceWinnerRewards { get; } = new RepeatedField<RaceWinnerReward>();
    }
}
