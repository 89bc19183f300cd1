/*
 * Lists the item categories as a protobuf enum. DefaultItem is zero, so an item whose category was
 * never set reads as DefaultItem rather than as Missile or any other real category.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalroVan.HoverKing.Backends.Protocols.Games {

  #region Enums
  public enum EItemCategories {
    [pbr::OriginalName("DefaultItem")] DefaultItem = 0,
    [pbr::OriginalName("Missile")] Missile = 1,
    [pbr::OriginalName("Shield")] Shield = 2,
    [pbr::OriginalName("Bomb")] Bomb = 3,
    [pbr::OriginalName("ItemBox")] ItemBox = 4,
    [pbr::OriginalName("Booster")] Booster = 5,
  }

  #endregion

}

#endregion Designer generated code
