/*
 * Builds, in its static constructor, the FileDescriptor for the Race message classes from an
 * embedded serialized schema and a table of the C# types that stand for it. The Descriptor
 * properties in RaceMessages index into MessageTypes of this descriptor, and ProtocolMessage turns
 * those message descriptors into field handlers. It registers a single enum type, ERaceCourseKind,
 * and eight message classes. Several of those classes have fields of type Vector3 and
 * MessageColor, which are themselves messages of this descriptor.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalroVan.HoverKing.Backends.Protocols.Races {

  /// <summary>Holder for reflection information generated from Race.proto</summary>
  public static class RaceReflection {
    #region Descriptor
    /// <summary>File descriptor for Race.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Message classes in this namespace index into this descriptor by declaration order.
      get { return descriptor; }
    }
    /// <summary>
    /// Written only after FromGeneratedCode returns. Until then it reads as null, even from code
    /// that the construction itself reaches, such as the Parser properties of the message classes.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, on the first use of RaceReflection, usually through a message class's Descriptor.
    /// If decoding or validation throws, the runtime wraps the error in TypeInitializationException
    /// and the class stays unusable from then on, so every race message operation that needs its
    /// descriptor fails as well.
    /// </summary>
    static RaceReflection() {
      // The FileDescriptorProto of Race.proto, serialized by protoc from the .proto file beside
      // this one. Rebuild it from the schema rather than editing the text.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CgpSYWNlLnByb3RvEixnYW1lZ3Jlc3MuaG92ZXJraW5nLmJhY2tlbmRzLnBy",
            "b3RvY29scy5yYWNlcyIqCgdWZWN0b3IzEgkKAVgYASABKAISCQoBWRgCIAEo",
            "AhIJCgFaGAMgASgCIjoKDE1lc3NhZ2VDb2xvchIJCgFSGAEgASgCEgkKAUcY",
            "AiABKAISCQoBQhgDIAEoAhIJCgFBGAQgASgCIs0CCglSYWNlU3RhcnQSEgoK",
            "UmFjZUxpbmVJZBgBIAEoBRJHCghQb3NpdGlvbhgCIAEoCzI1LmdhbWVncmVz",
            "cy5ob3ZlcmtpbmcuYmFja2VuZHMucHJvdG9jb2xzLnJhY2VzLlZlY3RvcjMS",
            "RAoFRXVsYXIYAyABKAsyNS5nYW1lZ3Jlc3MuaG92ZXJraW5nLmJhY2tlbmRz",
            "LnByb3RvY29scy5yYWNlcy5WZWN0b3IzEkQKBVNjYWxlGAQgASgLMjUuZ2Ft",
            "ZWdyZXNzLmhvdmVya2luZy5iYWNrZW5kcy5wcm90b2NvbHMucmFjZXMuVmVj",
            "dG9yMxJXChNSZXByZXNlbnRhdGlvbkNvbG9yGAUgASgLMjouZ2FtZWdyZXNz",
            "LmhvdmVya2luZy5iYWNrZW5kcy5wcm90b2NvbHMucmFjZXMuTWVzc2FnZUNv",
            "bG9yItQCCghSYWNlUGF0aBIOCgZQYXRoSWQYASABKAUSRwoIUG9zaXRpb24Y",
            "AiABKAsyNS5nYW1lZ3Jlc3MuaG92ZXJraW5nLmJhY2tlbmRzLnByb3RvY29s",
            "cy5yYWNlcy5WZWN0b3IzEkQKBUV1bGFyGAMgASgLMjUuZ2FtZWdyZXNzLmhv",
            "dmVya2luZy5iYWNrZW5kcy5wcm90b2NvbHMucmFjZXMuVmVjdG9yMxJLCgxD",
            "b2xsaWRlclNpemUYBCABKAsyNS5nYW1lZ3Jlc3MuaG92ZXJraW5nLmJhY2tl",
            "bmRzLnByb3RvY29scy5yYWNlcy5WZWN0b3IzEk0KDkNvbGxpZGVyQ2VudGVy",
            "GAUgASgLMjUuZ2FtZWdyZXNzLmhvdmVya2luZy5iYWNrZW5kcy5wcm90b2Nv",
            "bHMucmFjZXMuVmVjdG9yMxINCgVTcGVlZBgGIAEoAiKNAgoLUmFjZUl0ZW1C",
            "b3gSEQoJSXRlbUJveElkGAEgASgFEkcKCFBvc2l0aW9uGAIgASgLMjUuZ2Ft",
            "ZWdyZXNzLmhvdmVya2luZy5iYWNrZW5kcy5wcm90b2NvbHMucmFjZXMuVmVj",
            "dG9yMxJECgVFdWxhchgDIAEoCzI1LmdhbWVncmVzcy5ob3ZlcmtpbmcuYmFj",
            "a2VuZHMucHJvdG9jb2xzLnJhY2VzLlZlY3RvcjMSSwoMQ29sbGlkZXJTaXpl",
            "GAQgASgLMjUuZ2FtZWdyZXNzLmhvdmVya2luZy5iYWNrZW5kcy5wcm90b2Nv",
            "bHMucmFjZXMuVmVjdG9yMxIPCgdQZXJjZW50GAUgASgFIsECCgpSYWNlRmlu",
            "aXNoEkcKCFBvc2l0aW9uGAEgASgLMjUuZ2FtZWdyZXNzLmhvdmVya2luZy5i",
            "YWNrZW5kcy5wcm90b2NvbHMucmFjZXMuVmVjdG9yMxJECgVFdWxhchgCIAEo",
            "CzI1LmdhbWVncmVzcy5ob3ZlcmtpbmcuYmFja2VuZHMucHJvdG9jb2xzLnJh",
            "Y2VzLlZlY3RvcjMSSwoMQ29sbGlkZXJTaXplGAMgASgLMjUuZ2FtZWdyZXNz",
            "LmhvdmVya2luZy5iYWNrZW5kcy5wcm90b2NvbHMucmFjZXMuVmVjdG9yMxJX",
            "ChNSZXByZXNlbnRhdGlvbkNvbG9yGAQgASgLMjouZ2FtZWdyZXNzLmhvdmVy",
            "a2luZy5iYWNrZW5kcy5wcm90b2NvbHMucmFjZXMuTWVzc2FnZUNvbG9yIpID",
            "CgpSYWNlQ291cnNlEhAKCENvdXJzZUlkGAEgASgFEksKBEtpbmQYAiABKA4y",
            "PS5nYW1lZ3Jlc3MuaG92ZXJraW5nLmJhY2tlbmRzLnByb3RvY29scy5yYWNl",
            "cy5FUmFjZUNvdXJzZUtpbmQSRwoGU3RhcnRzGAMgAygLMjcuZ2FtZWdyZXNz",
            "LmhvdmVya2luZy5iYWNrZW5kcy5wcm90b2NvbHMucmFjZXMuUmFjZVN0YXJ0",
            "EkUKBVBhdGhzGAQgAygLMjYuZ2FtZWdyZXNzLmhvdmVya2luZy5iYWNrZW5k",
            "cy5wcm90b2NvbHMucmFjZXMuUmFjZVBhdGgSSwoISXRlbUJveHMYBSADKAsy",
            "OS5nYW1lZ3Jlc3MuaG92ZXJraW5nLmJhY2tlbmRzLnByb3RvY29scy5yYWNl",
            "cy5SYWNlSXRlbUJveBJICgZGaW5pc2gYBiABKAsyOC5nYW1lZ3Jlc3MuaG92",
            "ZXJraW5nLmJhY2tlbmRzLnByb3RvY29scy5yYWNlcy5SYWNlRmluaXNoIlwK",
            "D1NjZW5lUmFjZUNvdXJzZRJJCgdDb3Vyc2VzGAEgAygLMjguZ2FtZWdyZXNz",
            "LmhvdmVya2luZy5iYWNrZW5kcy5wcm90b2NvbHMucmFjZXMuUmFjZUNvdXJz",
            "ZSpFCg9FUmFjZUNvdXJzZUtpbmQSGgoWRVJhY2VDb3Vyc2VLaW5kRGVmYXVs",
            "dBAAEgwKCFR1dG9yaWFsEAESCAoER2FtZRACQi6qAitHYWxyb1Zhbi5Ib3Zl",
            "cktpbmcuQmFja2VuZHMuUHJvdG9jb2xzLlJhY2VzYgZwcm90bzM="));
      // No dependencies are passed, so message-typed fields such as Position must refer to types
      // within this schema, where Vector3 sits. The one enum type and the eight entries are
      // matched by position, fixing Vector3 at index 0 through SceneRaceCourse at 7. Each name
      // list is matched in order to the message's fields and must spell the C# properties exactly,
      // because the accessors are found by these names. ProtocolMessage builds the Position codec
      // from the descriptor's message type, so that type and the property type have to agree.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::GalroVan.HoverKing.Backends.Protocols.Races.ERaceCourseKind), }, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Races.Vector3), global::GalroVan.HoverKing.Backends.Protocols.Races.Vector3.Parser, new[]{ "X", "Y", "Z" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Races.MessageColor), global::GalroVan.HoverKing.Backends.Protocols.Races.MessageColor.Parser, new[]{ "R", "G", "B", "A" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Races.RaceStart), global::GalroVan.HoverKing.Backends.Protocols.Races.RaceStart.Parser, new[]{ "RaceLineId", "Position", "Eular", "Scale", "RepresentationColor" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Races.RacePath), global::GalroVan.HoverKing.Backends.Protocols.Races.RacePath.Parser, new[]{ "PathId", "Position", "Eular", "ColliderSize", "ColliderCenter", "Speed" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Races.RaceItemBox), global::GalroVan.HoverKing.Backends.Protocols.Races.RaceItemBox.Parser, new[]{ "ItemBoxId", "Position", "Eular", "ColliderSize", "Percent" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Races.RaceFinish), global::GalroVan.HoverKing.Backends.Protocols.Races.RaceFinish.Parser, new[]{ "Position", "Eular", "ColliderSize", "RepresentationColor" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Races.RaceCourse), global::GalroVan.HoverKing.Backends.Protocols.Races.RaceCourse.Parser, new[]{ "CourseId", "Kind", "Starts", "Paths", "ItemBoxs", "Finish" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Races.SceneRaceCourse), global::GalroVan.HoverKing.Backends.Protocols.Races.SceneRaceCourse.Parser, new[]{ "Courses" }, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
