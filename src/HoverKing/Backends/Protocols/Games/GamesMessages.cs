/*
 * Declares the Games protocol's message types. Each one binds to a position in
 * GamesReflection.Descriptor.MessageTypes and takes all its encoding behaviour from
 * ProtocolMessage. The property names must equal the names GamesReflection lists for each type,
 * because the field accessors are found through those names.
 */
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace GalroVan.HoverKing.Backends.Protocols.Games
{
    /// <summary>
    /// Also embedded in several Cosmos messages, such as Purchased and RechargeMessage.
    /// </summary>
    public sealed class Wallet : ProtocolMessage<Wallet>
    {
        public static MessageDescriptor Descriptor => GamesReflection.Descriptor.MessageTypes[0];

        public int Diamond { get; set; }
        public int Coin { get; set; }
        public int Battery { get; set; }
        public long RechargeDateTimeSeconds { get; set; }
    }

    public sealed class EquipList : ProtocolMessage<EquipList>
    {
        public static MessageDescriptor Descriptor => GamesReflection.Descriptor.MessageTypes[1];

        public int HoverId { get; set; }
        /// <summary>
        /// Both lists start empty and only grow on parse or merge.
        /// </summary>
        public RepeatedField<int> PartIds { get; } = new RepeatedField<int>();
        public RepeatedField<int> ItemIds { get; } = new RepeatedField<int>();
    }

    public sealed class Advertisements : ProtocolMessage<Advertisements>
    {
        public static MessageDescriptor Descriptor => GamesReflection.Descriptor.MessageTypes[2];

        public int ResetSumCount { get; set; }
        public long ResetDateTimeSeconds { get; set; }
    }

    public sealed class InventoriesItem : ProtocolMessage<InventoriesItem>
    {
        public static MessageDescriptor Descriptor => GamesReflection.Descriptor.MessageTypes[3];

        public string ItemUid { get; set; } = "";
        public int ItemId { get; set; }
        public int ItemCount { get; set; }
        public bool Equiped { get; set; }
        public int Ordered { get; set; }
        public string HoverUid { get; set; } = "";
    }

    /// <summary>
    /// Three lists of the same item type; only the field each item is written under tells them
    /// apart in the encoding.
    /// </summary>
    public sealed class Inventories : ProtocolMessage<Inventories>
    {
        public static MessageDescriptor Descriptor => GamesReflection.Descriptor.MessageTypes[4];

        public RepeatedField<InventoriesItem> Hovers { get; } = new RepeatedField<InventoriesItem>();
        public RepeatedField<InventoriesItem> Parts { get; } = new RepeatedField<InventoriesItem>();
        public RepeatedField<InventoriesItem> ConsumeItems { get; } = new RepeatedField<InventoriesItem>();
    }
}
