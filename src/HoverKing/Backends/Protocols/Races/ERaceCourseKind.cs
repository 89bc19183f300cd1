/*
 * Protobuf enum that separates the tutorial course from regular game courses. Default is zero, so
 * an unset course field decodes to it.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalroVan.HoverKing.Backends.Protocols.Races {

  #region Enums
  public enum ERaceCourseKind {
    [pbr::OriginalName("ERaceCourseKindDefault")] Default = 0,
    [pbr::OriginalName("Tutorial")] Tutorial = 1,
    [pbr::OriginalName("Game")] Game = 2,
  }

  #endregion

}

#endregion Designer generated code
