/*
 * Holds the protobuf enums for account data: the account kind, the service a value belongs to, how
 * a payment is made and how far the tutorial has gone. Every enum starts at zero, which is what an
 * unset proto3 field decodes to.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalroVan.HoverKing.Backends.Protocols.Cosmos {

  #region Enums
  public enum eAccountKind {
    [pbr::OriginalName("AccountKindDefault")] AccountKindDefault = 0,
    [pbr::OriginalName("AccountKindCreated")] AccountKindCreated = 1,
  }

  /// <summary>
  /// The numbers 1 to 4 identify services. Changing one breaks decoding for any peer that still
  /// sends the old number.
  /// </summary>
  public enum eServiceCode {
    [pbr::OriginalName("ServiceCodeDefault")] ServiceCodeDefault = 0,
    [pbr::OriginalName("CosmosService")] CosmosService = 1,
    [pbr::OriginalName("HurbbleService")] HurbbleService = 2,
    [pbr::OriginalName("ColumbusService")] ColumbusService = 3,
    [pbr::OriginalName("SatelliteService")] SatelliteService = 4,
  }

  public enum ePaymentKind {
    [pbr::OriginalName("PaymentDefault")] PaymentDefault = 0,
    [pbr::OriginalName("PaymentDiamond")] PaymentDiamond = 1,
    [pbr::OriginalName("PaymentCoin")] PaymentCoin = 2,
    [pbr::OriginalName("PaymentStore")] PaymentStore = 3,
  }

  /// <summary>
  /// The stages are plain values from 0 to 6, not powers of two (3 equals 1 OR 2). A field of this
  /// type therefore holds a single stage, not a combination of finished steps.
  /// </summary>
  public enum ETutorialStatus {
    [pbr::OriginalName("DefaultTutorialStatus")] DefaultTutorialStatus = 0,
    [pbr::OriginalName("ComplatedTutorialGame")] ComplatedTutorialGame = 1,
    [pbr::OriginalName("ComplatedTutorialGetHover")] ComplatedTutorialGetHover = 2,
    [pbr::OriginalName("ComplatedTutorialEquipHover")] ComplatedTutorialEquipHover = 3,
    [pbr::OriginalName("ComplatedTutorialGetPart")] ComplatedTutorialGetPart = 4,
    [pbr::OriginalName("ComplatedTutorialGetItem")] ComplatedTutorialGetItem = 5,
    [pbr::OriginalName("ComplatedTutorialEquipItem")] ComplatedTutorialEquipItem = 6,
  }

  #endregion

}

#endregion Designer generated code
