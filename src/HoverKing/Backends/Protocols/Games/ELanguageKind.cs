/*
 * Protobuf enum of supported languages. The C# member Default maps to the schema name
 * ELanguageKindDefault; it is zero, so an unset language field decodes to it.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalroVan.HoverKing.Backends.Protocols.Games {

  #region Enums
  public enum ELanguageKind {
    [pbr::OriginalName("ELanguageKindDefault")] Default = 0,
    [pbr::OriginalName("English")] English = 1,
    [pbr::OriginalName("Korean")] Korean = 2,
    [pbr::OriginalName("Spanish")] Spanish = 3,
  }

  #endregion

}

#endregion Designer generated code
