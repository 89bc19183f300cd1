// Stand-in for the Facebook SDK for Unity (Facebook.Unity) and its example menu base classes: a local Facebook user, no network.
// Logging in gives the local user an access token "localfb.<UserId>" (stable per user, so a Firebase credential made
// from it names the same Facebook user each time). FB.Canvas.Pay makes no payment: it always answers cancelled.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult { string Error { get; } }
    public interface ILoginResult : IResult { }
    public interface IPayResult : IResult { }

    class Result : ILoginResult, IPayResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public override string ToString() => Cancelled ? "cancelled" : Error ?? "success";
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string TokenString { get; }
        public string UserId { get; }
        public DateTime ExpirationTime { get; }
        internal AccessToken(string userId) { UserId = userId; TokenString = "localfb." + userId; ExpirationTime = DateTime.Now.AddDays(60); }
    }

    public static class FB
    {
        // The one Facebook account of this device.
        internal const string LocalUserId = "100000000000001";
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() => Debug.Log("[Facebook] app activated");

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            if (!IsInitialized)
            {
                callback?.Invoke(new Result { Error = "FB.Init has not been called." });
                return;
            }
            AccessToken.CurrentAccessToken ??= new AccessToken(LocalUserId);
            callback?.Invoke(new Result());
        }

        public static void LogOut() => AccessToken.CurrentAccessToken = null;

        public static class Canvas
        {
            public static void Pay(string product, string action = "purchaseitem", int quantity = 1, int? quantityMin = null, int? quantityMax = null,
                string requestId = null, string pricepointId = null, string testCurrency = null, FacebookDelegate<IPayResult> callback = null)
            {
                Debug.Log("[Facebook] pay " + product + " x" + quantity + ": no payment is made");
                callback?.Invoke(new Result { Cancelled = true });
            }
        }
    }
}

namespace Facebook.Unity.Example
{
    // The SDK example's console: Button and LabelAndTextField answer what a host or test set with Press and SetField.
    public class ConsoleBase : MonoBehaviour
    {
        readonly HashSet<string> pressed = new HashSet<string>();
        readonly Dictionary<string, string> fields = new Dictionary<string, string>();
        public string LastResponse { get; protected set; }

        public void Press(string label) => pressed.Add(label);
        public void SetField(string label, string text) => fields[label] = text;

        protected bool Button(string label) => pressed.Remove(label);

        protected void LabelAndTextField(string label, ref string text)
        {
            if (fields.Remove(label, out string value)) text = value;
        }
    }

    public abstract class MenuBase : ConsoleBase
    {
        protected abstract void GetGui();

        // Stands in for OnGUI: the menu is drawn once a frame.
        protected void Update() => GetGui();

        protected void HandleResult(IResult result)
        {
            LastResponse = result == null ? "Null Response" : result.ToString();
            Debug.Log("[Facebook example] " + LastResponse);
        }
    }
}
