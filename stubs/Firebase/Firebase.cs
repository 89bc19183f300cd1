// Stand-in for the Firebase Unity SDK (Firebase app, Firebase.Auth, Firebase.Analytics): a local sign-in service, no network.
// Id token (FirebaseUser.TokenAsync): an unsigned JWT-like string "local.<payload>.local", where <payload> is the
// base64url (no padding) of the JSON {"sub":"<UserId>","name":"<DisplayName>"}; the game-server stand-in reads "sub".
// Failed e-mail sign-in or sign-up completes with a null user (the game checks for null); linking a provider twice or a
// credential held by another user faults the task with a FirebaseException (the game catches it on await).
// Accounts live in memory for the life of the process.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus { Available }

    public class FirebaseException : Exception
    {
        public int ErrorCode { get; }
        public FirebaseException(int errorCode, string message) : base(message) { ErrorCode = errorCode; }
    }

    public sealed class FirebaseApp
    {
        static FirebaseApp defaultInstance;
        public static FirebaseApp DefaultInstance => defaultInstance ??= new FirebaseApp();
        /// <summary>
        /// In this stub the task always completes at once with Available. The Firebase SDK checks
        /// the device's dependencies, such as Google Play services on Android, and can report them
        /// missing.
        /// </summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);
    }
}

namespace Firebase.Auth
{
    public enum AuthError { CredentialAlreadyInUse = 10, ProviderAlreadyLinked = 11 }

    public class Credential
    {
        internal readonly string Provider, Token;
        internal Credential(string provider, string token) { Provider = provider; Token = token; }
        internal string Key => Provider + ":" + Token;
    }

    public static class PlayGamesAuthProvider
    {
        public static Credential GetCredential(string serverAuthCode) => new Credential("playgames.google.com", serverAuthCode);
    }

    public static class FacebookAuthProvider
    {
        public static Credential GetCredential(string accessToken) => new Credential("facebook.com", accessToken);
    }

    public class UserProfile
    {
        public string DisplayName { get; set; }
    }

    public sealed class FirebaseUser
    {
        internal readonly FirebaseAuth Auth;
        internal readonly HashSet<string> Providers = new HashSet<string>();
        internal FirebaseUser(FirebaseAuth auth, string displayName) { Auth = auth; UserId = Guid.NewGuid().ToString("N").Substring(0, 28); DisplayName = displayName; }
        public string UserId { get; }
        public string DisplayName { get; private set; }
        public string ProviderId => "firebase";

        public Task<string> TokenAsync(bool forceRefresh)
        {
            string json = JsonSerializer.Serialize(new Dictionary<string, string> { ["sub"] = UserId, ["name"] = DisplayName ?? string.Empty });
            string payload = Convert.ToBase64String(Encoding.UTF8.GetBytes(json)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            return Task.FromResult("local." + payload + ".local");
        }

        public Task UpdateUserProfileAsync(UserProfile profile)
        {
            if (profile?.DisplayName != null) DisplayName = profile.DisplayName;
            return Task.CompletedTask;
        }

        public Task<FirebaseUser> LinkWithCredentialAsync(Credential credential)
        {
            if (Providers.Contains(credential.Provider))
                return Task.FromException<FirebaseUser>(new FirebaseException((int)AuthError.ProviderAlreadyLinked, "User has already been linked to the given provider."));
            if (Auth.ByCredential.TryGetValue(credential.Key, out FirebaseUser other) && other != this)
                return Task.FromException<FirebaseUser>(new FirebaseException((int)AuthError.CredentialAlreadyInUse, "This credential is already associated with a different user account."));
            Auth.ByCredential[credential.Key] = this;
            Providers.Add(credential.Provider);
            return Task.FromResult(this);
        }
    }

    public sealed class FirebaseAuth
    {
        static readonly Dictionary<FirebaseApp, FirebaseAuth> auths = new Dictionary<FirebaseApp, FirebaseAuth>();
        internal readonly Dictionary<string, FirebaseUser> ByCredential = new Dictionary<string, FirebaseUser>();
        readonly Dictionary<string, (string Password, FirebaseUser User)> byEmail = new Dictionary<string, (string, FirebaseUser)>();

        public static FirebaseAuth GetAuth(FirebaseApp app)
        {
            lock (auths)
            {
                if (!auths.TryGetValue(app, out FirebaseAuth auth)) auths[app] = auth = new FirebaseAuth();
                return auth;
            }
        }

