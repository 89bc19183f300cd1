/*
 * Signs the player in to Firebase Auth through Google Play Games, Facebook, an anonymous account
 * or email and password, and records the chosen kind in the game's configuration. It is a Unity
 * singleton: Awake keeps the first instance alive across scenes and runs Initialize, which
 * subscribes to Firebase auth state changes and sets up Play Games and the Facebook SDK. Platform
 * login must come before the matching Firebase step: ActivateSocialPlatform before any Play Games
 * sign-in, and AuthorizeFacebook (directly or through AuthenticatePrepare) before
 * SigninFirebaseFacebook or LinkWithFacebook. Successful Firebase sign-ins go through
 * SaveFirebaseAuthorized, which stores the kind via GameManager, and outcomes reach callers
 * through the OnDoItAuthenticated callback.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Firebase;
using Firebase.Analytics;
using Firebase.Auth;
using Facebook.Unity;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GalroVan.HoverKing.Backends.Protocols.Games;

namespace GalroVan.HoverKing.Backends
{
    public class AuthorizationServices : MonoBehaviour
    {
        private bool m_bUseGameCenterOrGPGS = false;
        public bool IsUsedGameCenterOrGPGS
        {
            get { return m_bUseGameCenterOrGPGS; }
            set { m_bUseGameCenterOrGPGS = value; }
        }

        #region Attributes
        /// <summary>
        /// session configuation
        /// </summary>
        const string m_ClientConfigurationFile = "ClientConfiguration.json";

        /// <summary>
        /// singleton instance
        /// </summary>
        static AuthorizationServices instance = null;

        /// <summary>
        /// singleton instance
        /// </summary>
        public static AuthorizationServices Instance { get { return instance; } }

        /// <summary>
        /// firebase user
        /// </summary>
        FirebaseUser firebaseUser;

        /// <summary>
        /// firebase user
        /// </summary>
        public FirebaseUser FirebaseUser { get { return firebaseUser; } }

        /// <summary>
        /// firebase authorization method.
        /// </summary>
        FirebaseAuth auth;
        
        /// <summary>
        /// Callback shape for every sign-in step. A true result does not always carry an empty
        /// message: some paths pass true with text such as "already loggined." or "Prefare is not
        /// implementation.", so callers should branch on bSuccess only.
        /// </summary>
        public delegate void OnDoItAuthenticated(bool bSuccess, string errorMessage);
        #endregion

        #region Unity Event Functions
        /// <summary>
        /// The first instance becomes the singleton, survives scene loads and initializes the SDKs.
        /// Any later copy destroys its own GameObject, so StateChanged is subscribed and the SDKs
        /// are initialized only once.
        /// </summary>
        private void Awake()
        {
            if (instance == null)
            {
                Debug.Log("AuthorizationService is awaked.");
                instance = this;
                DontDestroyOnLoad(this.gameObject);
                Initialize();
            }
            else
            {
                GameObject.Destroy(this.gameObject);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// start initialized default platform.
        /// </summary>
        /// <returns></returns>
        public void ActivateSocialPlatform(OnDoItAuthenticated onDoItAuthenticated)
        {
            // Authenticates through whatever Social.Active is; after Initialize_PlayGames has
            // called PlayGamesPlatform.Activate, that is Play Games. The analytics event is logged
            // whether or not authentication succeeded.
            Social.localUser.Authenticate((bool bSuccess, string error) =>
            {
                Debug.Log(string.Format("AuthorizationServices, Success : {0}, message : {1}",bSuccess, error));
                FirebaseAnalytics.LogEvent("social_authenticate", new Parameter("Platform", "GooglePlayGames"));
                onDoItAuthenticated?.Invoke(bSuccess, error);
            });
        }

        /// <summary>
        /// prepare to authenticate server.
        /// </summary>
        public void AuthenticatePrepare(OnDoItAuthenticated onDoItAuthenticated)
        {
            // Only a Facebook configuration needs a platform login before the Firebase step. A
            // missing configuration or any other kind is reported as success, so the caller moves
            // on to AuthenticateFirebase.
            ClientConfiguration configuration = GameManager.Instance.LoadConfiguration();
            if (configuration == null)
            {
                onDoItAuthenticated?.Invoke(true, "Prefare is not implementation.");
                return;
            }
            
            if (configuration.Authorization == AuthorizationKind.Facebook)
            {
                AuthorizeFacebook((bool bSuccess, string error) =>
                {
                    onDoItAuthenticated?.Invoke(bSuccess, error);
                });
            }
            else
            {
                onDoItAuthenticated?.Invoke(true, "Prefare is not implementation.");
            }
        }

        /// <summary>
        /// request authenticate to firebase.
        /// </summary>
        /// <param name="onAuthenticated"></param>
        /// <returns></returns>
        public async void AuthenticateFirebase(OnDoItAuthenticated onDoItAuthenticated)
        {
            Debug.Log("AuthorizationServices, AuthenticateFirebase.");
            // A user already restored or signed in short-circuits with success. Because the method
            // is async void, the caller cannot await it and learns the outcome only through the
            // callback.
            if (IsLogginedFirebase() == true)
            {
                onDoItAuthenticated?.Invoke(true, string.Empty);
                return;
            }

            bool bSuccess = false;
            ClientConfiguration configuration = GameManager.Instance.LoadConfiguration();
            if(configuration == null)
            {
                Debug.LogError("AuthorizationServices, configuration message is error.");
            }

            // Only Facebook, Anonymous and PlayGames pick a route here. Any other kind, or no
            // configuration, leaves bSuccess false and goes to the Play Games attempt below.
            bool bReported = false;
            // The wrapper records whether the chosen route already invoked the callback, so the
            // fallback below does not report a second time. For example, with Facebook configured
            // but not logged in, SigninFirebaseFacebook reports false and the fallback is skipped.
            // If instead SignInWithCredentialAsync yields null, nothing is reported and Play Games
            // is tried.
            OnDoItAuthenticated onReported = (bool bResult, string error) => { bReported = true; onDoItAuthenticated?.Invoke(bResult, error); };
            switch (configuration?.Authorization)
            {
                case AuthorizationKind.Facebook:
                    bSuccess = await SigninFirebaseFacebook(onReported);
                    break;

                case AuthorizationKind.Anonymous:
                case AuthorizationKind.PlayGames:
                    bSuccess = await DoItFirebase(onReported);
                    break;
            }

            // When the chosen method fails without reporting, Play Games sign-in is tried. For
            // Anonymous and PlayGames this is a second attempt through the same path.
            if (bSuccess == false && bReported == false)
            {
                // Gets the original callback, so the outcome of this last attempt reaches the
                // caller directly. Its bool result is not used.
                await DoItFirebase(onDoItAuthenticated);
            }
        }

        /// <summary>
        /// request authenticate to firebase.
        /// </summary>
        /// <param name="onAuthenticated"></param>
        /// <returns></returns>
        async Task<bool> DoItFirebase(OnDoItAuthenticated onDoItAuthenticated)
        {
            // Both the Anonymous and PlayGames kinds reach this method from AuthenticateFirebase.
            // It signs in only through Play Games, never through SigninFirebaseAnonymous.
            Debug.Log("AuthorizationServices, DoItFirebase. SigninFirebasePlayGames");
            if (await SigninFirebasePlayGames(onDoItAuthenticated) == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// firebase authenticated with email
        /// </summary>
        /// <param name="email"></param>
        /// <param name="password"></param>
        /// <param name="onDoItAuthenticated"></param>
        /// <returns></returns>
        public async Task<bool> AuthenticateEmail(string email, string password, bool bCreate, OnDoItAuthenticated onDoItAuthenticated)
        {
            // An existing Firebase user counts as success whatever email and password were passed
            // in, and nothing else is checked.
            if(IsLogginedFirebase() == true)
            {
                Debug.Log(string.Format("AuthorizationServices, Firebase is logged in. Provider : {0}, Id : {1}", auth.CurrentUser.ProviderId, auth.CurrentUser.UserId));
                onDoItAuthenticated?.Invoke(true, string.Empty);
                return true;
            }
            Debug.Log($"AuthorizationServices, AuthenticateEmail, Email : {email}, bCreate : {bCreate}");

            FirebaseUser user = null;
            // bCreate chooses between registering a new account and signing in to an existing one.
            // Each path logs its own analytics event, with "Editor" as the method.
            if (bCreate == true)
            {
                FirebaseAuth firebaseAuth = GetAuth();
                user = await firebaseAuth.CreateUserWithEmailAndPasswordAsync(email, password);
                if (user != null)
                {
                    FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventSignUp, FirebaseAnalytics.UserPropertySignUpMethod, "Editor");
                }
                else
                {
                    Debug.LogError("AuthorizationServices, CreateUserWithEmailAndPasswordAsync is failed.");
                }
            }
            else
            {
                FirebaseAuth firebaseAuth = GetAuth();
                user = await firebaseAuth.SignInWithEmailAndPasswordAsync(email, password);
                if(user != null)
                {
                    FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin, FirebaseAnalytics.UserPropertySignUpMethod, "Editor");
                }
                else
                {
                    Debug.LogError("AuthorizationServices, SignInWithEmailAndPasswordAsync is failed.");
                }
            }
            
            // A null user makes SaveFirebaseAuthorized report false through the callback. The Task
            // result is true on every path that gets here, so the callback is the place to check
            // the outcome. The email route saves DefaultAuthorizationKind.
            SaveFirebaseAuthorized(user, AuthorizationKind.DefaultAuthorizationKind, onDoItAuthenticated);
            return true;
        }

        /// <summary>
        /// request firebase access token.
        /// </summary>
        /// <returns></returns>
        public async Task<string> RequestFirebaseAccessToken()
        {
            // Reads the user fresh from FirebaseAuth rather than from the cached firebaseUser
            // field.
            var firebaseUser = GetAuth().CurrentUser;
            if(firebaseUser == null)
            {
                Debug.LogError("AuthorizationService, Firebase is not logged in.");
                // No token: the server refuses the request, so its caller hears of the failure.
                return string.Empty;
            }

            // Passing false to TokenAsync lets Firebase return its cached ID token unless that
            // token has expired.
            return await firebaseUser.TokenAsync(false);
        }

        /// <summary>
        /// saved firebase authorized info.
        /// </summary>
        /// <param name="firebaseUser"></param>
        void SaveFirebaseAuthorized(FirebaseUser firebaseUser, AuthorizationKind kind, OnDoItAuthenticated onDoItAuthenticated)
        {
            // Without a user, nothing is saved and the callback reports failure.
            if (firebaseUser == null)
            {
                Debug.LogError("AuthorizationServiecs, firebase is not available.");
                onDoItAuthenticated?.Invoke(false, "not connected firebase.");
                return;
            }

            // Persists the kind so that later calls to AuthenticateFirebase and LinkWithFacebook,
            // which branch on the loaded configuration's Authorization, follow the route that last
            // succeeded.
            GameManager.Instance.SetAuthorizationKind(kind);
            GameManager.Instance.SaveConfiguration();

            onDoItAuthenticated?.Invoke(true, string.Empty);
        }

        /// <summary>
        /// check to playgames loggined.
        /// </summary>
        /// <returns></returns>
        public bool IsLogginedPlayGames()
        {
            // Reflects Play Games state only once Initialize_PlayGames has activated it as the
            // Social platform.
            return Social.localUser.authenticated;
        }

        /// <summary>
        /// check to facebook loggined
        /// </summary>
        /// <returns></returns>
        public bool IsLogginedFacebook()
        {
            return FB.IsLoggedIn;
        }

        /// <summary>
        /// request authenticate facebook account
        /// </summary>
        public void AuthorizeFacebook(OnDoItAuthenticated onDoItAuthenticated)
        {
            // Read permissions requested at Facebook login.
            List<string> permissions = new List<string>() {
                "public_profile",
                "email"
            };
            
            Debug.Log(string.Format("[AuthorizationService] FB is Loggined : {0}", FB.IsLoggedIn));
            // FB.Init completes asynchronously in Initialize_Facebook, so a call made before its
            // callback has run fails here.
            if (FB.IsInitialized == false)
            {
                onDoItAuthenticated?.Invoke(false, "Facebook is not initialized.");
                return;
            }

            // already loogined.
            if (FB.IsLoggedIn == true)
            {
                onDoItAuthenticated?.Invoke(true, string.Empty);
                return;
            }

            // request authenticate
            FB.LogInWithReadPermissions(permissions, (ILoginResult result) =>
            {
                // A result without an error can still leave the SDK logged out, so login state and
                // then the access token are checked separately before success is reported.
                if (result.Error != null)
                {
                    Debug.LogError(string.Format("AuthorizationServices, Facebook Login failed. Error : {0}", result.Error));
                    onDoItAuthenticated?.Invoke(false, result.Error);
                    return;
                }

                if (FB.IsLoggedIn == false)
                {
                    Debug.LogError(string.Format("AuthorizationServices, Facebook Login failed. Error : {0}", result.Error));
                    onDoItAuthenticated?.Invoke(false, "FB.IsLoggedIn is failed.");
                    return;
                }

                // This token is what SigninFirebaseFacebook and LinkWithFacebook later read
                // through AccessToken.CurrentAccessToken.
                AccessToken token = AccessToken.CurrentAccessToken;
                if (token == null)
                {
                    Debug.LogError(string.Format("AuthorizationServices, Facebook Login failed. Error : {0}", result.Error));
                    onDoItAuthenticated?.Invoke(false, "FB.IsLoggedIn is failed.");
                    return;
                }

                FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin, new Parameter("Platform", "Facebook"));
                Debug.Log(string.Format("AuthorizationServices, Facebook Logined, Expired Datetime : {0}", token.ExpirationTime));
                onDoItAuthenticated?.Invoke(true, string.Empty);
                return;
            });
        }

        /// <summary>
        /// request session out
        /// </summary>
        public void UnAuthorizeFacebook()
        {
            Debug.Log("AuthorizationServices, Facebook LogOut.");
            // Ends only the Facebook session. The Firebase user stays signed in until
            // SignOutFirebase is called.
            FB.LogOut();
        }
        #endregion

        #region Firebase Methods
        /// <summary>
        /// Gets the firebase auth.
        /// </summary>
        /// <returns>The auth.</returns>
        public FirebaseAuth GetAuth()
        {
            // Most methods call this each time they need Firebase Auth. Only Initialize stores it
            // in the auth field, for AuthStateChanged.
            return FirebaseAuth.GetAuth(Firebase.FirebaseApp.DefaultInstance);
        }

        /// <summary>
        /// register firebase display name.
        /// </summary>
        public void RegisterDisplayName(string name)
        {
            // Requires a signed-in user, since CurrentUser is dereferenced directly. An existing
            // display name is never overwritten. The profile update is not awaited, so its
            // completion and any failure go unobserved here.
            if (string.IsNullOrEmpty(GetAuth().CurrentUser.DisplayName) == true)
            {
                UserProfile profile = new UserProfile();
                profile.DisplayName = name;

                GetAuth().CurrentUser.UpdateUserProfileAsync(profile);
            }
        }

        /// <summary>
        /// request firebase logout.
        /// </summary>
        public bool SignOutFirebase()
        {
            // This local variable hides the field of the same name. After sign-out, the
            // StateChanged subscription runs AuthStateChanged, which clears the cached
            // firebaseUser.
            FirebaseAuth auth = GetAuth();
            if(auth == null)
            {
                Debug.Log("AuthorizationServices, Firebase is logged out failed.");
                return false;
            }

            Debug.Log("AuthorizationServices, Firebase is logged out.");
            auth.SignOut();
            return true;
        }

        /// <summary>
        /// check to firebase logined.
        /// </summary>
        /// <returns></returns>
        public bool IsLogginedFirebase()
        {
            var auth = GetAuth();
            return null != auth.CurrentUser;
        }

        /// <summary>
        /// request firebase logged-in.
        /// </summary>
        /// <returns></returns>
        public async Task<bool> SigninFirebasePlayGames(OnDoItAuthenticated onDoItAuthenticated)
        {
            Debug.Log("AuthorizationServices, request SigninFirebasePlayGames.");
            // Reports success through the callback yet yields false, so DoItFirebase also returns
            // false. In AuthenticateFirebase the fallback is still skipped, because the callback
            // has already marked the result as reported.
            if (IsLogginedFirebase() == true)
            {
                Debug.Log("AuthorizationServices, Already firebase is loggined.");
                onDoItAuthenticated?.Invoke(true, "already loggined.");
                return await Task.Run(() =>
                {
                    return false;
                });
            }

            // The Play Games user must already be authenticated, normally by
            // ActivateSocialPlatform.
            if (IsLogginedPlayGames() == false)
            {
                Debug.LogError("AuthorizationServices, PlayGames is not loggedin.");
                onDoItAuthenticated?.Invoke(false, "PlayGames is not loggined.");
                return false;
            }
            
            // Exchanges the Play Games server auth code for a Firebase credential. The code is
            // available because Initialize_PlayGames requested one in the client configuration.
            Credential credential = PlayGamesAuthProvider.GetCredential(PlayGamesPlatform.Instance.GetServerAuthCode());
            var auth = GetAuth();
            var firebaseUser = await auth.SignInWithCredentialAsync(credential);
            // Failure here invokes no callback, so in AuthenticateFirebase the fallback runs and
            // tries Play Games a second time.
            if (firebaseUser == null)
            {
                Debug.LogError("AuthorizationServices, SignWithCredential Request, PlayGames failed.");
                return false;
            }

            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin, "firebase", "googleplaygames");
            SaveFirebaseAuthorized(firebaseUser, AuthorizationKind.PlayGames, onDoItAuthenticated);
            return true;
        }

        /// <summary>
        /// request firebase logged-in with anonymous account
        /// </summary>
        /// <returns></returns>
        public async Task<bool> SigninFirebaseAnonymous(OnDoItAuthenticated onDoItAuthenticated)
        {
            Debug.Log("AuthorizationServices, request SigninFirebaseAnonymous.");
            // As with Play Games, an existing user is reported as success while the method returns
            // false.
            if (IsLogginedFirebase() == true)
            {
                onDoItAuthenticated?.Invoke(true, "already loggined.");
                return false;
            }

            FirebaseAuth auth = GetAuth();
            FirebaseUser firebaseUser = await auth.SignInAnonymouslyAsync();
            if (firebaseUser == null)
            {
                Debug.LogError("AuthorizationServices, SignInAnonymouslyAsync Request failed.");
                onDoItAuthenticated?.Invoke(false, "Anonymous failed.");
                return false;
            }

            // The new anonymous account takes the Social platform's user name as its display name.
            // The profile update is awaited before the kind is saved.
            UserProfile profile = new UserProfile();
            profile.DisplayName = Social.localUser.userName;
            await firebaseUser.UpdateUserProfileAsync(profile);
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin, "Platform", "Anonymous");
            SaveFirebaseAuthorized(firebaseUser, AuthorizationKind.Anonymous, onDoItAuthenticated);
            return true;
        }

        /// <summary>
        /// request firebase logged-in with facebook account
        /// </summary>
        /// <returns></returns>
        public async Task<bool> SigninFirebaseFacebook(OnDoItAuthenticated onDoItAuthenticated)
        {
            Debug.Log("AuthorizationServices, request SigninFirebaseFacebook.");
            // Requires a prior Facebook login, because the access token read below exists only
            // after one.
            if (IsLogginedFacebook() == false)
            {
                Debug.LogError("AuthorizationServices, Facebook is not loggedin.");
                onDoItAuthenticated?.Invoke(false, "Facebook is not loggined.");
                return false;
            }

            Debug.Log("AuthorizationServices, SignWithCredential Request, Facebook");
            Credential credential = FacebookAuthProvider.GetCredential(AccessToken.CurrentAccessToken.TokenString);
            FirebaseAuth auth = GetAuth();
            FirebaseUser user = await auth.SignInWithCredentialAsync(credential);
            // Failure here invokes no callback, so in AuthenticateFirebase the fallback moves on
            // to Play Games.
            if (user == null)
            {
                Debug.LogError("AuthorizationServices, SignInWithCredentialAsync failed.");
                return false;
            }

            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin, "firebase", "facebook");
            SaveFirebaseAuthorized(user, AuthorizationKind.Facebook, onDoItAuthenticated);
            return true;
        }

        /// <summary>
        /// request linked facebook account on firebase
        /// </summary>
        /// <returns></returns>
        public async Task<bool> LinkWithFacebook(OnDoItAuthenticated onDoItAuthenticated)
        {
            // Attaches Facebook to the signed-in Firebase account, so that account keeps its user
            // and gains the Facebook provider. The account must be signed in, have a loaded
            // configuration and not already be saved as Facebook.
            if(IsLogginedFirebase() == false)
            {
                Debug.LogError("AuthorizationServices, Firebase user is not loggedin.");
                onDoItAuthenticated?.Invoke(false, "not loggined.");
                return false;
            }

            ClientConfiguration configuration = GameManager.Instance.LoadConfiguration();
            if (configuration == null)
            {
                Debug.LogError("AuthorizationServices, configuration is not set.");
                onDoItAuthenticated?.Invoke(false, "message failed.");
                return false;
            }

            if (configuration.Authorization == AuthorizationKind.Facebook)
            {
                Debug.LogError("AuthorizationServices, Authorization is already facebook.");
                onDoItAuthenticated?.Invoke(false, "already facebook.");
                return false;
            }

            // Requires a current Facebook access token, because CurrentAccessToken is dereferenced
            // without a check.
            Credential credential = FacebookAuthProvider.GetCredential(AccessToken.CurrentAccessToken.TokenString);
            try
            {
                FirebaseUser user = GetAuth().CurrentUser;
                if (user == null)
                {
                    onDoItAuthenticated?.Invoke(false, "invalid argements.");
                    return false;
                }

                user = await user.LinkWithCredentialAsync(credential);
                FirebaseAnalytics.LogEvent("link_facebook", new Parameter("before", configuration.Authorization.ToString()));
                Debug.Log("AuthorizationServices, LinkWithCredentialAsync Success, Facebook");

                SaveFirebaseAuthorized(user, AuthorizationKind.Facebook, onDoItAuthenticated);
            }
            catch (FirebaseException exception)
            {
                // When the Facebook credential already belongs to another Firebase account, or
                // Facebook is already linked, this switches to signing in with Facebook, so the
                // current user is replaced by the account that owns it. Any other Firebase error
                // is reported with its code.
                if (exception.ErrorCode == (int)AuthError.CredentialAlreadyInUse ||
                    exception.ErrorCode == (int)AuthError.ProviderAlreadyLinked)
                {
                    return await SigninFirebaseFacebook(onDoItAuthenticated);
                }
                Debug.LogError(string.Format("AuthorizationService, Facebook link is error. Error : {0}, Code : {1}", exception.Message, exception.ErrorCode));
                onDoItAuthenticated?.Invoke(false, string.Format("Error Code : {0}", exception.ErrorCode));
                return false;
            }
            return true;
        }
        #endregion

        #region private methods
        public void Initialize()
        {
            // The handler is called once by hand after subscribing, so firebaseUser matches any
            // user Firebase restored at startup before a change event has fired.
            auth = GetAuth();
            auth.StateChanged += AuthStateChanged;
            AuthStateChanged(this, null);

            Initialize_PlayGames();
            Initialize_Facebook();
        }

        private void AuthStateChanged(object sender, System.EventArgs eventArgs)
        {
            // Compares users by reference. If the cache holds user A and the current user is null,
            // signedIn is false, the sign-out is logged with A's id and the cache becomes null. If
            // the cache holds null and the current user is B, signedIn is true and the sign-in is
            // logged.
            if (auth.CurrentUser != firebaseUser)
            {
                bool signedIn = firebaseUser != auth.CurrentUser && auth.CurrentUser != null;
                if (!signedIn && firebaseUser != null)
                {
                    Debug.LogError(string.Format("Signed out, UserID: {0}", firebaseUser.UserId));
                }
                firebaseUser = auth.CurrentUser;
                if (signedIn)
                {
                    Debug.Log(string.Format("Signed in, UserId : {0}", firebaseUser.UserId));
                }
            }
        }

        private void Initialize_PlayGames()
        {
            // The server auth code requested here is what SigninFirebasePlayGames exchanges for a
            // Firebase credential. The false argument does not force a refresh. InitializeInstance
            // must run before Activate, which makes Play Games the Social platform.
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().RequestServerAuthCode(false).RequestIdToken().Build();
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.Activate();
        }

        private void Initialize_Facebook()
        {
            // Skips a second FB.Init when the SDK is already initialized.
            if (FB.IsInitialized == true)
            {
                Debug.LogWarning("AuthorizationServices, Facebook is Initalized.");
                return;
            }

            Debug.Log("AuthorizationServices, Initialize Facebook.");

            FB.Init(() =>
            {
                // ActivateApp is sent only when no Facebook session was restored.
                if (FB.IsInitialized == false)
                {
                    Debug.LogError("AuthorizationServices, Failed to Initialize the Facebook SDK.");
                    return;
                }

                if (FB.IsLoggedIn)
                {
                    Debug.Log("AuthorizationServices, Facebook is already logged in.");
                }
                else
                {
                    Debug.Log("AuthorizationServices, Signal an app activation app event.");
                    FB.ActivateApp();
                }
                return;

            }, (bool isUnityShown) =>
            {
                // unity is not Shown, latch the game.
                // unity is Shown, unlatch the game.
                if (isUnityShown == false)
                {
                    Time.timeScale = 0;
                }
                else
                {
                    Time.timeScale = 1;
                }
                return;
            });
        }
        #endregion
    }
}
