#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalroVan.HoverKing.Backends.Protocols.Columbus {

  /// <summary>Holder for reflection information generated from Columbus.proto</summary>
  public static class ColumbusReflection {
    #region Descriptor
    /// <summary>File descriptor for Columbus.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Never returns null in normal use, because C# runs the static constructor before this
      // getter's first execution. If building the descriptor throws, every access here surfaces a
      // TypeInitializationException instead, and later accesses do not retry the build.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned once, by the static constructor and nowhere else, so every caller of Descriptor
    /// shares the same FileDescriptor instance.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs at most once, triggered by the first access to a static member of this class.
    /// Everything the descriptor needs, including the dependency descriptors, is resolved here, so
    /// any failure appears at first use rather than at program start.
    /// </summary>
    static ColumbusReflection() {
      // The chunks are concatenated in order and decoded from Base64 into the serialized
      // descriptor bytes that FromGeneratedCode expects. Any edit, reordering or dropped chunk
      // changes those bytes. A character outside the Base64 alphabet, or bad padding, makes
      // FromBase64String throw a FormatException inside the type initializer.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cg5jb2x1bWJ1cy5wcm90bxIvZ2FtZWdyZXNzLmhvdmVya2luZy5iYWNrZW5k",
            "cy5wcm90b2NvbHMuY29sdW1idXMaClJhY2UucHJvdG8aC2dhbWVzLnByb3Rv",
            "Ggxjb21tb24ucHJvdG8iMgoKR2FtZVNjcmlwdBISCgpTY3JpcHRQYXRoGAEg",
            "ASgJEhAKCFJhY2VQYXRoGAIgASgJIkAKB0h1cmJibGUSFgoOSHVyYmJsZUFk",
            "ZHJlc3MYASABKAkSHQoVSHVyYmJsZVJlcXVlc3RTZWNvbmRzGAIgASgFIh0K",
            "BkNvc21vcxITCgtEZXZlbG9wbWVudBgBIAEoCCIgCglTYXRlbGxpdGUSEwoL",
            "RGV2ZWxvcG1lbnQYASABKAgigAQKDENvbHVtYnVzSnNvbhJPCgpHYW1lU2Ny",
            "aXB0GAEgASgLMjsuZ2FtZWdyZXNzLmhvdmVya2luZy5iYWNrZW5kcy5wcm90",
            "b2NvbHMuY29sdW1idXMuR2FtZVNjcmlwdBJJCgdIdXJiYmxlGAIgASgLMjgu",
            "Z2FtZWdyZXNzLmhvdmVya2luZy5iYWNrZW5kcy5wcm90b2NvbHMuY29sdW1i",
            "dXMuSHVyYmJsZRJHCgZDb3Ntb3MYAyABKAsyNy5nYW1lZ3Jlc3MuaG92ZXJr",
            "aW5nLmJhY2tlbmRzLnByb3RvY29scy5jb2x1bWJ1cy5Db3Ntb3MSTQoJU2F0",
            "ZWxsaXRlGAQgASgLMjouZ2FtZWdyZXNzLmhvdmVya2luZy5iYWNrZW5kcy5w",
            "cm90b2NvbHMuY29sdW1idXMuU2F0ZWxsaXRlEhsKE0FjY2VwdG9yVGhyZWFk",
            "Q291bnQYBSABKAUSHQoVRGlzcGF0Y2hlclRocmVhZENvdW50GAYgASgFEg8K",
            "B0xvZ1BhdGgYByABKAkSFwoPQ29sdW1idXNBZGRyZXNzGAggASgJEhQKDENv",
            "bHVtYnVzUG9ydBgJIAEoBRITCgtEZXZlbG9wbWVudBgKIAEoCBIOCgZJc0lQ",
            "djYYCyABKAgSGwoTV2FpdEdhbWVyTWluU2Vjb25kcxgMIAEoBSKWAQoNR2Ft",
            "ZVJvb21HYW1lchISCgpTZXNzaW9uVWlkGAEgASgJEhEKCUdhbWVyTmFtZRgC",
            "IAEoCRISCgpSYWNlTGluZUlkGAMgASgFEkoKCUVxdWlwTGlzdBgEIAEoCzI3",
            "LmdhbWVncmVzcy5ob3ZlcmtpbmcuYmFja2VuZHMucHJvdG9jb2xzLmdhbWVz",
            "LkVxdWlwTGlzdCJiCg1GaW5pc2hlZEdhbWVyEhIKClNlc3Npb25VaWQYASAB",
            "KAkSDAoEUmFuaxgCIAEoBRIQCghEaXN0YW5jZRgDIAEoAxIPCgdTZWNvbmRz",
            "GAQgASgDEgwKBE5hbWUYBSABKAkiMgoQSGVhcnRCZWF0TWVzc2FnZRIeChZD",
            "dXJyZW50RGF0ZVRpbWVTZWNvbmRzGAEgASgEIsUBChRSZWdpc3RlckdhbWVy",
            "TWVzc2FnZRIRCglDb3Ntb3NVaWQYASABKAkSFAoMUmFjZUxlYWd1ZUlkGAIg",
            "ASgFEk4KBnJlc3VsdBgDIAEoDjI+LmdhbWVncmVzcy5ob3ZlcmtpbmcuYmFj",
            "a2VuZHMucHJvdG9jb2xzLmNvbW1vbi5FUmVzcG9uc2VSZXN1bHQSFwoPR2Ft",
            "ZXJTZXNzaW9uVWlkGAQgASgJEhsKE1dhaXRHYW1lUm9vbVNlY29uZHMYBSAB",
            "KAMidAoaR2FtZVJvb21DcmVhdGVkTm90aU1lc3NhZ2USFAoMUmFjZUxlYWd1",
            "ZUlkGAEgASgFEhQKDFJhY2VDb3Vyc2VJZBgCIAEoBRISCgpSYWNlTGluZUlk",
            "GAMgASgFEhYKDlJhY2VHYW1lckNvdW50GAQgASgFIjUKGkdhbWVSb29tUmVt",
            "b3ZlZE5vdGlNZXNzYWdlEhcKD0xlYXZlR2FtZU51bWJlchgBIAEoBSLjAQoR",
            "R2FtZXJFbnRlck1lc3NhZ2USEQoJSW1wb3J0YW50GAEgASgFEk4KBlJlc3Vs",
            "dBgCIAEoDjI+LmdhbWVncmVzcy5ob3ZlcmtpbmcuYmFja2VuZHMucHJvdG9j",
            "b2xzLmNvbW1vbi5FUmVzcG9uc2VSZXN1bHQSTgoGR2FtZXJzGAMgAygLMj4u",
            "Z2FtZWdyZXNzLmhvdmVya2luZy5iYWNrZW5kcy5wcm90b2NvbHMuY29sdW1i",
            "dXMuR2FtZVJvb21HYW1lchIbChNHYW1lUm9vbU1lbWJlckNvdW50GAQgASgF",
            "ImYKFUdhbWVyRW50ZXJOb3RpTWVzc2FnZRJNCgVHYW1lchgBIAEoCzI+Lmdh",
            "bWVncmVzcy5ob3ZlcmtpbmcuYmFja2VuZHMucHJvdG9jb2xzLmNvbHVtYnVz",
            "LkdhbWVSb29tR2FtZXIiJgoRR2FtZXJMZWF2ZU1lc3NhZ2USEQoJSW1wb3J0",
            "YW50GAIgASgFIisKFUdhbWVyTGVhdmVOb3RpTWVzc2FnZRISCgpTZXNzaW9u",
            "VWlkGAEgASgJIj4KGkdhbWVyRW50ZXJDb21wbGF0ZWRNZXNzYWdlEiAKGENv",
            "bXBsYXRlZERhdGVUaW1lU2Vjb25kcxgBIAEoAyKlAgoUR2FtZXJNb3ZlbWVu",
            "dE1lc3NhZ2USRwoIUG9zaXRpb24YASABKAsyNS5nYW1lZ3Jlc3MuaG92ZXJr",
            "aW5nLmJhY2tlbmRzLnByb3RvY29scy5yYWNlcy5WZWN0b3IzEkcKCFJvdGF0",
            "aW9uGAIgASgLMjUuZ2FtZWdyZXNzLmhvdmVya2luZy5iYWNrZW5kcy5wcm90",
            "b2NvbHMucmFjZXMuVmVjdG9yMxJHCghWZWxvY2l0eRgDIAEoCzI1LmdhbWVn",
            "cmVzcy5ob3ZlcmtpbmcuYmFja2VuZHMucHJvdG9jb2xzLnJhY2VzLlZlY3Rv",
            "cjMSDQoFU3RlZXIYBCABKAISEgoKQWNjZWxhdGlvbhgFIAEoAhIPCgdJc0Jv",
            "b3N0GAYgASgIIqkBChhHYW1lck1vdmVtZW50Tm90aU1lc3NhZ2USEgoKU2Vz",
            "c2lvblVpZBgBIAEoCRJXCghNb3ZlbWVudBgCIAEoCzJFLmdhbWVncmVzcy5o",
            "b3ZlcmtpbmcuYmFja2VuZHMucHJvdG9jb2xzLmNvbHVtYnVzLkdhbWVyTW92",
            "ZW1lbnRNZXNzYWdlEgwKBFJhbmsYAyABKAUSEgoKSXNGaW5pc2hlZBgEIAEo",
            "CCIwChlHYW1lclBhc3NSYWNlUG9pbnRNZXNzYWdlEhMKC1JhY2VQb2ludElk",
            "GAEgASgFIkgKHUdhbWVyUGFzc1JhY2VQb2ludE5vdGlNZXNzYWdlEhIKClNl",
            "c3Npb25VaWQYASABKAkSEwoLUmFjZVBvaW50SWQYAiABKAUiLQoaR2FtZXJQ",
            "YXNzRmluaXNoUG9pbnRNZXNhZ2USDwoHQ3VycmVudBgBIAEoAyKVAQoZR2Ft",
            "ZXJDb2xsZWN0ZWRJdGVtTWVzc2FnZRIRCglJdGVtQm94SWQYASABKAUSTgoG",
            "UmVzdWx0GAIgASgOMj4uZ2FtZWdyZXNzLmhvdmVya2luZy5iYWNrZW5kcy5w",
            "cm90b2NvbHMuY29tbW9uLkVSZXNwb25zZVJlc3VsdBIVCg1Db25zdW1lSXRl",
            "bUlkGAMgASgFIjIKHUdhbWVyQ29sbGVjdGVkSXRlbU5vdGlNZXNzYWdlEhEK",
            "CUl0ZW1Cb3hJZBgBIAEoBSLAAQoUR2FtZXJVc2VkSXRlbU1lc3NhZ2USFQoN",
            "Y29uc3VtZUl0ZW1JZBgBIAEoBRIWCg5EZXN0U2Vzc2lvblVpZBgCIAEoCRIP",
            "CgdJc093bmVkGAMgASgIEhgKEGNvbnN1bWVJdGVtQ291bnQYBCABKAUSTgoG",
            "cmVzdWx0GAUgASgOMj4uZ2FtZWdyZXNzLmhvdmVya2luZy5iYWNrZW5kcy5w",
            "cm90b2NvbHMuY29tbW9uLkVSZXNwb25zZVJlc3VsdCJ5ChhHYW1lclVzZWRJ",
            "dGVtTm90aU1lc3NhZ2USFQoNQ29uc3VtZUl0ZW1JZBgBIAEoBRIVCg1DcmVh",
            "dGVkSXRlbUlkGAIgASgDEhcKD093bmVyU2Vzc2lvblVpZBgDIAEoCRIWCg5E",
            "ZXN0U2Vzc2lvblVpZBgEIAEoCSLcAQoYR2FtZXJJdGVtTW92ZW1lbnRNZXNz",
            "YWdlEhcKD093bmVyU2Vzc2lvblVpZBgBIAEoCRIVCg1DcmVhdGVkSXRlbUlk",
            "GAIgASgDEkcKCFBvc2l0aW9uGAMgASgLMjUuZ2FtZWdyZXNzLmhvdmVya2lu",
            "Zy5iYWNrZW5kcy5wcm90b2NvbHMucmFjZXMuVmVjdG9yMxJHCghSb3RhdGlv",
            "bhgEIAEoCzI1LmdhbWVncmVzcy5ob3ZlcmtpbmcuYmFja2VuZHMucHJvdG9j",
            "b2xzLnJhY2VzLlZlY3RvcjMiewocR2FtZXJJdGVtTW92ZW1lbnROb3RpTWVz",
            "c2FnZRJbCghtb3ZlbWVudBgBIAEoCzJJLmdhbWVncmVzcy5ob3Zlcmtpbmcu",
            "YmFja2VuZHMucHJvdG9jb2xzLmNvbHVtYnVzLkdhbWVySXRlbU1vdmVtZW50",
            "TWVzc2FnZSJnChpHYW1lckVmZmVjdE1vdmVtZW50TWVzc2FnZRIXCg9DcmVh",
            "dGVkRWZmZWN0SWQYASABKAUSGAoQU291cmNlU2Vzc2lvblVpZBgCIAEoCRIW",
            "Cg5EZXN0U2Vzc2lvblVpZBgDIAEoCSJ/Ch5HYW1lckVmZmVjdE1vdmVtZW50",
            "Tm90aU1lc3NhZ2USXQoIbW92ZW1lbnQYASABKAsySy5nYW1lZ3Jlc3MuaG92",
            "ZXJraW5nLmJhY2tlbmRzLnByb3RvY29scy5jb2x1bWJ1cy5HYW1lckVmZmVj",
            "dE1vdmVtZW50TWVzc2FnZSJCCiVHYW1lUm9vbVJhY2VTdGFydENvdW50ZG93",
            "bk5vdGlNZXNzYWdlEhkKEVN0YXJ0TWlsbGlTZWNvbmRzGAEgASgDIjEKHEdh",
            "bWVSb29tUmFjZVN0YXJ0Tm90aU1lc3NhZ2USEQoJSW1wb3J0YW50GAEgASgF",
            "Ij0KI0dhbWVSb29tUmFjZUVuZENvdW50ZG93bk5vdGlNZXNzYWdlEhYKDkNv",
            "dW50RG93bkNvdW50GAEgASgFIs4BCh1HYW1lUm9vbVJhY2VSZXN1bHROb3Rp",
            "TWVzc2FnZRIVCg1HYW1lclJld2FyZElkGAEgASgJEhIKCkdhbWVSb29tSWQY",
            "AiABKAkSFAoMUmFjZUxlYWd1ZUlkGAMgASgFEhQKDFJhY2VDb3Vyc2VJZBgE",
            "IAEoBRJWCg5GaW5pc2hlZEluZm9ybRgFIAEoCzI+LmdhbWVncmVzcy5ob3Zl",
            "cmtpbmcuYmFja2VuZHMucHJvdG9jb2xzLmNvbHVtYnVzLkZpbmlzaGVkR2Ft",
            "ZXIiOgodR2FtZVJvb21DcmVhdGVJdGVtTm90aU1lc3NhZ2USGQoRQ3JlYXRl",
            "ZEl0ZW1Cb3hJZHMYASADKAUqsAUKCFBhY2tldElEEhMKD1BhY2tldElERGVm",
            "YXVsdBAAEhEKDVJlZ2lzdGVyR2FtZXIQARINCglIZWFydEJlYXQQAhIOCgpH",
            "YW1lckVudGVyEAoSEgoOR2FtZXJFbnRlck5vdGkQCxIOCgpHYW1lckxlYXZl",
            "EAwSEgoOR2FtZXJMZWF2ZU5vdGkQDRIXChNHYW1lckVudGVyQ29tcGxhdGVk",
            "EA8SEQoNR2FtZXJNb3ZlbWVudBAeEhUKEUdhbWVyTW92ZW1lbnROb3RpEB8S",
            "FgoSR2FtZXJQYXNzUmFjZVBvaW50ECASGgoWR2FtZXJQYXNzUmFjZVBvaW50",
            "Tm90aRAhEhgKFEdhbWVyUGFzc0ZpbmlzaFBvaW50ECISFgoSR2FtZXJDb2xs",
            "ZWN0ZWRJdGVtECkSGgoWR2FtZXJDb2xsZWN0ZWRJdGVtTm90aRAqEhEKDUdh",
            "bWVyVXNlZEl0ZW0QKxIVChFHYW1lclVzZWRJdGVtTm90aRAsEhUKEUdhbWVy",
            "SXRlbU1vdmVtZW50EC0SGQoVR2FtZXJJdGVtTW92ZW1lbnROb3RpEC4SFwoT",
            "R2FtZXJFZmZlY3RNb3ZlbWVudBAvEhsKF0dhbWVyRWZmZWN0TW92ZW1lbnRO",
            "b3RpEDASFwoTR2FtZVJvb21DcmVhdGVkTm90aRBkEhcKE0dhbWVSb29tUmVt",
            "b3ZlZE5vdGkQZRIjCh5HYW1lUm9vbVJhY2VTdGFydENvdW50ZG93bk5vdGkQ",
            "yAESGgoVR2FtZVJvb21SYWNlU3RhcnROb3RpEMkBEiEKHEdhbWVSb29tUmFj",
            "ZUVuZENvdW50ZG93bk5vdGkQygESGwoWR2FtZVJvb21SYWNlUmVzdWx0Tm90",
            "aRDMARIbChZHYW1lUm9vbUNyZWF0ZUl0ZW1Ob3RpEM0BKukBCg5HYW1lUm9v",
            "bVN0YXR1cxITCg9HYW1lUm9vbURlZmF1bHQQABIVChFHYW1lUm9vbVJlY3Vy",
            "aXRlZBABEhsKF0dhbWVSb29tV2FpdEVudGVyR2FtZXJzEAISHAoYR2FtZVJv",
            "b21Db3VudERvd25TdGFydGVkEAMSGAoUR2FtZVJvb21Db3VudERvd25FbmQQ",
            "BBIYChRHYW1lUm9vbUdhbWVQcm9ncmVzcxAFEhQKEEdhbWVSb29tRmluaXNo",
            "ZWQQBhISCg5HYW1lUm9vbVJlc3VsdBAHEhIKDkdhbWVSb29tQ2xvc2VkEAhC",
            "MqoCL0dhbWVHcmVzcy5Ib3ZlcktpbmcuQmFja2VuZHMuUHJvdG9jb2xzLkNv",
            "bHVtYnVzYgZwcm90bzM="));
      // Builds the descriptor from three inputs. The first is the decoded bytes. The second is the
      // dependency descriptors, whose own static constructors run as this array is built, so their
      // types exist before this file's fields refer to them. The third is the CLR binding. In that
      // binding, the PacketID and GameRoomStatus enums and each message class are paired by
      // position with the declarations in the data. Each message's name array is paired by
      // position with its fields, so ColumbusJson's twelve names must line up with its twelve
      // fields. The trailing nulls declare no oneofs, nested enums or nested messages.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::GalroVan.HoverKing.Backends.Protocols.Races.RaceReflection.Descriptor, global::GalroVan.HoverKing.Backends.Protocols.Games.GamesReflection.Descriptor, global::GalroVan.HoverKing.Backends.Protocols.Common.CommonReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.PacketID), typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GameRoomStatus), }, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GameScript), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GameScript.Parser, new[]{ "ScriptPath", "RacePath" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.Hurbble), global::GalroVan.HoverKing.Backends.Protocols.Columbus.Hurbble.Parser, new[]{ "HurbbleAddress", "HurbbleRequestSeconds" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.Cosmos), global::GalroVan.HoverKing.Backends.Protocols.Columbus.Cosmos.Parser, new[]{ "Development" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.Satellite), global::GalroVan.HoverKing.Backends.Protocols.Columbus.Satellite.Parser, new[]{ "Development" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.ColumbusJson), global::GalroVan.HoverKing.Backends.Protocols.Columbus.ColumbusJson.Parser, new[]{ "GameScript", "Hurbble", "Cosmos", "Satellite", "AcceptorThreadCount", "DispatcherThreadCount", "LogPath", "ColumbusAddress", "ColumbusPort", "Development", "IsIPv6", "WaitGamerMinSeconds" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GameRoomGamer), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GameRoomGamer.Parser, new[]{ "SessionUid", "GamerName", "RaceLineId", "EquipList" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.FinishedGamer), global::GalroVan.HoverKing.Backends.Protocols.Columbus.FinishedGamer.Parser, new[]{ "SessionUid", "Rank", "Distance", "Seconds", "Name" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.HeartBeatMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.HeartBeatMessage.Parser, new[]{ "CurrentDateTimeSeconds" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.RegisterGamerMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.RegisterGamerMessage.Parser, new[]{ "CosmosUid", "RaceLeagueId", "Result", "GamerSessionUid", "WaitGameRoomSeconds" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GameRoomCreatedNotiMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GameRoomCreatedNotiMessage.Parser, new[]{ "RaceLeagueId", "RaceCourseId", "RaceLineId", "RaceGamerCount" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GameRoomRemovedNotiMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GameRoomRemovedNotiMessage.Parser, new[]{ "LeaveGameNumber" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerEnterMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerEnterMessage.Parser, new[]{ "Important", "Result", "Gamers", "GameRoomMemberCount" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerEnterNotiMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerEnterNotiMessage.Parser, new[]{ "Gamer" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerLeaveMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerLeaveMessage.Parser, new[]{ "Important" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerLeaveNotiMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerLeaveNotiMessage.Parser, new[]{ "SessionUid" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerEnterComplatedMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerEnterComplatedMessage.Parser, new[]{ "ComplatedDateTimeSeconds" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerMovementMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerMovementMessage.Parser, new[]{ "Position", "Rotation", "Velocity", "Steer", "Accelation", "IsBoost" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerMovementNotiMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerMovementNotiMessage.Parser, new[]{ "SessionUid", "Movement", "Rank", "IsFinished" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerPassRacePointMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerPassRacePointMessage.Parser, new[]{ "RacePointId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerPassRacePointNotiMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerPassRacePointNotiMessage.Parser, new[]{ "SessionUid", "RacePointId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerPassFinishPointMesage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerPassFinishPointMesage.Parser, new[]{ "Current" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerCollectedItemMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerCollectedItemMessage.Parser, new[]{ "ItemBoxId", "Result", "ConsumeItemId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerCollectedItemNotiMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerCollectedItemNotiMessage.Parser, new[]{ "ItemBoxId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerUsedItemMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerUsedItemMessage.Parser, new[]{ "ConsumeItemId", "DestSessionUid", "IsOwned", "ConsumeItemCount", "Result" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerUsedItemNotiMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerUsedItemNotiMessage.Parser, new[]{ "ConsumeItemId", "CreatedItemId", "OwnerSessionUid", "DestSessionUid" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerItemMovementMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerItemMovementMessage.Parser, new[]{ "OwnerSessionUid", "CreatedItemId", "Position", "Rotation" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerItemMovementNotiMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerItemMovementNotiMessage.Parser, new[]{ "Movement" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerEffectMovementMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerEffectMovementMessage.Parser, new[]{ "CreatedEffectId", "SourceSessionUid", "DestSessionUid" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerEffectMovementNotiMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GamerEffectMovementNotiMessage.Parser, new[]{ "Movement" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GameRoomRaceStartCountdownNotiMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GameRoomRaceStartCountdownNotiMessage.Parser, new[]{ "StartMilliSeconds" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GameRoomRaceStartNotiMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GameRoomRaceStartNotiMessage.Parser, new[]{ "Important" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GameRoomRaceEndCountdownNotiMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GameRoomRaceEndCountdownNotiMessage.Parser, new[]{ "CountDownCount" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GameRoomRaceResultNotiMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GameRoomRaceResultNotiMessage.Parser, new[]{ "GamerRewardId", "GameRoomId", "RaceLeagueId", "RaceCourseId", "FinishedInform" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GalroVan.HoverKing.Backends.Protocols.Columbus.GameRoomCreateItemNotiMessage), global::GalroVan.HoverKing.Backends.Protocols.Columbus.GameRoomCreateItemNotiMessage.Parser, new[]{ "CreatedItemBoxIds" }, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
