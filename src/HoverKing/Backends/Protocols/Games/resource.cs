/*
 * Protobuf enums for spendable resources and for store sections.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalroVan.HoverKing.Backends.Protocols.Games {

  #region Enums
  /// <summary>
  /// Each C# member keeps a prefixed schema name, such as EResourceKindBattery for Battery, and
  /// JSON uses that name.
  /// </summary>
  public enum EResourceKind {
    [pbr::OriginalName("EResourceKindDefault")] Default = 0,
    /// <summary>
    /// 다이아몬드
    /// </summary>
    [pbr::OriginalName("EResourceKindDiamond")] Diamond = 1,
    /// <summary>
    /// 코인
    /// </summary>
    [pbr::OriginalName("EResourceKindCoin")] Coin = 2,
    /// <summary>
    /// 에너지
    /// </summary>
    [pbr::OriginalName("EResourceKindBattery")] Battery = 3,
  }

  /// <summary>
  /// Diamond, Coin and Battery have the same numbers here as in EResourceKind (1, 2, 3). The two
  /// are still separate types, so moving a value between them needs an explicit cast. Recommand, at
  /// 4, has no resource counterpart.
  /// </summary>
  public enum EStoreSectionKind {
    [pbr::OriginalName("EStoreSectionKindDefault")] Default = 0,
    [pbr::OriginalName("EStoreSectionKindDiamond")] Diamond = 1,
    [pbr::OriginalName("EStoreSectionKindCoin")] Coin = 2,
    [pbr::OriginalName("EStoreSectionKindBattery")] Battery = 3,
    [pbr::OriginalName("EStoreSectionKindRecommand")] Recommand = 4,
  }

  #endregion

}

#endregion Designer generated code
