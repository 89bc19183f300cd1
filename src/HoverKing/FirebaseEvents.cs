/*
 * Holds the strings used as analytics event names and parameter keys in static fields, so callers
 * share one spelling for each. The fields are static but neither const nor readonly, so any code
 * can reassign them at run time.
 */
using UnityEngine;

namespace GalroVan.HoverKing
{
    // Firebase event kinds.
    public class FirebaseEvents
    {
        public FirebaseEvents() { }
        //
        public static string FailedFacebook = "failed_facebook";
        /// <summary>
        /// Event names are lower snake case, except InAppPurchase, which keeps its mixed case.
        /// </summary>
        public static string Error = "error";
        public static string Ads = "ads";
        public static string LowMemories = "low_memory";
        public static string CosmosLogin = "cosmos_login";
        public static string Leaderboard = "leaderboard";
        public static string Achievement = "achievement";
        public static string ReadBufferError = "readbuffer_error";
        public static string InAppPurchase = "InAppPurchase";

        //
        public static string ParamsHoverId = "hover_id";
        //
        public static string ParamsKind = "kind";
        //
        public static string ParamsResult = "result";
        /// <summary>
        /// ParamsSuccess holds the string "success".
        /// </summary>
        public static string ParamsSuccess = "success";
        //
        public static string ParamsDuration = "duration";
        public static string ParamsElapsed = "elapsed";
        //
        public static string ParamsPlatform = "platform";

        //
        public static string ParamShow = "show";
        /// <summary>
        /// These Param-prefixed strings hold the plain words show, failed, finished and skipped.
        /// </summary>
        public static string ParamFailed = "failed";
        public static string ParamFinished = "finished";
        public static string ParamSkipped = "skipped";

        //
        public static string ParamsSize = "size";
    }
}
