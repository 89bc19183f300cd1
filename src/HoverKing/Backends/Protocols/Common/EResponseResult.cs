#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalroVan.HoverKing.Backends.Protocols.Common {
  #region Enums
  /// <summary>
  /// 공용 복귀
  /// </summary>
  public enum EResponseResult {
    /// <summary>
    /// A response with no result set reads as DefaultResult (0), not Success (1).
    /// </summary>
    [pbr::OriginalName("DefaultResult")] DefaultResult = 0,
    /// <summary>
    /// 성공
    /// </summary>
    [pbr::OriginalName("Success")] Success = 1,
    /// <summary>
    /// 실패
    /// </summary>
    [pbr::OriginalName("BadRequest")] BadRequest = 2,
    /// <summary>
    /// Game 서비스
    /// </summary>
    [pbr::OriginalName("GamerRegister_HasWaitRoom")] GamerRegisterHasWaitRoom = 101,
    /// <summary>
    /// Codes fall into numeric ranges: 101 for the game service, 200s for currency shortfalls, 300s
    /// for in-room collect and use, 400s for ads, 1000s for the race league and 1100s for recharge.
    /// </summary>
    [pbr::OriginalName("NotEnoughCoin")] NotEnoughCoin = 200,
    [pbr::OriginalName("NotEnoughDiamond")] NotEnoughDiamond = 201,
    /// <summary>
    /// 트립 획득 실패
    /// </summary>
    [pbr::OriginalName("GameRoomCollectFailure")] GameRoomCollectFailure = 301,
    /// <summary>
    /// 아이템 사용 실패
    /// </summary>
    [pbr::OriginalName("GameRoomUsedFailure")] GameRoomUsedFailure = 302,
    /// <summary>
    /// 기너지가 충분하다.
    /// </summary>
    [pbr::OriginalName("Advertisement_Enough")] AdvertisementEnough = 400,
    /// <summary>
    /// 광고 시청 실패
    /// </summary>
    [pbr::OriginalName("Advertisement_WatchFailed")] AdvertisementWatchFailed = 401,
    /// <summary>
    /// 레이스 게임이 오픈 되지 않은 상태
    /// </summary>
    [pbr::OriginalName("RaceLeague_IsNotOpen")] RaceLeagueIsNotOpen = 1001,
    /// <summary>
    /// 레이스 참여 비용 (코스트) 이 모자라는 상태
    /// </summary>
    [pbr::OriginalName("RaceLeague_NotEnoughEntranceFee")] RaceLeagueNotEnoughEntranceFee = 1002,
    /// <summary>
    /// Recharge
    /// </summary>
    [pbr::OriginalName("Recharge_TimeIsNot")] RechargeTimeIsNot = 1101,
  }

  #endregion

}

#endregion Designer generated code
