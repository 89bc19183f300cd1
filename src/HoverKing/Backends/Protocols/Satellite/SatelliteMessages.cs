/*
 * Declares the two gamer-reward protobuf messages. Each one takes its descriptor from
 * SatelliteReflection by position: 0 and 1, the order in which its type info lists them.
 */
using Google.Protobuf.Reflection;

namespace GalroVan.HoverKing.Backends.Protocols.Satellite
{
    public sealed class GamerReward : ProtocolMessage<GamerReward>
    {
        public static MessageDescriptor Descriptor => SatelliteReflection.Descriptor.MessageTypes[0];

        public string GamerRewardId { get; set; } = "";
        public string CosmosUid { get; set; } = "";
        public int RaceLeagueId { get; set; }
        public int Rank { get; set; }
    }

    public sealed class GamerRewardDocument : ProtocolMessage<GamerRewardDocument>
    {
        public static MessageDescriptor Descriptor => SatelliteReflection.Descriptor.MessageTypes[1];

        /// <summary>
        /// It has no initializer, so it stays null until it is set.
        /// </summary>
        public GamerReward GamerReward { get; set; }
    }
}
