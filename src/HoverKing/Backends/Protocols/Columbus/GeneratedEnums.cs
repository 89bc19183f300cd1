#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalroVan.HoverKing.Backends.Protocols.Columbus {

  #region Enums
  /// <summary>
  /// Values run in order from 0 to 8. As in any proto3 enum, an unset status field reads as
  /// GameRoomDefault, and an unknown number from a peer is kept as a bare integer cast to this
  /// type.
  /// </summary>
  public enum GameRoomStatus {
    [pbr::OriginalName("GameRoomDefault")] GameRoomDefault = 0,
    [pbr::OriginalName("GameRoomRecurited")] GameRoomRecurited = 1,
    [pbr::OriginalName("GameRoomWaitEnterGamers")] GameRoomWaitEnterGamers = 2,
    [pbr::OriginalName("GameRoomCountDownStarted")] GameRoomCountDownStarted = 3,
    [pbr::OriginalName("GameRoomCountDownEnd")] GameRoomCountDownEnd = 4,
    [pbr::OriginalName("GameRoomGameProgress")] GameRoomGameProgress = 5,
    [pbr::OriginalName("GameRoomFinished")] GameRoomFinished = 6,
    [pbr::OriginalName("GameRoomResult")] GameRoomResult = 7,
    [pbr::OriginalName("GameRoomClosed")] GameRoomClosed = 8,
  }

  /// <summary>
  /// The C# name Default drops the PacketID prefix that the schema name PacketIDDefault keeps.
  /// Several values ending in Noti sit one above a base value, such as GamerMovement 30 and
  /// GamerMovementNoti 31. The numbers 14 and 203 are not used here.
  /// </summary>
  public enum PacketID {
    [pbr::OriginalName("PacketIDDefault")] Default = 0,
    [pbr::OriginalName("RegisterGamer")] RegisterGamer = 1,
    [pbr::OriginalName("HeartBeat")] HeartBeat = 2,
    [pbr::OriginalName("GamerEnter")] GamerEnter = 10,
    [pbr::OriginalName("GamerEnterNoti")] GamerEnterNoti = 11,
    [pbr::OriginalName("GamerLeave")] GamerLeave = 12,
    [pbr::OriginalName("GamerLeaveNoti")] GamerLeaveNoti = 13,
    [pbr::OriginalName("GamerEnterComplated")] GamerEnterComplated = 15,
    [pbr::OriginalName("GamerMovement")] GamerMovement = 30,
    [pbr::OriginalName("GamerMovementNoti")] GamerMovementNoti = 31,
    [pbr::OriginalName("GamerPassRacePoint")] GamerPassRacePoint = 32,
    [pbr::OriginalName("GamerPassRacePointNoti")] GamerPassRacePointNoti = 33,
    [pbr::OriginalName("GamerPassFinishPoint")] GamerPassFinishPoint = 34,
    [pbr::OriginalName("GamerCollectedItem")] GamerCollectedItem = 41,
    [pbr::OriginalName("GamerCollectedItemNoti")] GamerCollectedItemNoti = 42,
    [pbr::OriginalName("GamerUsedItem")] GamerUsedItem = 43,
    [pbr::OriginalName("GamerUsedItemNoti")] GamerUsedItemNoti = 44,
    [pbr::OriginalName("GamerItemMovement")] GamerItemMovement = 45,
    [pbr::OriginalName("GamerItemMovementNoti")] GamerItemMovementNoti = 46,
    [pbr::OriginalName("GamerEffectMovement")] GamerEffectMovement = 47,
    [pbr::OriginalName("GamerEffectMovementNoti")] GamerEffectMovementNoti = 48,
    [pbr::OriginalName("GameRoomCreatedNoti")] GameRoomCreatedNoti = 100,
    [pbr::OriginalName("GameRoomRemovedNoti")] GameRoomRemovedNoti = 101,
    [pbr::OriginalName("GameRoomRaceStartCountdownNoti")] GameRoomRaceStartCountdownNoti = 200,
    [pbr::OriginalName("GameRoomRaceStartNoti")] GameRoomRaceStartNoti = 201,
    [pbr::OriginalName("GameRoomRaceEndCountdownNoti")] GameRoomRaceEndCountdownNoti = 202,
    [pbr::OriginalName("GameRoomRaceResultNoti")] GameRoomRaceResultNoti = 204,
    [pbr::OriginalName("GameRoomCreateItemNoti")] GameRoomCreateItemNoti = 205,
  }

  #endregion

}

#endregion Designer generated code
