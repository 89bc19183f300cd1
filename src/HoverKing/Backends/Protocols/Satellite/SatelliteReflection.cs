#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalroVan.HoverKing.Backends.Protocols.Satellite {

  /// <summary>Holder for reflection information generated from satellite.proto</summary>
  public static class SatelliteReflection {
    #region Descriptor
    /// <summary>File descriptor for satellite.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Message classes in this namespace index into this descriptor by declaration order.
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static SatelliteReflection() {
      // The FileDescriptorProto of satellite.proto, serialized by protoc from the .proto file beside
      // this one. Rebuild it from the schema rather than editing the text.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cg9zYXRlbGxpdGUucHJvdG8SMGdhbWVncmVzcy5ob3ZlcmtpbmcuYmFja2Vu",
            "ZHMucHJvdG9jb2xzLnNhdGVsbGl0ZSJbCgtHYW1lclJld2FyZBIVCg1HYW1l",
            "clJld2FyZElkGAEgASgJEhEKCUNvc21vc1VpZBgCIAEoCRIUCgxSYWNlTGVh",
            "Z3VlSWQYAyABKAUSDAoEUmFuaxgEIAEoBSJpChNHYW1lclJld2FyZERvY3Vt",
            "ZW50ElIKC0dhbWVyUmV3YXJkGAEgASgLMj0uZ2FtZWdyZXNzLmhvdmVya2lu",
            "Zy5iYWNrZW5kcy5wcm90b2NvbHMuc2F0ZWxsaXRlLkdhbWVyUmV3YXJkQjKq",
            "Ai9HYWxyb1Zhbi5Ib3ZlcktpbmcuQmFja2VuZHMuUHJvdG9jb2xzLlNhdGVs",
            "bGl0ZWIGcHJvdG8z"));
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Satellite.GamerReward), global::GalroVan.HoverKing.Backends.Protocols.Satellite.GamerReward.Parser, new[]{ "GamerRewardId", "CosmosUid", "RaceLeagueId", "Rank" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Satellite.GamerRewardDocument), global::GalroVan.HoverKing.Backends.Protocols.Satellite.GamerRewardDocument.Parser, new[]{ "GamerReward" }, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
