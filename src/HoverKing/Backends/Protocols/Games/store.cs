/*
 * Protobuf enums for store entries: what kind of product is offered and whether it may be sold.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalroVan.HoverKing.Backends.Protocols.Games {

  #region Enums
  public enum MarketProductKind {
    [pbr::OriginalName("DefaultMarketProductKind")] DefaultMarketProductKind = 0,
    [pbr::OriginalName("ResourcesProduct")] ResourcesProduct = 1,
    [pbr::OriginalName("HoversProduct")] HoversProduct = 2,
    [pbr::OriginalName("ItemsProduct")] ItemsProduct = 3,
    [pbr::OriginalName("PartsProduct")] PartsProduct = 4,
  }

  /// <summary>
  /// Sell is zero, so a sale-kind field left unset reads as Sell. Only an explicit 1 marks
  /// Prohibition.
  /// </summary>
  public enum SaleKind {
    [pbr::OriginalName("Sell")] Sell = 0,
    [pbr::OriginalName("Prohibition")] Prohibition = 1,
  }

  #endregion

}

#endregion Designer generated code
