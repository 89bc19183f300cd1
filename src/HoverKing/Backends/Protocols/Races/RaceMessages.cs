/*
 * Declares the Race protocol's message types, bound by index to
 * RaceReflection.Descriptor.MessageTypes and given their encoding by ProtocolMessage. Vector3 and
 * MessageColor are small float records embedded in the start, path, item box and finish entries.
 * RaceCourse gathers lists of these entries together with one RaceFinish, and SceneRaceCourse
 * holds a list of courses, so a whole scene parses from a single SceneRaceCourse.
 */
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace GalroVan.HoverKing.Backends.Protocols.Races
{
    /// <summary>
    /// Three float fields; a field equal to 0 is left out when written, so an all-zero instance
    /// encodes to no bytes.
    /// </summary>
    public sealed class Vector3 : ProtocolMessage<Vector3>
    {
        public static MessageDescriptor Descriptor => RaceReflection.Descriptor.MessageTypes[0];

        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
    }

    public sealed class MessageColor : ProtocolMessage<MessageColor>
    {
        public static MessageDescriptor Descriptor => RaceReflection.Descriptor.MessageTypes[1];

        public float R { get; set; }
        public float G { get; set; }
        public float B { get; set; }
        public float A { get; set; }
    }

    public sealed class RaceStart : ProtocolMessage<RaceStart>
    {
        public static MessageDescriptor Descriptor => RaceReflection.Descriptor.MessageTypes[2];

        public int RaceLineId { get; set; }
        /// <summary>
        /// Message-typed fields start null, and one absent from the input stays null after parsing,
        /// so readers must allow for a null Position, Eular or Scale.
        /// </summary>
        public Vector3 Position { get; set; }
        public Vector3 Eular { get; set; }
        public Vector3 Scale { get; set; }
        public MessageColor RepresentationColor { get; set; }
    }

    public sealed class RacePath : ProtocolMessage<RacePath>
    {
        public static MessageDescriptor Descriptor => RaceReflection.Descriptor.MessageTypes[3];

        public int PathId { get; set; }
        public Vector3 Position { get; set; }
        public Vector3 Eular { get; set; }
        public Vector3 ColliderSize { get; set; }
        public Vector3 ColliderCenter { get; set; }
        public float Speed { get; set; }
    }

    public sealed class RaceItemBox : ProtocolMessage<RaceItemBox>
    {
        public static MessageDescriptor Descriptor => RaceReflection.Descriptor.MessageTypes[4];

        public int ItemBoxId { get; set; }
        public Vector3 Position { get; set; }
        public Vector3 Eular { get; set; }
        public Vector3 ColliderSize { get; set; }
        public int Percent { get; set; }
    }

    public sealed class RaceFinish : ProtocolMessage<RaceFinish>
    {
        public static MessageDescriptor Descriptor => RaceReflection.Descriptor.MessageTypes[5];

        public Vector3 Position { get; set; }
        public Vector3 Eular { get; set; }
        public Vector3 ColliderSize { get; set; }
        public MessageColor RepresentationColor { get; set; }
    }

    public sealed class RaceCourse : ProtocolMessage<RaceCourse>
    {
        public static MessageDescriptor Descriptor => RaceReflection.Descriptor.MessageTypes[6];

        public int CourseId { get; set; }
        /// <summary>
        /// Uses ERaceCourseKind, the single enum registered in RaceReflection, and is written as a
        /// varint.
        /// </summary>
        public ERaceCourseKind Kind { get; set; }
        public RepeatedField<RaceStart> Starts { get; } = new RepeatedField<RaceStart>();
        public RepeatedField<RacePath> Paths { get; } = new RepeatedField<RacePath>();
        /// <summary>
        /// Starts, Paths and ItemBoxs keep the order in which entries were read, and a merge
        /// appends to them.
        /// </summary>
        public RepeatedField<RaceItemBox> ItemBoxs { get; } = new RepeatedField<RaceItemBox>();
        public RaceFinish Finish { get; set; }
    }

    public sealed class SceneRaceCourse : ProtocolMessage<SceneRaceCourse>
    {
        public static MessageDescriptor Descriptor => RaceReflection.Descriptor.MessageTypes[7];

        /// <summary>
        /// Parsing a scene creates every nested course, path and vector as a separate object.
        /// </summary>
        public RepeatedField<RaceCourse> Courses { get; } = new RepeatedField<RaceCourse>();
    }
}
