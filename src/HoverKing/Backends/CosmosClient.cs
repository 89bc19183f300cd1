/*
 * Wraps the game's backend REST API behind typed callbacks. Each request method either builds a
 * protobuf message or takes one from the caller, then sends it through the RestClient base's GET
 * or PUT helpers to a fixed path. It turns the raw (success, status code, body) callback into a
 * parsed message. The server for each request comes from the Services list through GetDestination,
 * so Services must be assigned first. Transport failures, non-200 codes, JSON parse errors and,
 * for some endpoints, a non-Success Result are logged and reported by invoking the caller's
 * callback with null.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Backends.Protocols.Satellite;
using GalroVan.HoverKing.Backends.Protocols.Common;

namespace GalroVan.HoverKing.Backends
{
  /// <summary>
  /// Gets every request's target host from the overridden GetDestination. Beyond that, keeps only
  /// the Services list and one in-flight flag as state.
  /// </summary>
  public class CosmosClient : RestClient
  {
    /// <summary>
    /// Holds the list of reachable service addresses. It stays null until the Services setter runs,
    /// and GetDestination dereferences it without a check, so it must be assigned before any
    /// request is sent.
    /// </summary>
    private CosmosServiceUnavailable m_Services = null;
    /// <summary>
    /// Gamer's reward endpoint..
    /// </summary>
    private const string C_ENDPOINT_GAMERREWARD = "/api/gamerreward";

    /// <summary>
    /// Set while a consume-item PUT is outstanding. RequestEquipConsumeItem checks it to ignore
    /// repeat calls and clears it on every completion path of its response handler.
    /// </summary>
    private bool m_bRequestEquipConsumeItem = false;

    public CosmosClient()
    {
    }

    /// <summary>
    /// Replaces the whole address list; GetDestination reads whatever list is current at the moment
    /// it is called.
    /// </summary>
    public CosmosServiceUnavailable Services
    {
      set { this.m_Services = value; }
      get { return this.m_Services; }
    }

    /// <summary>
    /// Picks one service at random for each call rather than rotating, so successive requests may
    /// hit different servers.
    /// </summary>
    protected override string GetDestination()
    {
      // The integer Random.Range excludes its upper bound, so with three elements it returns 0, 1
      // or 2 and always yields a valid index. The list must contain at least one element.
      ServiceElement serviceElement = m_Services.Elements[UnityEngine.Random.Range(0, m_Services.Elements.Count)];
      return serviceElement.ServiceAddress;
    }

    /// <summary>
    /// Sends a freshly constructed, empty FacebookRewardMessage; only the uid and bearer passed to
    /// PutWithHeader distinguish the request.
    /// </summary>
    public void PutFacebookLink(string cosmosUid, string bearer, UnityAction<FacebookRewardMessage> onDoItResponse)
    {
      string endpoint = "/api/facebook";

      FacebookRewardMessage message = new FacebookRewardMessage();
      PutWithHeader(endpoint, cosmosUid, bearer, message, (bool bSuccess, long statusCode, string context) =>
      {
        if (!bSuccess || statusCode != 200)
        {
          Debug.LogError(string.Format("CosmosClient, FacebookList is failed, Url : {0}, Success : {1}, StatusCode : {2}", endpoint, bSuccess, statusCode));
          onDoItResponse?.Invoke(null);
          return;
        }

        try
        {
          // Reassigning the captured local replaces the outgoing message with the parsed reply;
          // the caller's objects are untouched and only the callback sees the result.
          message = FacebookRewardMessage.Parser.ParseJson(context);
        }
        catch (Exception e)
        {
          Debug.LogError(string.Format("CosmosClient, FacebookRewardMessage parse failed. Url : {0}, Context : {1}, Exception : {2}", endpoint, context, e.Message));
          onDoItResponse?.Invoke(null);
          return;
        }

        Debug.Log(string.Format("CosmosProtocols.FacebookRewardMessage is success. Message : {0}", message));
        onDoItResponse?.Invoke(message);
      });
    }

    /// <summary>
    /// Sends the caller's message with an empty uid, since this call carries only the bearer. On
    /// success the callback receives a new parsed instance, not the message that was passed in.
    /// </summary>
    public void PutBearer(string bearer, BearerMessage message, UnityAction<BearerMessage> onDoItResponse)
    {
      string endpoint = "/api/bearer";

      PutWithHeader(endpoint, string.Empty, bearer, message, (bool bSuccess, long statusCode, string context) =>
      {
        if (!bSuccess || statusCode != 200)
        {
          Debug.LogError(string.Format("CosmosClient, PutBearer is failed. Url : {0}, Success : {1}, StatusCode : {2}", endpoint, bSuccess, statusCode));
          onDoItResponse?.Invoke(null);
          return;
        }

        try
        {
          message = BearerMessage.Parser.ParseJson(context);
        }
        catch (Exception e)
        {
          Debug.LogError(string.Format("CosmosClient, BearerMessage parse failed. Url : {0}, Context : {1}, Exception : {2}", endpoint, context, e.Message));
          onDoItResponse?.Invoke(null);
          return;
        }

        Debug.Log(string.Format("CosmosProtocols.BearerMessage is success. Message : {0}", message));
        onDoItResponse?.Invoke(message);
      });
    }

    /// <summary>
    /// Checks transport failure and status separately so the log shows which one failed. The Result
    /// field of the reply is not inspected, so callers must check it themselves.
    /// </summary>
    public void PutRecharge(string cosmosUid, string bearer, RechargeMessage message, UnityAction<RechargeMessage> onDoItResponseMessage)
    {
      string endpoint = "/api/recharge";
      PutWithHeader(endpoint, cosmosUid, bearer, message, (bool bSuccess, long statusCode, string context) =>
      {
        if (!bSuccess)
        {
          Debug.LogError(string.Format("CosmosClient, {0} is failed. StatusCode : {1}", endpoint, statusCode));
          onDoItResponseMessage?.Invoke(null);
          return;
        }

        if (statusCode != 200)
        {
          Debug.LogError(string.Format("CosmosClient, {0} statusCode is error. StatusCode : {1}", endpoint, statusCode));
          onDoItResponseMessage?.Invoke(null);
          return;
        }

        try
        {
          message = RechargeMessage.Parser.ParseJson(context);
        }
        catch (Exception e)
        {
          Debug.LogError(string.Format("CosmosClient, {0}. Protobuf parse failed. Context : {1}, Exception : {2}", endpoint, context, e.Message));
          onDoItResponseMessage?.Invoke(null);
          return;
        }

        Debug.Log(string.Format("CosmosProtocols.RechargeMessage is success. Message : {0}", message));
        // Unlike the failure paths, this invocation has no null-conditional, so a callback is
        // required whenever the request succeeds.
        onDoItResponseMessage(message);
      });
    }

    /// <summary>
    /// Makes no network call and answers synchronously with success, status 200 and an empty body,
    /// before the method returns.
    /// </summary>
    public void RequestRace(UnityAction<bool, long, string> response)
    {
      response?.Invoke(true, 200, string.Empty);
      return;
    }

    /// <summary>
    /// Advertisement GET
    /// </summary>
    public void RequestAdvertisementGet(string cosmosUid, UnityAction<Advertisements> onDoItResponse)
    {
      string endpoint = "/api/advertisement/request";
      // Builds the query from the uid alone; for uid "abc" the query string is "CosmosUid=abc". It
      // shares its path with the PUT in RequestAdvertisementRequest.
      RequestGet(endpoint, string.Format("CosmosUid={0}", cosmosUid), (bool bSuccess, long statusCode, string context) =>
      {
        if (!bSuccess)
        {
          Debug.LogErrorFormat("CosmosClient, {0} is failed. StatusCode : {1}", endpoint, statusCode);
          // Logs only whether a callback was supplied, which shows whether the null result below
          // will reach anyone.
          Debug.Log(null != onDoItResponse);
          onDoItResponse?.Invoke(null);
          return;
        }

        if (statusCode != 200)
        {
          Debug.LogErrorFormat("CosmosClient, {0} statusCode is error. StatusCode : {1}", endpoint, statusCode);
          Debug.Log(null != onDoItResponse);
          onDoItResponse?.Invoke(null);
          return;
        }

        // Starts as null so that only a successful parse can hand a non-null value to the
        // callback.
        Advertisements advertisements = null;
        try
        {
          advertisements = Advertisements.Parser.ParseJson(context);
        }
        catch (Exception e)
        {
          Debug.LogErrorFormat("CosmosClient, {0} Protobuf parse failed. Context : {1}, Exception : {2}", endpoint, context, e.Message);
          onDoItResponse?.Invoke(null);
          return;
        }

        Debug.Log(null != onDoItResponse);
        onDoItResponse?.Invoke(advertisements);
      });
    }

    /// <summary>
    /// Being async void, the method returns to the caller at the first await. Its completion is
    /// observable only through the callback, never through a task.
    /// </summary>
    public async void RequestAdvertisementRequest(string cosmosUid, UnityAction<AdvertisementRequestMessage> onDoItComplated)
    {
      // The bearer must be fetched before the PUT, because PutWithHeader takes it as an argument.
      // The request is therefore always sent after this await finishes.
      string bearer = await AuthorizationServices.Instance.RequestFirebaseAccessToken();

      AdvertisementRequestMessage message = new AdvertisementRequestMessage();
      // Stamps the request with the current time as whole Unix seconds, not milliseconds.
      message.Current = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

      string uri = "/api/advertisement/request";
      this.PutWithHeader(uri, cosmosUid, bearer, message, (bool bSuccess, long statusCode, string context) =>
      {
        if (!bSuccess)
        {
          Debug.LogErrorFormat("CosmosClient, {0} is failed. StatusCode : {1}", uri, statusCode);
          Debug.Log(null != onDoItComplated);
          onDoItComplated?.Invoke(null);
          return;
        }

        if (statusCode != 200)
        {
          Debug.LogErrorFormat("CosmosClient, {0} statusCode is error. StatusCode : {1}", uri, statusCode);
          Debug.Log(null != onDoItComplated);
          onDoItComplated?.Invoke(null);
          return;
        }

        try
        {
          message = AdvertisementRequestMessage.Parser.ParseJson(context);
        }
        catch (Exception e)
        {
          Debug.LogErrorFormat("CosmosClient, {0} Protobuf parse failed. Context : {1}, Exception : {2}", uri, context, e.Message);
          onDoItComplated?.Invoke(null);
          return;
        }

        onDoItComplated?.Invoke(message);
      });
    }

    /// <summary>
    /// Follows the same token-then-PUT order as RequestAdvertisementRequest but posts to the
    /// completion path. It also treats transport failure and a non-200 code in one branch.
    /// </summary>
    public async void RequestAdvertisementComplated(string cosmosUid, UnityAction<AdvertisementComplatedMessage> onDoItComplated)
    {
      string bearer = await AuthorizationServices.Instance.RequestFirebaseAccessToken();

      AdvertisementComplatedMessage message = new AdvertisementComplatedMessage();
      message.Current = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

      string url = "/api/advertisement/complated";
      this.PutWithHeader(url, cosmosUid, bearer, message, (bool bSuccess, long statusCode, string context) =>
      {
        if (!bSuccess || statusCode != 200)
        {
          Debug.LogError(string.Format("CosmosClient, REST API is failed. Url : {0}, Success : {1}, StatusCode : {2}", url, bSuccess, statusCode));
          onDoItComplated?.Invoke(null);
          return;
        }

        try
        {
          message = AdvertisementComplatedMessage.Parser.ParseJson(context);
        }
        catch (Exception e)
        {
          Debug.LogError(string.Format("CosmosClient, AdvertisementComplatedMessage parse failed. Url : {0}, Context : {1}, Exception : {2}", url, context, e.Message));
          onDoItComplated?.Invoke(null);
          return;
        }

        onDoItComplated?.Invoke(message);
      });
    }

    /// <summary>
    /// GETs the wallet for one uid and delivers it parsed, or null on any transport, status or
    /// parse failure. It does no Result check.
    /// </summary>
    public void RequestWallet(string cosmosUid, UnityAction<Wallet> onDoItResponse)
    {
      string url = "/api/wallet";
      this.RequestGet(url, string.Format("CosmosUid={0}", cosmosUid), (bool bSuccess, long statusCode, string context) =>
      {
        if (!bSuccess || statusCode != 200)
        {
          Debug.LogError(string.Format("CosmosClient, REST API is failed. Url : {0}, Success : {1}, StatusCode : {2}", url, bSuccess, statusCode));
          onDoItResponse?.Invoke(null);
          return;
        }

        Wallet wallet = null;
        try
        {
          wallet = Wallet.Parser.ParseJson(context);
        }
        catch (Exception e)
        {
          Debug.LogError(string.Format("CosmosClient, AdvertisementComplatedMessage parse failed. Url : {0}, Context : {1}, Exception : {2}", url, context, e.Message));
          onDoItResponse?.Invoke(null);
          return;
        }

        onDoItResponse?.Invoke(wallet);
      });
    }

    /// <summary>
    /// Forwards the caller's raw handler unchanged, so status checking and parsing are left
    /// entirely to the caller.
    /// </summary>
    public void RequestInventories(string cosmosUid, DoResponse response)
    {
      this.RequestGet("/api/inventories", string.Format("CosmosUid={0}", cosmosUid), response);
    }

    /// <summary>
    /// Callback type for RequestGaragePurchase. It receives null on every failure path.
    /// </summary>
    public delegate void OnComplatedGaragePurchase(GaragePurchaseMessage storeMarketPurchase);

    /// <summary>
    /// Treats the purchase as failed unless the transport, the status, the parse and the reply's
    /// Result all succeed. The callback therefore gets either a Success reply or null.
    /// </summary>
    public void RequestGaragePurchase(string cosmosUid, string bearer, GaragePurchaseMessage message, OnComplatedGaragePurchase onDoItComplated)
    {
      PutWithHeader("/api/market", cosmosUid, bearer, message, (bool bSuccess, long statusCode, string context) =>
      {
        if (!bSuccess || statusCode != 200)
        {
          Debug.LogErrorFormat(string.Format("CosmosClient, RequestGaragePurchase is failed. Success : {0}, StatusCode : {1}", bSuccess, statusCode));
          onDoItComplated?.Invoke(null);
          return;
        }

        try
        {
          message = GaragePurchaseMessage.Parser.ParseJson(context);
        }
        catch (Exception e)
        {
          Debug.LogError(string.Format("CosmosClient, Protobuf parse failed. Url : {0}, Context : {1}, Exception : {2}", "/api/market", context, e.Message));
          onDoItComplated?.Invoke(null);
          return;
        }

        // A reply can be a well-formed 200 response and still report a business failure in Result.
        // This check turns that case into null as well.
        if (EResponseResult.Success != message.Result)
        {
          Debug.LogError(string.Format("CosmosClient, GaragePurchaseMessage result is failed. Url : {0}, Context : {1}, Result : {2}", "/api/market", context, message.Result));
          onDoItComplated?.Invoke(null);
          return;
        }

        onDoItComplated?.Invoke(message);
      });
    }

    /// <summary>
    /// Callback type for RequestStorePurchase. It receives null only on transport, status or parse
    /// failure.
    /// </summary>
    public delegate void OnComplatedStorePruchase(StorePurchaseMessage storeMarketPurchase);

    /// <summary>
    /// Hands back the parsed reply without checking Result, so a rejected purchase still reaches
    /// the callback as a non-null message.
    /// </summary>
    public void RequestStorePurchase(string cosmosUid, string bearer, StorePurchaseMessage message, OnComplatedStorePruchase onComplated)
    {
      string endpoint = "/api/storemarket";
      this.PutWithHeader(endpoint, cosmosUid, bearer, message, (bool bSuccess, long statusCode, string context) =>
      {
        if (!bSuccess || statusCode != 200)
        {
          Debug.LogError(string.Format("RequestStorePurchase is failed. Success : {0}, StatusCode : {1}", bSuccess, statusCode));
          onComplated?.Invoke(null);
          return;
        }

        try
        {
          message = StorePurchaseMessage.Parser.ParseJson(context);
        }
        catch (Exception e)
        {
          Debug.LogError(string.Format("CosmosClient, StorePurchaseMessage parse is failed. Exception : {0}", e.Message));
          onComplated?.Invoke(null);
          return;
        }

        onComplated?.Invoke(message);
      });
    }

    public void RequestEquipHover(string cosmosUid, EquipHoverMessage message, UnityAction<EquipHoverMessage> onDoItResponse)
    {
      string endpoint = "/api/equip/hover";
      // Passes whether the game is running inside the Unity editor as RequestPut's third argument.
      // RequestEquipConsumeItem and RequestComplatedTutorial pass false there instead.
      RequestPut(endpoint, cosmosUid, UnityEngine.Application.isEditor, message, (bool bSuccess, long statusCode, string context) =>
      {
        if (!bSuccess || statusCode != 200)
        {
          Debug.LogError(string.Format("CosmosClient, [PUT] {0} is failed. Success : {1}, StatusCode : {2}", endpoint, bSuccess, statusCode));
          onDoItResponse?.Invoke(null);
          return;
        }

        try
        {
          message = EquipHoverMessage.Parser.ParseJson(context);
        }
        catch (Exception e)
        {
          Debug.LogError(string.Format("CosmosClient, EquipHoverMessage parse failed. Url : {0}, Context : {1}, Exception : {2}", endpoint, context, e.Message));
          onDoItResponse?.Invoke(null);
          return;
        }

        // Rejects replies whose Result is not Success, so callers see either a confirmed equip or
        // null.
        if (EResponseResult.Success != message.Result)
        {
          Debug.LogError(string.Format("CosmosClient, RequestEquipHover, Result : {0}", message.Result));
          onDoItResponse?.Invoke(null);
          return;
        }

        onDoItResponse?.Invoke(message);
      });
    }

    /// <summary>
    /// Allows only one consume-item request at a time. A call made while one is pending returns at
    /// once and never invokes its callback, so callers get no signal that it was dropped.
    /// </summary>
    public void RequestEquipConsumeItem(string cosmosUid, EquipConsumeItemMessage message, UnityAction<EquipConsumeItemMessage> onDoItResponse)
    {
      if (m_bRequestEquipConsumeItem == true)
      {
        return;
      }
      // Set before the PUT is issued, so a second call made before the response arrives is
      // ignored.
      m_bRequestEquipConsumeItem = true;

      string endpoint = "/api/equip/consumeitem";
      this.RequestPut(endpoint, cosmosUid, false, message, (bool bSuccess, long statusCode, string context) =>
      {
        if (!bSuccess || statusCode != 200)
        {
          Debug.LogError(string.Format("CosmosClient, [PUT] {0} is failed. Success : {1}, StatusCode : {2}", endpoint, bSuccess, statusCode));
          onDoItResponse?.Invoke(null);

          // Each early return clears the flag; skipping this on any path would block all later
          // consume-item requests.
          m_bRequestEquipConsumeItem = false;
          return;
        }

        try
        {
          message = EquipConsumeItemMessage.Parser.ParseJson(context);
        }
        catch (Exception e)
        {
          Debug.LogError(string.Format("CosmosClient, EquipPartMessage parse failed. Url : {0}, Context : {1}, Exception : {2}", endpoint, context, e.Message));
          onDoItResponse?.Invoke(null);

          m_bRequestEquipConsumeItem = false;
          return;
        }

        if (EResponseResult.Success != message.Result)
        {
          Debug.LogErrorFormat("EquipPartMessage, Result .{0}", message.Result);
          onDoItResponse?.Invoke(null);

          m_bRequestEquipConsumeItem = false;
          return;
        }

        // The callback runs before the flag is cleared, so a new RequestEquipConsumeItem issued
        // from inside the callback is still ignored.
        onDoItResponse?.Invoke(message);
        m_bRequestEquipConsumeItem = false;
      });
    }

    /// <summary>
    /// Follows the same flow as RequestEquipHover on the part path, with transport, status, parse
    /// and Result checks, but keeps no in-flight guard.
    /// </summary>
    public void RequestEquipPart(string cosmosUid, EquipPartMessage message, UnityAction<EquipPartMessage> onDoItResponse)
    {
      string endpoint = "/api/equip/part";
      this.RequestPut(endpoint, cosmosUid, UnityEngine.Application.isEditor, message, (bool bSuccess, long statusCode, string context) =>
      {
        if (!bSuccess || statusCode != 200)
        {
          Debug.LogError(string.Format("CosmosClient, [PUT] {0} is failed. Success : {1}, StatusCode : {2}", endpoint, bSuccess, statusCode));
          onDoItResponse?.Invoke(null);
          return;
        }

        try
        {
          message = EquipPartMessage.Parser.ParseJson(context);
        }
        catch (Exception e)
        {
          Debug.LogError(string.Format("CosmosClient, EquipPartMessage parse failed. Url : {0}, Context : {1}, Exception : {2}", endpoint, context, e.Message));
          onDoItResponse?.Invoke(null);
          return;
        }

        if (EResponseResult.Success != message.Result)
        {
          Debug.LogErrorFormat("EquipPartMessage, Result .{0}", message.Result);
          onDoItResponse?.Invoke(null);
          return;
        }

        onDoItResponse?.Invoke(message);
      });
    }

    /// <summary>
    /// Builds the message itself, putting the uid both in the body and in the RequestPut argument.
    /// </summary>
    public void RequestComplatedTutorial(string cosmosUid, ETutorialStatus complatedTutorialStatus, UnityAction<ComplatedTutorialMessage> onRecievedMessage)
    {
      ComplatedTutorialMessage message = new ComplatedTutorialMessage();
      message.CosmosUid = cosmosUid;
      message.TutorialStatus = complatedTutorialStatus;

      this.RequestPut("/api/tutorial", cosmosUid, false, message, (bool bSuccess, long statusCode, string context) =>
      {
        if (!bSuccess || statusCode != 200)
        {
          // On transport or status failure it shows a message box instead of calling back, so the
          // callback runs only when a response arrives.
          GameManager.Instance.CreateMessagebox("The service is currently unavailable.", "STR_CONFIRM", null);
          return;
        }

        // The parse here sits outside any try block, unlike the other handlers.
        message = ComplatedTutorialMessage.Parser.ParseJson(context);
        onRecievedMessage?.Invoke(message);
      });
    }

    /// <summary>
    /// Invokes the callback without a null-conditional on every path, so a non-null callback is
    /// required.
    /// </summary>
    public void RequestEntrance(string cosmosUid, string bearer, EntranceMessage message, UnityAction<EntranceMessage> onDoItComplated)
    {
      string url = "/api/entrance";
      this.PutWithHeader(url, cosmosUid, bearer, message, (bool bSuccess, long statusCode, string context) =>
      {
        if (!bSuccess)
        {
          Debug.LogErrorFormat("CosmosClient, Url : {0}, Request Error.", url);
          onDoItComplated.Invoke(null);
          return;
        }

        if (statusCode != 200)
        {
          Debug.LogErrorFormat("CosmosClient, Url : {0}, StatusCode : {1}", url, statusCode);
          onDoItComplated.Invoke(null);
          return;
        }

        try
        {
          message = EntranceMessage.Parser.ParseJson(context);
        }
        catch (Exception e)
        {
          Debug.LogError(string.Format("CosmosClient, EntranceMessage parse failed. Url : {0}, Context : {1}, Exception : {2}", url, context, e.Message));
          onDoItComplated.Invoke(null);
          return;
        }

        // Parsed replies are checked for null and for a non-Success Result, and either one is
        // reported as null.
        if (null == message)
        {
          Debug.LogErrorFormat("CosmosClient, Url : {0}, StatusCode : {1}, Context : {2}", url, statusCode, context);
          onDoItComplated.Invoke(null);
          return;
        }

        if (EResponseResult.Success != message.Result)
        {
          Debug.LogErrorFormat("CosmosClient, Url : {0}, StatusCode : {1}, Result .{2}", url, statusCode, context);
          onDoItComplated.Invoke(null);
          return;
        }

        onDoItComplated.Invoke(message);
      });
    }

    /// <summary>
    /// Shares C_ENDPOINT_GAMERREWARD with the GET in RequestGamerRewardDocument; the HTTP method
    /// decides which operation runs. A non-null callback is required, and Result is not checked.
    /// </summary>
    public void RequestGamerReward(string cosmosUid, string bearer, GamerRewardMessage message, UnityAction<GamerRewardMessage> onDoItComplated)
    {
      this.PutWithHeader(C_ENDPOINT_GAMERREWARD, cosmosUid, bearer, message, (bool bSuccess, long statusCode, string context) =>
      {
        if (!bSuccess)
        {
          Debug.LogErrorFormat("CosmosClient, Url : {0}, Request Error.", C_ENDPOINT_GAMERREWARD);
          onDoItComplated.Invoke(null);
          return;
        }

        if (statusCode != 200)
        {
          Debug.LogErrorFormat("CosmosClient, Url : {0}, StatusCode : {1}", C_ENDPOINT_GAMERREWARD, statusCode);
          onDoItComplated.Invoke(null);
          return;
        }

        try
        {
          message = GamerRewardMessage.Parser.ParseJson(context);
        }
        catch (Exception e)
        {
          Debug.LogError(string.Format("CosmosClient, GamerRewardMessage parse failed. Url : {0}, Context : {1}, Exception : {2}", C_ENDPOINT_GAMERREWARD, context, e.Message));
          onDoItComplated.Invoke(null);
          return;
        }

        if (null == message)
        {
          Debug.LogErrorFormat("CosmosClient, Url : {0}, StatusCode : {1}, Context : {2}", C_ENDPOINT_GAMERREWARD, statusCode, context);
          onDoItComplated.Invoke(null);
          return;
        }

        onDoItComplated.Invoke(message);
      });
    }

    /// <summary>
    /// Request GamerReward GET
    /// </summary>
    public void RequestGamerRewardDocument(string cosmosUid, string gamerRewardId, UnityAction<GamerRewardDocument> onDoItResponse)
    {
      // Sends both identifiers in the query; for uid "abc" and reward "r1" it is
      // "CosmosUid=abc&GamerRewardId=r1". The document is null on transport, status or parse
      // failure.
      RequestGet(C_ENDPOINT_GAMERREWARD, string.Format("CosmosUid={0}&GamerRewardId={1}", cosmosUid, gamerRewardId), (bool bSuccess, long statusCode, string context) =>
      {
        if (!bSuccess || statusCode != 200)
        {
          Debug.LogError(string.Format("CosmosClient, REST API is failed. Url : {0}, Success : {1}, StatusCode : {2}", C_ENDPOINT_GAMERREWARD, bSuccess, statusCode));
          onDoItResponse?.Invoke(null);
          return;
        }

        GamerRewardDocument document = null;
        try
        {
          document = GamerRewardDocument.Parser.ParseJson(context);
        }
        catch (Exception e)
        {
          Debug.LogError(string.Format("CosmosClient, RequestGamerReward parse failed. Url : {0}, Context : {1}, Exception : {2}", C_ENDPOINT_GAMERREWARD, context, e.Message));
          onDoItResponse?.Invoke(null);
          return;
        }

        onDoItResponse?.Invoke(document);
      });
    }
  }
}
