// Stand-in for Unity Ads (UnityEngine.Advertisements): every placement is ready once Initialize has run and each
// Show reports the ad watched to the end (Finished); no ad is fetched or shown.
using System;

namespace UnityEngine.Advertisements
{
    public enum PlacementState { Ready, NotAvailable }
    public enum ShowResult { Failed, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;
        public static bool isSupported => true;
        public static string version => "stand-in";

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Debug.Log("[Ads] initialized, game id " + gameId + ", test mode " + testMode);
        }

        public static bool IsReady(string placementId) => initialized;
        public static PlacementState GetPlacementState(string placementId) => initialized ? PlacementState.Ready : PlacementState.NotAvailable;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = initialized ? ShowResult.Finished : ShowResult.Failed;
            Debug.Log("[Ads] " + placementId + ": " + result);
            showOptions?.resultCallback?.Invoke(result);
        }
    }
}
