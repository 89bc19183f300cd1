/*
 * Protobuf enums for how a player signs in and which device kind a client reports.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalroVan.HoverKing.Backends.Protocols.Games {

  #region Enums
  public enum AuthorizationKind {
    [pbr::OriginalName("DefaultAuthorizationKind")] DefaultAuthorizationKind = 0,
    [pbr::OriginalName("Anonymous")] Anonymous = 1,
    [pbr::OriginalName("PlayGames")] PlayGames = 2,
    [pbr::OriginalName("Facebook")] Facebook = 3,
  }

  /// <summary>
  /// Device values are spaced at 1, 10 and 100 rather than numbered in order. The C# names drop the
  /// EDeviceCode prefix, but JSON text still uses the prefixed schema names.
  /// </summary>
  public enum EDeviceCode {
    [pbr::OriginalName("EDeviceCodeDefault")] Default = 0,
    [pbr::OriginalName("EDeviceCodeApple")] Apple = 1,
    [pbr::OriginalName("EDeviceCodeGoogle")] Google = 10,
    [pbr::OriginalName("EDeviceCodeEditor")] Editor = 100,
  }

  #endregion

}

#endregion Designer generated code
