#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalroVan.HoverKing.Backends.Protocols.Cosmos {

  /// <summary>Holder for reflection information generated from cosmos.proto</summary>
  public static class CosmosReflection {
    #region Descriptor
    /// <summary>File descriptor for cosmos.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The C# runtime runs the static constructor before this getter first executes, so any
      // caller sees a fully built descriptor rather than null. If that constructor throws, for
      // instance on malformed Base64 or descriptor bytes that do not match the CLR type lists,
      // every later access to this class throws TypeInitializationException instead.
      get { return descriptor; }
    }
    /// <summary>
    /// In the code shown, this field is written in exactly one place, the static constructor, and
    /// is read only by the Descriptor getter. After type initialization it therefore holds the same
    /// instance for the life of the application domain.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once per application domain, and the runtime serializes it across threads. It reads
    /// CommonReflection.Descriptor and GamesReflection.Descriptor, which forces those classes to
    /// initialize first, so any fault in them surfaces here as a type initialization failure of
    /// this class too. No other initialization order is needed from callers.
    /// </summary>
    static CosmosReflection() {
      // The Base64 text is split into many string literals and joined by string.Concat with no
      // separator, so the chunks must stay in order and unchanged. Editing, reordering or trimming
      // any piece changes the decoded bytes, and Convert.FromBase64String throws FormatException
      // if the joined text stops being valid Base64 (wrong length or a stray character).
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cgxjb3Ntb3MucHJvdG8SLWdhbWVncmVzcy5ob3ZlcmtpbmcuYmFja2VuZHMu",
            "cHJvdG9jb2xzLmNvc21vcxoMY29tbW9uLnByb3RvGgtnYW1lcy5wcm90byKo",
            "AgoOU2VydmljZUVsZW1lbnQSEgoKU2VydmljZVVpZBgBIAEoCRJQCgtTZXJ2",
            "aWNlQ29kZRgCIAEoDjI7LmdhbWVncmVzcy5ob3ZlcmtpbmcuYmFja2VuZHMu",
            "cHJvdG9jb2xzLmNvc21vcy5lU2VydmljZUNvZGUSEwoLU2VydmljZU5hbWUY",
            "AyABKAkSFgoOU2VydmljZUFkZHJlc3MYBCABKAkSHgoWQ29ubmVjdERhdGVU",
            "aW1lU2Vjb25kcxgFIAEoAxITCgtEZXZlbG9wbWVudBgGIAEoCBISCgpHYW1l",
            "ckNvdW50GAcgASgFEhwKFFJlc3BvbnNlRXBvY2hTZWNvbmRzGAggASgDEhwK",
            "FFJlc3BvbnNlTWlsbGlTZWNvbmRzGAkgASgDIr0DCgdBY2NvdW50EhMKC0Zp",
            "cmViYXNlVWlkGAEgASgJEhEKCUNvc21vc1VpZBgCIAEoCRIeChZDcmVhdGVk",
            "RGF0ZVRpbWVTZWNvbmRzGAMgASgDEiAKGExhc3RMb2dpbkRhdGVUaW1lU2Vj",
            "b25kcxgEIAEoAxIhChlMYXN0TG9nb3V0RGF0ZVRJbWVTZWNvbmRzGAUgASgD",
            "EhIKCkxvZ2luQ291bnQYBiABKAUSEAoISXNFZGl0b3IYByABKAgSTQoKRGV2",
            "aWNlQ29kZRgIIAEoDjI5LmdhbWVncmVzcy5ob3ZlcmtpbmcuYmFja2VuZHMu",
            "cHJvdG9jb2xzLmdhbWVzLkVEZXZpY2VDb2RlEl4KFUF1dGhvcml6YXRpb25L",
            "aW5kQ29kZRgJIAEoDjI/LmdhbWVncmVzcy5ob3ZlcmtpbmcuYmFja2VuZHMu",
            "cHJvdG9jb2xzLmdhbWVzLkF1dGhvcml6YXRpb25LaW5kElAKC0NvdW50cnlD",
            "b2RlGAogASgOMjsuZ2FtZWdyZXNzLmhvdmVya2luZy5iYWNrZW5kcy5wcm90",
            "b2NvbHMuZ2FtZXMuRUxhbmd1YWdlS2luZCJmCgxHYW1lckNvbnRlbnQSVgoO",
            "VHV0b3JpYWxTdGF0dXMYASABKA4yPi5nYW1lZ3Jlc3MuaG92ZXJraW5nLmJh",
            "Y2tlbmRzLnByb3RvY29scy5jb3Ntb3MuRVR1dG9yaWFsU3RhdHVzInwKC0Nv",
            "c21vc0dhbWVyEhEKCUNvc21vc1VpZBgBIAEoCRIMCgROYW1lGAIgASgJEkwK",
            "B0NvbnRlbnQYAyABKAsyOy5nYW1lZ3Jlc3MuaG92ZXJraW5nLmJhY2tlbmRz",
            "LnByb3RvY29scy5jb3Ntb3MuR2FtZXJDb250ZW50IqcBCgtCZWFyZXJHYW1l",
            "chJHCgdBY2NvdW50GAEgASgLMjYuZ2FtZWdyZXNzLmhvdmVya2luZy5iYWNr",
            "ZW5kcy5wcm90b2NvbHMuY29zbW9zLkFjY291bnQSTwoLQ29zbW9zR2FtZXIY",
            "AiABKAsyOi5nYW1lZ3Jlc3MuaG92ZXJraW5nLmJhY2tlbmRzLnByb3RvY29s",
            "cy5jb3Ntb3MuQ29zbW9zR2FtZXIiNAoKSUFQUmVjZWlwdBIVCg1UcmFuc2Fj",
            "dGlvbklkGAEgASgJEg8KB1JlY2VpcHQYAiABKAkidwoJUHVyY2hhc2VkEkQK",
            "BldhbGxldBgBIAEoCzI0LmdhbWVncmVzcy5ob3ZlcmtpbmcuYmFja2VuZHMu",
            "cHJvdG9jb2xzLmdhbWVzLldhbGxldBISCgpQcm9kdWN0SWRzGAIgAygFEhAK",
            "CElzRG91YmxlGAMgASgIImsKGENvc21vc1NlcnZpY2VVbmF2YWlsYWJsZRJP",
            "CghlbGVtZW50cxgBIAMoCzI9LmdhbWVncmVzcy5ob3ZlcmtpbmcuYmFja2Vu",
            "ZHMucHJvdG9jb2xzLmNvc21vcy5TZXJ2aWNlRWxlbWVudCLmAgoNQmVhcmVy",
            "TWVzc2FnZRJNCgpEZXZpY2VDb2RlGAEgASgOMjkuZ2FtZWdyZXNzLmhvdmVy",
            "a2luZy5iYWNrZW5kcy5wcm90b2NvbHMuZ2FtZXMuRURldmljZUNvZGUSWgoR",
            "QXV0aG9yaXphdGlvbktpbmQYAiABKA4yPy5nYW1lZ3Jlc3MuaG92ZXJraW5n",
            "LmJhY2tlbmRzLnByb3RvY29scy5nYW1lcy5BdXRob3JpemF0aW9uS2luZBJR",
            "CgxMYW5ndWFnZUtpbmQYAyABKA4yOy5nYW1lZ3Jlc3MuaG92ZXJraW5nLmJh",
            "Y2tlbmRzLnByb3RvY29scy5nYW1lcy5FTGFuZ3VhZ2VLaW5kEgwKBE5hbWUY",
            "BCABKAkSSQoFR2FtZXIYBSABKAsyOi5nYW1lZ3Jlc3MuaG92ZXJraW5nLmJh",
            "Y2tlbmRzLnByb3RvY29scy5jb3Ntb3MuQmVhcmVyR2FtZXIi4AEKFUdhcmFn",
            "ZVB1cmNoYXNlTWVzc2FnZRIYChBHYXJhZ2VQdXJjaGFzZUlkGAEgASgFEhAK",
            "CEhvdmVyVWlkGAIgASgJEk4KBlJlc3VsdBgDIAEoDjI+LmdhbWVncmVzcy5o",
            "b3ZlcmtpbmcuYmFja2VuZHMucHJvdG9jb2xzLmNvbW1vbi5FUmVzcG9uc2VS",
            "ZXN1bHQSSwoJUHVyY2hhc2VkGAQgASgLMjguZ2FtZWdyZXNzLmhvdmVya2lu",
            "Zy5iYWNrZW5kcy5wcm90b2NvbHMuY29zbW9zLlB1cmNoYXNlZCLoAgoUU3Rv",
            "cmVQdXJjaGFzZU1lc3NhZ2USFwoPU3RvcmVQdXJjaGFzZUlkGAEgASgFEk0K",
            "CkRldmljZUNvZGUYAiABKA4yOS5nYW1lZ3Jlc3MuaG92ZXJraW5nLmJhY2tl",
            "bmRzLnByb3RvY29scy5nYW1lcy5FRGV2aWNlQ29kZRJLCghSZWNlaXB0cxgD",
            "IAEoCzI5LmdhbWVncmVzcy5ob3ZlcmtpbmcuYmFja2VuZHMucHJvdG9jb2xz",
            "LmNvc21vcy5JQVBSZWNlaXB0Ek4KBlJlc3VsdBgEIAEoDjI+LmdhbWVncmVz",
            "cy5ob3ZlcmtpbmcuYmFja2VuZHMucHJvdG9jb2xzLmNvbW1vbi5FUmVzcG9u",
            "c2VSZXN1bHQSSwoJUHVyY2hhc2VkGAUgASgLMjguZ2FtZWdyZXNzLmhvdmVy",
            "a2luZy5iYWNrZW5kcy5wcm90b2NvbHMuY29zbW9zLlB1cmNoYXNlZCKXAQoR",
            "RXF1aXBIb3Zlck1lc3NhZ2USEAoISG92ZXJVaWQYASABKAkSDwoHSG92ZXJJ",
            "ZBgCIAEoBRIPCgdFcXVpcGVkGAMgASgIEk4KBlJlc3VsdBgEIAEoDjI+Lmdh",
            "bWVncmVzcy5ob3ZlcmtpbmcuYmFja2VuZHMucHJvdG9jb2xzLmNvbW1vbi5F",
            "UmVzcG9uc2VSZXN1bHQivgEKEEVxdWlwUGFydE1lc3NhZ2USEAoISG92ZXJV",
            "aWQYASABKAkSDwoHUGFydFVpZBgCIAEoCRIOCgZQYXJ0SWQYAyABKAUSDwoH",
            "RXF1aXBlZBgEIAEoCBJOCgZSZXN1bHQYBSABKA4yPi5nYW1lZ3Jlc3MuaG92",
            "ZXJraW5nLmJhY2tlbmRzLnByb3RvY29scy5jb21tb24uRVJlc3BvbnNlUmVz",
            "dWx0EhYKDlVuRXF1aXBQYXJ0SWRzGAYgAygFIoQCChdFcXVpcENvbnN1bWVJ",
            "dGVtTWVzc2FnZRIRCglDb3Ntb3NVaWQYASABKAkSFgoOQ29uc3VtZUl0ZW1V",
            "aWQYAiABKAkSEQoJQ29uc3VtZUlkGAMgASgFEg8KB0VxdWlwZWQYBCABKAgS",
            "DwoHT3JkZXJlZBgFIAEoBRJOCgZSZXN1bHQYBiABKA4yPi5nYW1lZ3Jlc3Mu",
            "aG92ZXJraW5nLmJhY2tlbmRzLnByb3RvY29scy5jb21tb24uRVJlc3BvbnNl",
            "UmVzdWx0EhgKEENvbnN1bWVJdGVtQ291bnQYByABKAUSHwoXVW5FcXVpcGVk",
            "Q29uc3VtZUl0ZW1VaWQYCCABKAkigAIKGENvbXBsYXRlZFR1dG9yaWFsTWVz",
            "c2FnZRIRCglDb3Ntb3NVaWQYASABKAkSVgoOVHV0b3JpYWxTdGF0dXMYAiAB",
            "KA4yPi5nYW1lZ3Jlc3MuaG92ZXJraW5nLmJhY2tlbmRzLnByb3RvY29scy5j",
            "b3Ntb3MuRVR1dG9yaWFsU3RhdHVzEhQKDERpYW1vbmRDb3VudBgDIAEoBRIM",
            "CgRDb2luGAQgASgFEg8KB0JhdHRlcnkYBSABKAUSRAoGd2FsbGV0GAYgASgL",
            "MjQuZ2FtZWdyZXNzLmhvdmVya2luZy5iYWNrZW5kcy5wcm90b2NvbHMuZ2Ft",
            "ZXMuV2FsbGV0ItMBChtBZHZlcnRpc2VtZW50UmVxdWVzdE1lc3NhZ2USDwoH",
            "Q3VycmVudBgBIAEoAxJTCg1BZHZlcnRpc2VtZW50GAIgASgLMjwuZ2FtZWdy",
            "ZXNzLmhvdmVya2luZy5iYWNrZW5kcy5wcm90b2NvbHMuZ2FtZXMuQWR2ZXJ0",
            "aXNlbWVudHMSTgoGUmVzdWx0GAMgASgOMj4uZ2FtZWdyZXNzLmhvdmVya2lu",
            "Zy5iYWNrZW5kcy5wcm90b2NvbHMuY29tbW9uLkVSZXNwb25zZVJlc3VsdCKi",
            "AgodQWR2ZXJ0aXNlbWVudENvbXBsYXRlZE1lc3NhZ2USDwoHQ3VycmVudBgB",
            "IAEoAxJTCg1BZHZlcnRpc2VtZW50GAIgASgLMjwuZ2FtZWdyZXNzLmhvdmVy",
            "a2luZy5iYWNrZW5kcy5wcm90b2NvbHMuZ2FtZXMuQWR2ZXJ0aXNlbWVudHMS",
            "TgoGUmVzdWx0GAMgASgOMj4uZ2FtZWdyZXNzLmhvdmVya2luZy5iYWNrZW5k",
            "cy5wcm90b2NvbHMuY29tbW9uLkVSZXNwb25zZVJlc3VsdBJLCglQdXJjaGFz",
            "ZWQYBCABKAsyOC5nYW1lZ3Jlc3MuaG92ZXJraW5nLmJhY2tlbmRzLnByb3Rv",
            "Y29scy5jb3Ntb3MuUHVyY2hhc2VkIr0BCg9FbnRyYW5jZU1lc3NhZ2USFAoM",
            "UmFjZUxlYWd1ZUlkGAEgASgFEk4KBlJlc3VsdBgCIAEoDjI+LmdhbWVncmVz",
            "cy5ob3ZlcmtpbmcuYmFja2VuZHMucHJvdG9jb2xzLmNvbW1vbi5FUmVzcG9u",
            "c2VSZXN1bHQSRAoGV2FsbGV0GAMgASgLMjQuZ2FtZWdyZXNzLmhvdmVya2lu",
            "Zy5iYWNrZW5kcy5wcm90b2NvbHMuZ2FtZXMuV2FsbGV0IrgBCg9SZWNoYXJn",
            "ZU1lc3NhZ2USDwoHY3VycmVudBgBIAEoAxJOCgZSZXN1bHQYAiABKA4yPi5n",
            "YW1lZ3Jlc3MuaG92ZXJraW5nLmJhY2tlbmRzLnByb3RvY29scy5jb21tb24u",
            "RVJlc3BvbnNlUmVzdWx0EkQKBndhbGxldBgDIAEoCzI0LmdhbWVncmVzcy5o",
            "b3ZlcmtpbmcuYmFja2VuZHMucHJvdG9jb2xzLmdhbWVzLldhbGxldCKvAQoS",
            "R2FtZXJSZXdhcmRNZXNzYWdlEhUKDUdhbWVyUmV3YXJkSWQYASABKAkSFgoO",
            "YkFkdmVydGlzZW1lbnQYAiABKAgSHQoVQ2xpZW50RGF0ZVRpbWVTZWNvbmRz",
            "GAMgASgDEksKCVB1cmNoYXNlZBgEIAEoCzI4LmdhbWVncmVzcy5ob3Zlcmtp",
            "bmcuYmFja2VuZHMucHJvdG9jb2xzLmNvc21vcy5QdXJjaGFzZWQiZAoVRmFj",
            "ZWJvb2tSZXdhcmRNZXNzYWdlEksKCVB1cmNoYXNlZBgBIAEoCzI4LmdhbWVn",
            "cmVzcy5ob3ZlcmtpbmcuYmFja2VuZHMucHJvdG9jb2xzLmNvc21vcy5QdXJj",
            "aGFzZWQq4wEKD0VUdXRvcmlhbFN0YXR1cxIZChVEZWZhdWx0VHV0b3JpYWxT",
            "dGF0dXMQABIZChVDb21wbGF0ZWRUdXRvcmlhbEdhbWUQARIdChlDb21wbGF0",
            "ZWRUdXRvcmlhbEdldEhvdmVyEAISHwobQ29tcGxhdGVkVHV0b3JpYWxFcXVp",
            "cEhvdmVyEAMSHAoYQ29tcGxhdGVkVHV0b3JpYWxHZXRQYXJ0EAQSHAoYQ29t",
            "cGxhdGVkVHV0b3JpYWxHZXRJdGVtEAUSHgoaQ29tcGxhdGVkVHV0b3JpYWxF",
            "cXVpcEl0ZW0QBipZCgxlUGF5bWVudEtpbmQSEgoOUGF5bWVudERlZmF1bHQQ",
            "ABISCg5QYXltZW50RGlhbW9uZBABEg8KC1BheW1lbnRDb2luEAISEAoMUGF5",
            "bWVudFN0b3JlEAMqPgoMZUFjY291bnRLaW5kEhYKEkFjY291bnRLaW5kRGVm",
            "YXVsdBAAEhYKEkFjY291bnRLaW5kQ3JlYXRlZBABKngKDGVTZXJ2aWNlQ29k",
            "ZRIWChJTZXJ2aWNlQ29kZURlZmF1bHQQABIRCg1Db3Ntb3NTZXJ2aWNlEAES",
            "EgoOSHVyYmJsZVNlcnZpY2UQAhITCg9Db2x1bWJ1c1NlcnZpY2UQAxIUChBT",
            "YXRlbGxpdGVTZXJ2aWNlEARCMKoCLUdhbWVHcmVzcy5Ib3ZlcktpbmcuQmFj",
            "a2VuZHMuUHJvdG9jb2xzLkNvc21vc2IGcHJvdG8z"));
      // FromGeneratedCode parses the bytes into a FileDescriptor, resolves the two dependency
      // descriptors and binds the CLR types in the order given. The first array lists the
      // dependencies that the embedded bytes refer to, so it must cover them, or building fails.
      // The runtime matches the enum array (ETutorialStatus, ePaymentKind, eAccountKind,
      // eServiceCode) and the message array against the declarations in the bytes by position.
      // Each message entry's string array names its CLR properties in field order, for example
      // "TransactionId" then "Receipt" for IAPReceipt. The three trailing nulls mean no oneof
      // groups, nested enums or nested messages for that type. Adding, removing or reordering an
      // entry without matching the bytes breaks this binding.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::GalroVan.HoverKing.Backends.Protocols.Common.CommonReflection.Descriptor, global::GalroVan.HoverKing.Backends.Protocols.Games.GamesReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] { typeof(global::GalroVan.HoverKing.Backends.Protocols.Cosmos.ETutorialStatus), typeof(global::GalroVan.HoverKing.Backends.Protocols.Cosmos.ePaymentKind), typeof(global::GalroVan.HoverKing.Backends.Protocols.Cosmos.eAccountKind), typeof(global::GalroVan.HoverKing.Backends.Protocols.Cosmos.eServiceCode), }, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Cosmos.ServiceElement), global::GalroVan.HoverKing.Backends.Protocols.Cosmos.ServiceElement.Parser, new[]{ "ServiceUid", "ServiceCode", "ServiceName", "ServiceAddress", "ConnectDateTimeSeconds", "Development", "GamerCount", "ResponseEpochSeconds", "ResponseMilliSeconds" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Cosmos.Account), global::GalroVan.HoverKing.Backends.Protocols.Cosmos.Account.Parser, new[]{ "FirebaseUid", "CosmosUid", "CreatedDateTimeSeconds", "LastLoginDateTimeSeconds", "LastLogoutDateTImeSeconds", "LoginCount", "IsEditor", "DeviceCode", "AuthorizationKindCode", "CountryCode" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Cosmos.GamerContent), global::GalroVan.HoverKing.Backends.Protocols.Cosmos.GamerContent.Parser, new[]{ "TutorialStatus" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Cosmos.CosmosGamer), global::GalroVan.HoverKing.Backends.Protocols.Cosmos.CosmosGamer.Parser, new[]{ "CosmosUid", "Name", "Content" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Cosmos.BearerGamer), global::GalroVan.HoverKing.Backends.Protocols.Cosmos.BearerGamer.Parser, new[]{ "Account", "CosmosGamer" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Cosmos.IAPReceipt), global::GalroVan.HoverKing.Backends.Protocols.Cosmos.IAPReceipt.Parser, new[]{ "TransactionId", "Receipt" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Cosmos.Purchased), global::GalroVan.HoverKing.Backends.Protocols.Cosmos.Purchased.Parser, new[]{ "Wallet", "ProductIds", "IsDouble" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Cosmos.CosmosServiceUnavailable), global::GalroVan.HoverKing.Backends.Protocols.Cosmos.CosmosServiceUnavailable.Parser, new[]{ "Elements" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Cosmos.BearerMessage), global::GalroVan.HoverKing.Backends.Protocols.Cosmos.BearerMessage.Parser, new[]{ "DeviceCode", "AuthorizationKind", "LanguageKind", "Name", "Gamer" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Cosmos.GaragePurchaseMessage), global::GalroVan.HoverKing.Backends.Protocols.Cosmos.GaragePurchaseMessage.Parser, new[]{ "GaragePurchaseId", "HoverUid", "Result", "Purchased" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Cosmos.StorePurchaseMessage), global::GalroVan.HoverKing.Backends.Protocols.Cosmos.StorePurchaseMessage.Parser, new[]{ "StorePurchaseId", "DeviceCode", "Receipts", "Result", "Purchased" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Cosmos.EquipHoverMessage), global::GalroVan.HoverKing.Backends.Protocols.Cosmos.EquipHoverMessage.Parser, new[]{ "HoverUid", "HoverId", "Equiped", "Result" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Cosmos.EquipPartMessage), global::GalroVan.HoverKing.Backends.Protocols.Cosmos.EquipPartMessage.Parser, new[]{ "HoverUid", "PartUid", "PartId", "Equiped", "Result", "UnEquipPartIds" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Cosmos.EquipConsumeItemMessage), global::GalroVan.HoverKing.Backends.Protocols.Cosmos.EquipConsumeItemMessage.Parser, new[]{ "CosmosUid", "ConsumeItemUid", "ConsumeId", "Equiped", "Ordered", "Result", "ConsumeItemCount", "UnEquipedConsumeItemUid" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Cosmos.ComplatedTutorialMessage), global::GalroVan.HoverKing.Backends.Protocols.Cosmos.ComplatedTutorialMessage.Parser, new[]{ "CosmosUid", "TutorialStatus", "DiamondCount", "Coin", "Battery", "Wallet" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Cosmos.AdvertisementRequestMessage), global::GalroVan.HoverKing.Backends.Protocols.Cosmos.AdvertisementRequestMessage.Parser, new[]{ "Current", "Advertisement", "Result" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Cosmos.AdvertisementComplatedMessage), global::GalroVan.HoverKing.Backends.Protocols.Cosmos.AdvertisementComplatedMessage.Parser, new[]{ "Current", "Advertisement", "Result", "Purchased" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Cosmos.EntranceMessage), global::GalroVan.HoverKing.Backends.Protocols.Cosmos.EntranceMessage.Parser, new[]{ "RaceLeagueId", "Result", "Wallet" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Cosmos.RechargeMessage), global::GalroVan.HoverKing.Backends.Protocols.Cosmos.RechargeMessage.Parser, new[]{ "Current", "Result", "Wallet" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Cosmos.GamerRewardMessage), global::GalroVan.HoverKing.Backends.Protocols.Cosmos.GamerRewardMessage.Parser, new[]{ "GamerRewardId", "BAdvertisement", "ClientDateTimeSeconds", "Purchased" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Cosmos.FacebookRewardMessage), global::GalroVan.HoverKing.Backends.Protocols.Cosmos.FacebookRewardMessage.Parser, new[]{ "Purchased" }, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
