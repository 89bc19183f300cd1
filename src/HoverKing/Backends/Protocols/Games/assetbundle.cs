/*
 * Protobuf enums for asset bundles: which bundle group an asset belongs to, which common attribute
 * applies, and whether a bundle entry is a prefab or a material.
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
  /// Default is zero and is what an unset field reads back as. The seven bundle groups take the
  /// values 1 to 7.
  /// </summary>
  public enum assetbundles {
    [pbr::OriginalName("Default")] Default = 0,
    [pbr::OriginalName("Hovers")] Hovers = 1,
    [pbr::OriginalName("Parts")] Parts = 2,
    [pbr::OriginalName("Items")] Items = 3,
    [pbr::OriginalName("Effects")] Effects = 4,
    [pbr::OriginalName("SpriteAtlas")] SpriteAtlas = 5,
    [pbr::OriginalName("Display")] Display = 6,
    [pbr::OriginalName("PartDisplay")] PartDisplay = 7,
  }

  /// <summary>
  /// DefaultCommon is zero, so an unset field reads as DefaultCommon rather than as Defence. The
  /// real attributes start at 1.
  /// </summary>
  public enum commonAttributes {
    [pbr::OriginalName("DefaultCommon")] DefaultCommon = 0,
    /// <summary>
    /// 방어 성향
    /// </summary>
    [pbr::OriginalName("Defence")] Defence = 1,
    /// <summary>
    /// 전진 성향
    /// </summary>
    [pbr::OriginalName("Power")] Power = 2,
    /// <summary>
    /// 가속력
    /// </summary>
    [pbr::OriginalName("Acceleration")] Acceleration = 3,
    /// <summary>
    /// 최고 속도
    /// </summary>
    [pbr::OriginalName("MaxSpeed")] MaxSpeed = 4,
  }

  public enum eAssetBundleKind {
    [pbr::OriginalName("AssetBundleKindDefault")] AssetBundleKindDefault = 0,
    [pbr::OriginalName("AssetBundlePrefab")] AssetBundlePrefab = 1,
    [pbr::OriginalName("AssetBundleMaterial")] AssetBundleMaterial = 2,
  }

  #endregion

}

#endregion Designer generated code
