/*
 * Builds, once, the protobuf FileDescriptor that the Games message classes and enums are bound to.
 * The static constructor decodes an embedded serialized schema and hands it to
 * FileDescriptor.FromGeneratedCode. Along with it go the CLR enum types and, for each message
 * class, its type, its parser and its property names. ProtocolMessage later reads a class's
 * Descriptor, which indexes MessageTypes here, and builds its field handlers from that message
 * descriptor. The first touch of any GamesReflection member, usually through a message class's
 * Descriptor, runs the constructor.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalroVan.HoverKing.Backends.Protocols.Games {

  /// <summary>Holder for reflection information generated from games.proto</summary>
  public static class GamesReflection {
    #region Descriptor
    /// <summary>File descriptor for games.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Message classes in this namespace index into this descriptor by declaration order.
      get { return descriptor; }
    }
    /// <summary>
    /// Set only at the end of the static constructor. Code reached while that constructor runs
    /// still sees null, which is why ProtocolMessage reads descriptors lazily instead of at static
    /// initialisation.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Decoding and building happen together here. A malformed string, or a schema that does not
    /// fit the listed types, throws TypeInitializationException on first use, and every later use
    /// of the class throws again.
    /// </summary>
    static GamesReflection() {
      // The FileDescriptorProto of games.proto, serialized by protoc from the .proto file beside
      // this one. Rebuild it from the schema rather than editing the text.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CgtnYW1lcy5wcm90bxIsZ2FtZWdyZXNzLmhvdmVya2luZy5iYWNrZW5kcy5w",
            "cm90b2NvbHMuZ2FtZXMiWQoGV2FsbGV0Eg8KB0RpYW1vbmQYASABKAUSDAoE",
            "Q29pbhgCIAEoBRIPCgdCYXR0ZXJ5GAMgASgFEh8KF1JlY2hhcmdlRGF0ZVRp",
            "bWVTZWNvbmRzGAQgASgDIj4KCUVxdWlwTGlzdBIPCgdIb3ZlcklkGAEgASgF",
            "Eg8KB1BhcnRJZHMYAiADKAUSDwoHSXRlbUlkcxgDIAMoBSJFCg5BZHZlcnRp",
            "c2VtZW50cxIVCg1SZXNldFN1bUNvdW50GAEgASgFEhwKFFJlc2V0RGF0ZVRp",
            "bWVTZWNvbmRzGAIgASgDInkKD0ludmVudG9yaWVzSXRlbRIPCgdJdGVtVWlk",
            "GAEgASgJEg4KBkl0ZW1JZBgCIAEoBRIRCglJdGVtQ291bnQYAyABKAUSDwoH",
            "RXF1aXBlZBgEIAEoCBIPCgdPcmRlcmVkGAUgASgFEhAKCEhvdmVyVWlkGAYg",
            "ASgJIv8BCgtJbnZlbnRvcmllcxJNCgZIb3ZlcnMYASADKAsyPS5nYW1lZ3Jl",
            "c3MuaG92ZXJraW5nLmJhY2tlbmRzLnByb3RvY29scy5nYW1lcy5JbnZlbnRv",
            "cmllc0l0ZW0STAoFUGFydHMYAiADKAsyPS5nYW1lZ3Jlc3MuaG92ZXJraW5n",
            "LmJhY2tlbmRzLnByb3RvY29scy5nYW1lcy5JbnZlbnRvcmllc0l0ZW0SUwoM",
            "Q29uc3VtZUl0ZW1zGAMgAygLMj0uZ2FtZWdyZXNzLmhvdmVya2luZy5iYWNr",
            "ZW5kcy5wcm90b2NvbHMuZ2FtZXMuSW52ZW50b3JpZXNJdGVtKl0KEUF1dGhv",
            "cml6YXRpb25LaW5kEhwKGERlZmF1bHRBdXRob3JpemF0aW9uS2luZBAAEg0K",
            "CUFub255bW91cxABEg0KCVBsYXlHYW1lcxACEgwKCEZhY2Vib29rEAMqaQoL",
            "RURldmljZUNvZGUSFgoSRURldmljZUNvZGVEZWZhdWx0EAASFAoQRURldmlj",
            "ZUNvZGVBcHBsZRABEhUKEUVEZXZpY2VDb2RlR29vZ2xlEAoSFQoRRURldmlj",
            "ZUNvZGVFZGl0b3IQZCpPCg1FTGFuZ3VhZ2VLaW5kEhgKFEVMYW5ndWFnZUtp",
            "bmREZWZhdWx0EAASCwoHRW5nbGlzaBABEgoKBktvcmVhbhACEgsKB1NwYW5p",
            "c2gQAyr4AQoJRXF1aXBLaW5kEggKBE5vbmUQABINCglCb2R5Q29sb3IQARIK",
            "CgZUYXR0b28QAhIGCgJVcBADEggKBFJlYXIQBBIJCgVGcm9udBAFEg8KC0N1",
            "c3RvbVBhcnQxEAYSDwoLQ3VzdG9tUGFydDIQBxIPCgtDdXN0b21QYXJ0MxAI",
            "Eg8KC0N1c3RvbVBhcnQ0EAkSDwoLQ3VzdG9tUGFydDUQChIPCgtDdXN0b21Q",
            "YXJ0NhALEg8KC0N1c3RvbVBhcnQ3EAwSDwoLQ3VzdG9tUGFydDgQDRIPCgtD",
            "dXN0b21QYXJ0ORAOEhAKDEN1c3RvbVBhcnQxMBAPKl8KD0VJdGVtQ2F0ZWdv",
            "cmllcxIPCgtEZWZhdWx0SXRlbRAAEgsKB01pc3NpbGUQARIKCgZTaGllbGQQ",
            "AhIICgRCb21iEAMSCwoHSXRlbUJveBAEEgsKB0Jvb3N0ZXIQBSp0Cg1FUmVz",
            "b3VyY2VLaW5kEhgKFEVSZXNvdXJjZUtpbmREZWZhdWx0EAASGAoURVJlc291",
            "cmNlS2luZERpYW1vbmQQARIVChFFUmVzb3VyY2VLaW5kQ29pbhACEhgKFEVS",
            "ZXNvdXJjZUtpbmRCYXR0ZXJ5EAMqqAEKEUVTdG9yZVNlY3Rpb25LaW5kEhwK",
            "GEVTdG9yZVNlY3Rpb25LaW5kRGVmYXVsdBAAEhwKGEVTdG9yZVNlY3Rpb25L",
            "aW5kRGlhbW9uZBABEhkKFUVTdG9yZVNlY3Rpb25LaW5kQ29pbhACEhwKGEVT",
            "dG9yZVNlY3Rpb25LaW5kQmF0dGVyeRADEh4KGkVTdG9yZVNlY3Rpb25LaW5k",
            "UmVjb21tYW5kEAQqfgoRTWFya2V0UHJvZHVjdEtpbmQSHAoYRGVmYXVsdE1h",
            "cmtldFByb2R1Y3RLaW5kEAASFAoQUmVzb3VyY2VzUHJvZHVjdBABEhEKDUhv",
            "dmVyc1Byb2R1Y3QQAhIQCgxJdGVtc1Byb2R1Y3QQAxIQCgxQYXJ0c1Byb2R1",
            "Y3QQBColCghTYWxlS2luZBIICgRTZWxsEAASDwoLUHJvaGliaXRpb24QASp5",
            "Cgxhc3NldGJ1bmRsZXMSCwoHRGVmYXVsdBAAEgoKBkhvdmVycxABEgkKBVBh",
            "cnRzEAISCQoFSXRlbXMQAxILCgdFZmZlY3RzEAQSDwoLU3ByaXRlQXRsYXMQ",
            "BRILCgdEaXNwbGF5EAYSDwoLUGFydERpc3BsYXkQBypdChBjb21tb25BdHRy",
            "aWJ1dGVzEhEKDURlZmF1bHRDb21tb24QABILCgdEZWZlbmNlEAESCQoFUG93",
            "ZXIQAhIQCgxBY2NlbGVyYXRpb24QAxIMCghNYXhTcGVlZBAEKl4KEGVBc3Nl",
            "dEJ1bmRsZUtpbmQSGgoWQXNzZXRCdW5kbGVLaW5kRGVmYXVsdBAAEhUKEUFz",
            "c2V0QnVuZGxlUHJlZmFiEAESFwoTQXNzZXRCdW5kbGVNYXRlcmlhbBACQi6q",
            "AitHYWxyb1Zhbi5Ib3ZlcktpbmcuQmFja2VuZHMuUHJvdG9jb2xzLkdhbWVz",
            "YgZwcm90bzM="));
      // The empty array means the schema depends on no other file. The twelve enum types are
      // matched by position to the schema's top-level enums, and the five message entries to its
      // messages, which fixes Wallet through Inventories at MessageTypes 0 to 4. Each name list is
      // matched field by field and must spell the C# properties, since accessors reach them by
      // those names. The three nulls mean no oneofs, nested enums or nested messages. Reading
      // Wallet.Parser and the others here initialises ProtocolMessage for those types while
      // descriptor is still null.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::GalroVan.HoverKing.Backends.Protocols.Games.AuthorizationKind), typeof(global::GalroVan.HoverKing.Backends.Protocols.Games.EDeviceCode), typeof(global::GalroVan.HoverKing.Backends.Protocols.Games.ELanguageKind), typeof(global::GalroVan.HoverKing.Backends.Protocols.Games.EquipKind), typeof(global::GalroVan.HoverKing.Backends.Protocols.Games.EItemCategories), typeof(global::GalroVan.HoverKing.Backends.Protocols.Games.EResourceKind), typeof(global::GalroVan.HoverKing.Backends.Protocols.Games.EStoreSectionKind), typeof(global::GalroVan.HoverKing.Backends.Protocols.Games.MarketProductKind), typeof(global::GalroVan.HoverKing.Backends.Protocols.Games.SaleKind), typeof(global::GalroVan.HoverKing.Backends.Protocols.Games.assetbundles), typeof(global::GalroVan.HoverKing.Backends.Protocols.Games.commonAttributes), typeof(global::GalroVan.HoverKing.Backends.Protocols.Games.eAssetBundleKind), }, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Games.Wallet), global::GalroVan.HoverKing.Backends.Protocols.Games.Wallet.Parser, new[]{ "Diamond", "Coin", "Battery", "RechargeDateTimeSeconds" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Games.EquipList), global::GalroVan.HoverKing.Backends.Protocols.Games.EquipList.Parser, new[]{ "HoverId", "PartIds", "ItemIds" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Games.Advertisements), global::GalroVan.HoverKing.Backends.Protocols.Games.Advertisements.Parser, new[]{ "ResetSumCount", "ResetDateTimeSeconds" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Games.InventoriesItem), global::GalroVan.HoverKing.Backends.Protocols.Games.InventoriesItem.Parser, new[]{ "ItemUid", "ItemId", "ItemCount", "Equiped", "Ordered", "HoverUid" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Games.Inventories), global::GalroVan.HoverKing.Backends.Protocols.Games.Inventories.Parser, new[]{ "Hovers", "Parts", "ConsumeItems" }, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
