/*
 * Protobuf enum of the slots where hover parts attach. The HoverPart struct pairs one of these
 * slots with the GameObjects that mark its locations. None is zero, so an unset slot field reads
 * as None.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalroVan.HoverKing.Backends.Protocols.Games {

  #region Enums
  public enum EquipKind {
    [pbr::OriginalName("None")] None = 0,
    [pbr::OriginalName("BodyColor")] BodyColor = 1,
    [pbr::OriginalName("Tattoo")] Tattoo = 2,
    [pbr::OriginalName("Up")] Up = 3,
    [pbr::OriginalName("Rear")] Rear = 4,
    [pbr::OriginalName("Front")] Front = 5,
    /// <summary>
    /// The ten custom slots follow the fixed ones, so CustomPartN has the value N + 5. For example,
    /// CustomPart1 is 6 and CustomPart10 is 15.
    /// </summary>
    [pbr::OriginalName("CustomPart1")] CustomPart1 = 6,
    [pbr::OriginalName("CustomPart2")] CustomPart2 = 7,
    [pbr::OriginalName("CustomPart3")] CustomPart3 = 8,
    [pbr::OriginalName("CustomPart4")] CustomPart4 = 9,
    [pbr::OriginalName("CustomPart5")] CustomPart5 = 10,
    [pbr::OriginalName("CustomPart6")] CustomPart6 = 11,
    [pbr::OriginalName("CustomPart7")] CustomPart7 = 12,
    [pbr::OriginalName("CustomPart8")] CustomPart8 = 13,
    [pbr::OriginalName("CustomPart9")] CustomPart9 = 14,
    [pbr::OriginalName("CustomPart10")] CustomPart10 = 15,
  }

  #endregion

}

#endregion Designer generated code
