#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalroVan.HoverKing.Backends.Protocols.Common {

  /// <summary>Holder for reflection information generated from common.proto</summary>
  public static class CommonReflection {
    #region Descriptor
    /// <summary>File descriptor for common.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Message classes in this namespace index into this descriptor by declaration order.
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static CommonReflection() {
      // The FileDescriptorProto of common.proto, serialized by protoc from the .proto file beside
      // this one. Rebuild it from the schema rather than editing the text.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cgxjb21tb24ucHJvdG8SLWdhbWVncmVzcy5ob3ZlcmtpbmcuYmFja2VuZHMu",
            "cHJvdG9jb2xzLmNvbW1vbirXAgoPRVJlc3BvbnNlUmVzdWx0EhEKDURlZmF1",
            "bHRSZXN1bHQQABILCgdTdWNjZXNzEAESDgoKQmFkUmVxdWVzdBACEh0KGUdh",
            "bWVyUmVnaXN0ZXJfSGFzV2FpdFJvb20QZRISCg1Ob3RFbm91Z2hDb2luEMgB",
            "EhUKEE5vdEVub3VnaERpYW1vbmQQyQESGwoWR2FtZVJvb21Db2xsZWN0RmFp",
            "bHVyZRCtAhIYChNHYW1lUm9vbVVzZWRGYWlsdXJlEK4CEhkKFEFkdmVydGlz",
            "ZW1lbnRfRW5vdWdoEJADEh4KGUFkdmVydGlzZW1lbnRfV2F0Y2hGYWlsZWQQ",
            "kQMSGQoUUmFjZUxlYWd1ZV9Jc05vdE9wZW4Q6QcSJAofUmFjZUxlYWd1ZV9O",
            "b3RFbm91Z2hFbnRyYW5jZUZlZRDqBxIXChJSZWNoYXJnZV9UaW1lSXNOb3QQ",
            "zQhCL6oCLEdhbHJvVmFuLkhvdmVyS2luZy5CYWNrZW5kcy5Qcm90b2NvbHMu",
            "Q29tbW9uYgZwcm90bzM="));
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::GalroVan.HoverKing.Backends.Protocols.Common.EResponseResult), }, null));
    }
    #endregion
  }
}

#endregion Designer generated code