        public event EventHandler StateChanged;
        public FirebaseUser CurrentUser { get; private set; }

        FirebaseUser SignIn(FirebaseUser user)
        {
            if (user != null && user != CurrentUser)
            {
                CurrentUser = user;
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
            return user;
        }

        public Task<FirebaseUser> SignInAnonymouslyAsync() => Task.FromResult(SignIn(new FirebaseUser(this, null)));

        public Task<FirebaseUser> CreateUserWithEmailAndPasswordAsync(string email, string password)
        {
            // Here any non-empty address and password are accepted. Firebase also rejects a
            // malformed address or a password shorter than six characters. It reports each
            // failure, including an address already in use, by faulting the task with a
            // FirebaseException rather than completing with null.
            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password) || byEmail.ContainsKey(email))
            {
                UnityEngine.Debug.LogWarning("FirebaseAuth: the e-mail address is empty or already in use.");
                return Task.FromResult<FirebaseUser>(null);
            }
            FirebaseUser user = new FirebaseUser(this, null);
            user.Providers.Add("password");
            byEmail[email] = (password, user);
            return Task.FromResult(SignIn(user));
        }

        public Task<FirebaseUser> SignInWithEmailAndPasswordAsync(string email, string password)
        {
            // In this stub a wrong address or password only logs a warning and completes with a
            // null user, whereas Firebase faults the task with a FirebaseException.
            if (email == null || !byEmail.TryGetValue(email, out var account) || account.Password != password)
            {
                UnityEngine.Debug.LogWarning("FirebaseAuth: the e-mail address or the password is wrong.");
                return Task.FromResult<FirebaseUser>(null);
            }
            return Task.FromResult(SignIn(account.User));
        }

        public Task<FirebaseUser> SignInWithCredentialAsync(Credential credential)
        {
            if (credential == null || string.IsNullOrEmpty(credential.Token))
            {
                UnityEngine.Debug.LogWarning("FirebaseAuth: the credential is empty.");
                return Task.FromResult<FirebaseUser>(null);
            }
            if (!ByCredential.TryGetValue(credential.Key, out FirebaseUser user))
            {
                user = new FirebaseUser(this, credential.Provider == "playgames.google.com" && UnityEngine.Social.localUser.authenticated ? UnityEngine.Social.localUser.userName : null);
                user.Providers.Add(credential.Provider);
                ByCredential[credential.Key] = user;
            }
            return Task.FromResult(SignIn(user));
        }

        public void SignOut()
        {
            if (CurrentUser == null) return;
            CurrentUser = null;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }

        // For tests: signs out and forgets every account, as on a new device with new users.
        public void ForgetUsers()
        {
            SignOut();
            ByCredential.Clear();
            byEmail.Clear();
        }
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string Name;
        internal readonly object Value;
        public Parameter(string parameterName, string parameterValue) { Name = parameterName; Value = parameterValue; }
        public Parameter(string parameterName, double parameterValue) { Name = parameterName; Value = parameterValue; }
        public override string ToString() => Name + "=" + Value;
    }

    public static class FirebaseAnalytics
    {
        public const string EventEcommercePurchase = "ecommerce_purchase", EventLogin = "login", EventSignUp = "sign_up",
            EventTutorialBegin = "tutorial_begin", EventTutorialComplete = "tutorial_complete", ParameterCurrency = "currency",
            ParameterItemId = "item_id", ParameterTransactionId = "transaction_id", UserPropertySignUpMethod = "sign_up_method";

        public static void LogEvent(string name) => LogEvent(name, new Parameter[0]);
        public static void LogEvent(string name, string parameterName, string parameterValue) => LogEvent(name, new Parameter(parameterName, parameterValue));
        public static void LogEvent(string name, string parameterName, int parameterValue) => LogEvent(name, new Parameter(parameterName, parameterValue));
        /// <summary>
        /// Events and their parameters are only written to the Unity log here; unlike the Firebase
        /// SDK, nothing is sent to Google Analytics.
        /// </summary>
        public static void LogEvent(string name, params Parameter[] parameters) =>
            UnityEngine.Debug.Log("[Analytics] " + name + (parameters.Length > 0 ? " " + string.Join(", ", parameters) : string.Empty));
        /// <summary>
        /// The screen is likewise only logged; no screen_view is recorded as it would be with
        /// Firebase.
        /// </summary>
        public static void SetCurrentScreen(string screenName, string screenClass) => UnityEngine.Debug.Log("[Analytics] screen " + screenName + " (" + screenClass + ")");
    }
}
