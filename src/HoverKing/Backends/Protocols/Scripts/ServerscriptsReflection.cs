#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalroVan.HoverKing.Backends.Protocols.Scripts {

  /// <summary>Holder for reflection information generated from serverscripts.proto</summary>
  public static class ServerscriptsReflection {
    /// <summary>
    /// Assigned only by the static constructor and never reassigned afterwards, so once type
    /// initialization succeeds every reader sees the same FileDescriptor instance. If
    /// initialization throws, the type stays uninitialized for the rest of the process and each
    /// later access rethrows a TypeInitializationException instead of returning null.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs exactly once, before the first access to Descriptor. The CLR makes that run
    /// thread-safe, so concurrent first callers wait until it completes rather than observing a
    /// half-built descriptor. Reading the two imported descriptors below triggers their own static
    /// constructors first, so dependencies are always ready before this file is built from them.
    /// </summary>
    static ServerscriptsReflection() {
      // The literal pieces are concatenated and base64-decoded into the bytes of a serialized
      // FileDescriptorProto. Splitting the text into short strings only keeps source lines
      // manageable; the joined string is what matters. These bytes must stay consistent with the
      // type list and property-name arrays below, which are matched to the decoded messages and
      // fields by position. Malformed base64 makes Convert.FromBase64String throw a
      // FormatException during type initialization.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChNzZXJ2ZXJzY3JpcHRzLnByb3RvEi5nYW1lZ3Jlc3MuaG92ZXJraW5nLmJh", 
            "Y2tlbmRzLnByb3RvY29scy5zY3JpcHRzGgxjb3Ntb3MucHJvdG8aC2dhbWVz", 
            "LnByb3RvIooBCgRQYXJ0Eg4KBlBhcnRJZBgBIAEoBRJKCglFcXVpcEtpbmQY", 
            "AiABKA4yNy5nYW1lZ3Jlc3MuaG92ZXJraW5nLmJhY2tlbmRzLnByb3RvY29s", 
            "cy5nYW1lcy5FcXVpcEtpbmQSFAoMRXF1aXBPcmRlcmVkGAMgASgFEhAKCEVh", 
            "Y2hQYXJ0GAQgASgIIiwKBUhvdmVyEg8KB0hvdmVySWQYASABKAUSEgoKQ2Fu", 
            "UGFydElkcxgCIAMoBSJZChJQYXJ0SW1wbGVtZW50YXRpb24SQwoFUGFydHMY", 
            "ASADKAsyNC5nYW1lZ3Jlc3MuaG92ZXJraW5nLmJhY2tlbmRzLnByb3RvY29s", 
            "cy5zY3JpcHRzLlBhcnQiXAoTSG92ZXJJbXBsZW1lbnRhdGlvbhJFCgZIb3Zl", 
            "cnMYASADKAsyNS5nYW1lZ3Jlc3MuaG92ZXJraW5nLmJhY2tlbmRzLnByb3Rv", 
            "Y29scy5zY3JpcHRzLkhvdmVyIpsBCgdQYXltZW50EhEKCVBheW1lbnRJZBgB", 
            "IAEoBRJQCgtQYXltZW50S2luZBgCIAEoDjI7LmdhbWVncmVzcy5ob3Zlcmtp", 
            "bmcuYmFja2VuZHMucHJvdG9jb2xzLmNvc21vcy5lUGF5bWVudEtpbmQSEwoL", 
            "UGF5bWVudENvc3QYAyABKAUSFgoOU3RvcmVQcm9kdWN0SWQYBCABKAkimAEK", 
            "B1Byb2R1Y3QSEQoJUHJvZHVjdElkGAEgASgFElQKC1Byb2R1Y3RLaW5kGAIg", 
            "ASgOMj8uZ2FtZWdyZXNzLmhvdmVya2luZy5iYWNrZW5kcy5wcm90b2NvbHMu", 
            "Z2FtZXMuTWFya2V0UHJvZHVjdEtpbmQSEQoJQ29udGVudElkGAUgASgFEhEK", 
            "CUl0ZW1Db3VudBgGIAEoBSKrAQoOR2FyYWdlUHVyY2hhc2USGAoQR2FyYWdl", 
            "UHVyY2hhc2VJZBgBIAEoBRIPCgdIb3ZlcklkGAIgASgFEhEKCVBheW1lbnRJ", 
            "ZBgDIAEoBRIRCglQcm9kdWN0SWQYBCABKAUSSAoIU2FsZUtpbmQYBSABKA4y", 
            "Ni5nYW1lZ3Jlc3MuaG92ZXJraW5nLmJhY2tlbmRzLnByb3RvY29scy5nYW1l", 
            "cy5TYWxlS2luZCJCCg1TdG9yZVB1cmNoYXNlEgoKAklkGAEgASgFEhEKCVBh", 
            "eW1lbnRJZBgDIAEoBRISCgpQcm9kdWN0SWRzGAQgAygFImIKFVByb2R1Y3RJ", 
            "bXBsZW1lbnRhdGlvbhJJCghQcm9kdWN0cxgBIAMoCzI3LmdhbWVncmVzcy5o", 
            "b3ZlcmtpbmcuYmFja2VuZHMucHJvdG9jb2xzLnNjcmlwdHMuUHJvZHVjdCJi", 
            "ChVQYXltZW50SW1wbGVtZW50YXRpb24SSQoIUGF5bWVudHMYAiADKAsyNy5n", 
            "YW1lZ3Jlc3MuaG92ZXJraW5nLmJhY2tlbmRzLnByb3RvY29scy5zY3JpcHRz", 
            "LlBheW1lbnQidwocR2FyYWdlUHVyY2hhc2VJbXBsZW1lbnRhdGlvbhJXCg9H", 
            "YXJhZ2VQdXJjaGFzZXMYASADKAsyPi5nYW1lZ3Jlc3MuaG92ZXJraW5nLmJh", 
            "Y2tlbmRzLnByb3RvY29scy5zY3JpcHRzLkdhcmFnZVB1cmNoYXNlInQKG1N0", 
            "b3JlUHVyY2hhc2VJbXBsZW1lbnRhdGlvbhJVCg5TdG9yZVB1cmNoYXNlcxgB", 
            "IAMoCzI9LmdhbWVncmVzcy5ob3ZlcmtpbmcuYmFja2VuZHMucHJvdG9jb2xz", 
            "LnNjcmlwdHMuU3RvcmVQdXJjaGFzZSKmAgoMSXRlbVByb3BlcnR5EhsKE0Fw", 
            "cGVhckFzc2V0YnVuZGxlSWQYASABKAUSFgoOQXBwZWFyRWZmZWN0SWQYAiAB", 
            "KAUSGQoRQm9vbUFzc2V0YnVuZGxlSWQYAyABKAUSFAoMQm9vbUVmZmVjdElk", 
            "GAQgASgFEhcKD0R1cmF0aW9uU2Vjb25kcxgFIAEoAhIZChFJdGVtQm94R2l2", 
            "ZUl0ZW1JZBgGIAEoBRIcChRJdGVtQm94R2l2ZUl0ZW1Db3VudBgHIAEoBRIf", 
            "ChdJdGVtQm94R2l2ZURpYW1vbmRDb3VudBgIIAEoBRIcChRJdGVtQm94R2l2", 
            "ZUNvaW5Db3VudBgJIAEoBRIfChdJdGVtQm94R2l2ZUJhdHRlcnlDb3VudBgK", 
            "IAEoBSK5AQoESXRlbRIOCgZJdGVtSWQYASABKAUSUQoKQ2F0ZWdvcmllcxgC", 
            "IAEoDjI9LmdhbWVncmVzcy5ob3ZlcmtpbmcuYmFja2VuZHMucHJvdG9jb2xz", 
            "LmdhbWVzLkVJdGVtQ2F0ZWdvcmllcxJOCghQcm9wZXJ0eRgDIAEoCzI8Lmdh", 
            "bWVncmVzcy5ob3ZlcmtpbmcuYmFja2VuZHMucHJvdG9jb2xzLnNjcmlwdHMu", 
            "SXRlbVByb3BlcnR5IlkKEkl0ZW1JbXBsZW1lbnRhdGlvbhJDCgVJdGVtcxgB", 
            "IAMoCzI0LmdhbWVncmVzcy5ob3ZlcmtpbmcuYmFja2VuZHMucHJvdG9jb2xz", 
            "LnNjcmlwdHMuSXRlbSIxCg1BZHZlcnRpc2VtZW50Eg0KBVJvdW5kGAEgASgF", 
            "EhEKCVByb2R1Y3RJZBgCIAEoBSJ0ChtBZHZlcnRpc2VtZW50SW1wbGVtZW50", 
            "YXRpb24SVQoOQWR2ZXJ0aXNlbWVudHMYASADKAsyPS5nYW1lZ3Jlc3MuaG92", 
            "ZXJraW5nLmJhY2tlbmRzLnByb3RvY29scy5zY3JpcHRzLkFkdmVydGlzZW1l", 
            "bnQixwEKClJhY2VMZWFndWUSFAoMUmFjZUxlYWd1ZUlkGAEgASgFElEKDEVu", 
            "dHJhbmNlS2luZBgCIAEoDjI7LmdhbWVncmVzcy5ob3ZlcmtpbmcuYmFja2Vu", 
            "ZHMucHJvdG9jb2xzLmdhbWVzLkVSZXNvdXJjZUtpbmQSEwoLRW50cmFuY2VG", 
            "ZWUYAyABKAUSEAoIU3RhcnREYXkYBCABKAUSEgoKUGVyaW9kSG91chgFIAEo", 
            "BRIVCg1SYWNlU2NlbmVOYW1lGAYgASgJImsKGFJhY2VMZWFndWVJbXBsZW1l", 
            "bnRhdGlvbhJPCgtSYWNlTGVhZ3VlcxgBIAMoCzI6LmdhbWVncmVzcy5ob3Zl", 
            "cmtpbmcuYmFja2VuZHMucHJvdG9jb2xzLnNjcmlwdHMuUmFjZUxlYWd1ZSJm", 
            "ChBSYWNlV2lubmVyUmV3YXJkEhoKElJhY2VXaW5uZXJSZXdhcmRJZBgBIAEo", 
            "BRIMCgRSYW5rGAIgASgFEhQKDFJhY2VMZWFndWVJZBgDIAEoBRISCgpQcm9k", 
            "dWN0SWRzGAQgAygFIn0KHlJhY2VXaW5uZXJSZXdhcmRJbXBsZW1lbnRhdGlv", 
            "bhJbChFSYWNlV2lubmVyUmV3YXJkcxgBIAMoCzJALmdhbWVncmVzcy5ob3Zl", 
            "cmtpbmcuYmFja2VuZHMucHJvdG9jb2xzLnNjcmlwdHMuUmFjZVdpbm5lclJl", 
            "d2FyZEIxqgIuR2FtZUdyZXNzLkhvdmVyS2luZy5CYWNrZW5kcy5Qcm90b2Nv", 
            "bHMuU2NyaXB0c2IGcHJvdG8z"));
      // Links the decoded file to the descriptors of the two files it imports, then attaches CLR
      // bindings. The outer GeneratedClrTypeInfo gets null for its enum list, so no enum types are
      // bound at file level. Its array holds one entry per top-level message, matched by position
      // to message order in the descriptor. Within each entry, the property names are matched to
      // fields in declaration order, so Part's first field binds to PartId and its fourth to
      // EachPart. The trailing nulls mean no oneofs, nested enums or nested messages. Reordering
      // either array misbinds types or properties.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::GalroVan.HoverKing.Backends.Protocols.Cosmos.CosmosReflection.Descriptor, global::GalroVan.HoverKing.Backends.Protocols.Games.GamesReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Scripts.Part), global::GalroVan.HoverKing.Backends.Protocols.Scripts.Part.Parser, new[]{ "PartId", "EquipKind", "EquipOrdered", "EachPart" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Scripts.Hover), global::GalroVan.HoverKing.Backends.Protocols.Scripts.Hover.Parser, new[]{ "HoverId", "CanPartIds" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Scripts.PartImplementation), global::GalroVan.HoverKing.Backends.Protocols.Scripts.PartImplementation.Parser, new[]{ "Parts" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Scripts.HoverImplementation), global::GalroVan.HoverKing.Backends.Protocols.Scripts.HoverImplementation.Parser, new[]{ "Hovers" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Scripts.Payment), global::GalroVan.HoverKing.Backends.Protocols.Scripts.Payment.Parser, new[]{ "PaymentId", "PaymentKind", "PaymentCost", "StoreProductId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Scripts.Product), global::GalroVan.HoverKing.Backends.Protocols.Scripts.Product.Parser, new[]{ "ProductId", "ProductKind", "ContentId", "ItemCount" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Scripts.GaragePurchase), global::GalroVan.HoverKing.Backends.Protocols.Scripts.GaragePurchase.Parser, new[]{ "GaragePurchaseId", "HoverId", "PaymentId", "ProductId", "SaleKind" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Scripts.StorePurchase), global::GalroVan.HoverKing.Backends.Protocols.Scripts.StorePurchase.Parser, new[]{ "Id", "PaymentId", "ProductIds" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Scripts.ProductImplementation), global::GalroVan.HoverKing.Backends.Protocols.Scripts.ProductImplementation.Parser, new[]{ "Products" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Scripts.PaymentImplementation), global::GalroVan.HoverKing.Backends.Protocols.Scripts.PaymentImplementation.Parser, new[]{ "Payments" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Scripts.GaragePurchaseImplementation), global::GalroVan.HoverKing.Backends.Protocols.Scripts.GaragePurchaseImplementation.Parser, new[]{ "GaragePurchases" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Scripts.StorePurchaseImplementation), global::GalroVan.HoverKing.Backends.Protocols.Scripts.StorePurchaseImplementation.Parser, new[]{ "StorePurchases" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Scripts.ItemProperty), global::GalroVan.HoverKing.Backends.Protocols.Scripts.ItemProperty.Parser, new[]{ "AppearAssetbundleId", "AppearEffectId", "BoomAssetbundleId", "BoomEffectId", "DurationSeconds", "ItemBoxGiveItemId", "ItemBoxGiveItemCount", "ItemBoxGiveDiamondCount", "ItemBoxGiveCoinCount", "ItemBoxGiveBatteryCount" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Scripts.Item), global::GalroVan.HoverKing.Backends.Protocols.Scripts.Item.Parser, new[]{ "ItemId", "Categories", "Property" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Scripts.ItemImplementation), global::GalroVan.HoverKing.Backends.Protocols.Scripts.ItemImplementation.Parser, new[]{ "Items" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Scripts.Advertisement), global::GalroVan.HoverKing.Backends.Protocols.Scripts.Advertisement.Parser, new[]{ "Round", "ProductId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Scripts.AdvertisementImplementation), global::GalroVan.HoverKing.Backends.Protocols.Scripts.AdvertisementImplementation.Parser, new[]{ "Advertisements" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Scripts.RaceLeague), global::GalroVan.HoverKing.Backends.Protocols.Scripts.RaceLeague.Parser, new[]{ "RaceLeagueId", "EntranceKind", "EntranceFee", "StartDay", "PeriodHour", "RaceSceneName" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Scripts.RaceLeagueImplementation), global::GalroVan.HoverKing.Backends.Protocols.Scripts.RaceLeagueImplementation.Parser, new[]{ "RaceLeagues" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Scripts.RaceWinnerReward), global::GalroVan.HoverKing.Backends.Protocols.Scripts.RaceWinnerReward.Parser, new[]{ "RaceWinnerRewardId", "Rank", "RaceLeagueId", "ProductIds" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Scripts.RaceWinnerRewardImplementation), global::GalroVan.HoverKing.Backends.Protocols.Scripts.RaceWinnerRewardImplementation.Parser, new[]{ "RaceWinnerRewards" }, null, null, null)
          }));
    }

    /// <summary>File descriptor for serverscripts.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the instance cached by the static constructor. Repeated calls never rebuild it, so
      // every caller in the process gets the same reference and reference comparisons between
      // descriptors obtained here hold.
      get { return descriptor; }
    }
  }
}

#endregion Designer generated code
