using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;

using Firebase.Auth;

using Facebook.Unity;

using GooglePlayGames;

using GalroVan.HoverKing.Backends;


namespace GalroVan.HoverKing.Developments
{
    /// <summary>
    ///  Authorize for scocial platform
    /// </summary>
    public class AuthenticationControl : MonoBehaviour
    {
        [Header("Google Play Games")]
        [SerializeField] private Button signInBtn;
        [SerializeField] private Button achivementBtn;
        [SerializeField] private Button leaderboardBtn;

        [Header("Firebases")]
        [SerializeField] private Button anonymousBtn;
        [SerializeField] private Button btnFacebook;
        [SerializeField] private Button btnFirebaseSignOut;
        [SerializeField] private Button btnEmail;
        [SerializeField] private Button btnPlayGames;

        [Header("Facebook")]
        [SerializeField] private Button facebookSignInBtn;
        [SerializeField] private Button facebookSignOut;

        [Header("Results")]
        [SerializeField] private Text txtSocialPlatform;
        [SerializeField] private Text txtFacebook;
        [SerializeField] private Text txtFirebase;
        [SerializeField] private Text txtAuthenticated;
        [SerializeField] private Text txtStatus;

#if DEVELOPMENT_BUILD || UNITY_EDITOR

        [Header("Versions")]
        [SerializeField] private Text txtVersion;

#endif
        [Header("Email")]
        [SerializeField] private GameObject pnEmail;

        private string email = string.Empty;
        private string password = string.Empty;


        // ///////////////////////////////////////////////////////////////////////////////
        // MonoBehaviour

        // Start is called before the first frame update
        private void Start()
        {
            AuthorizationServices.Instance.Initialize();

            signInBtn.onClick.AddListener(OnClicked_SignIn);

            achivementBtn.onClick.AddListener(OnClicked_Achivement);
            leaderboardBtn.onClick.AddListener(OnClicked_Leaderboard);

            facebookSignInBtn.onClick.AddListener(OnClicked_Facebook);
            facebookSignOut.onClick.AddListener(OnClicked_FacebookOut);

            btnFacebook.onClick.AddListener(OnClicked_FirebaseFacebook);
            anonymousBtn.onClick.AddListener(OnClicked_FirebaseAnonymous);
            btnFirebaseSignOut.onClick.AddListener(OnClicked_FirebaseSignOut);

            btnEmail.onClick.AddListener(() =>
            {
                pnEmail.SetActive(true);
            });
            btnPlayGames.onClick.AddListener(OnClicked_PlayGames);

#if DEVELOPMENT_BUILD || UNITY_EDITOR
            txtVersion.text = Application.version;
#endif
        }

        private async void OnClicked_PlayGames()
        {
            await AuthorizationServices.Instance.SigninFirebasePlayGames(
                (bSuccess, error) =>
                {
                    if (bSuccess)
                        Debug.Log("Development, AuthenticationControl, Firebase to PlayGames success.");
                    else
                        Debug.LogError("Development, AuthenticationControl, Firebase to PlayGames failed. Error : " + error);

                    txtStatus.text = string.Format("PlayGames. Success : {0}, Error : {1}", bSuccess, error);
                });
        }

        public void OnEndEdit_Email(string value)
        {
            email = value;
        }

        public void OnEndEdit_Password(string value)
        {
            password = value;
        }

        public async void OnClicked_Editor_Signin()
        {
            bool bResult = false;

            Debug.Log("AuthenticationControl, OnClickedEmailSignin.");

            bResult = await AuthorizationServices.Instance.AuthenticateEmail(email, password, true, (bSuccess, error) =>
            {
                if (!bSuccess)
                    GameManager.Instance.CreateMessagebox(error, "STR_CONFIRM");

                Debug.Log("GameVersionControl, Authenticate Email Created. bSuccess : " + bSuccess + ", Error : " + error);
            });

            Debug.Log(string.Format("AuthenticationControl, AuthenticateEmail, bCreated : {0}, Success : {1}", true, bResult));
        }

        public async void OnClicked_Editor_Login()
        {
            bool bResult = false;

            Debug.Log("AuthenticationControl, OnClickedEmailLogin.");
            bResult = await AuthorizationServices.Instance.AuthenticateEmail(email, password, false, (bSuccess, error) =>
            {
                Debug.Log("GameVersionControl, Authenticate Email Loggedin. bSuccess : " + bSuccess + ", Error : " + error);
                if (bSuccess)
                    pnEmail.gameObject.SetActive(false);
                else
                    GameManager.Instance.CreateMessagebox(error, "STR_CONFIRM");
            });

            Debug.Log(string.Format("AuthenticationControl, AuthenticateEmail, bCreated : {0}, Success : {1}", false, bResult));
        }

        // Update is called once per frame
        private void Update()
        {
            bool bAuthenticated = Social.localUser.authenticated;
            if (bAuthenticated)
            {
                txtSocialPlatform.text = string.Format("Id : {0}, Name : {1}", Social.localUser.id, Social.localUser.userName);
            }
            else
            {
                txtSocialPlatform.text = "Not authenticated";
            }
            signInBtn.interactable = !bAuthenticated;
            achivementBtn.interactable = bAuthenticated;
            leaderboardBtn.interactable = bAuthenticated;

            bool bFacebookLoggedin = AuthorizationServices.Instance.IsLogginedFacebook();
            if (bFacebookLoggedin)
            {
                txtFacebook.text = string.Format("Id : {0}", AccessToken.CurrentAccessToken.UserId);
            }
            else
            {
                txtFacebook.text = "Not Authenticated.";
            }
            bool bFirebaseLoggedin = false;

            FirebaseAuth auth = AuthorizationServices.Instance.GetAuth();
            FirebaseUser user = auth.CurrentUser;
            if (user != null)
            {
                bFirebaseLoggedin = true;

                txtFirebase.text = string.Format("User ID : {0}, Kind : {1}, Name : {2}", user.UserId, user.ProviderId, user.DisplayName);
            }
            else
                txtFirebase.text = "Not Authenticated.";

            if (!bFirebaseLoggedin)
            {
                anonymousBtn.interactable = true;

                btnPlayGames.interactable = AuthorizationServices.Instance.IsLogginedPlayGames();
                btnFacebook.interactable = AuthorizationServices.Instance.IsLogginedFacebook();
                btnEmail.interactable = true;
            }
            else
            {
                btnFacebook.interactable = false;
                btnPlayGames.interactable = false;
                btnEmail.interactable = false;
                anonymousBtn.interactable = false;

                btnFirebaseSignOut.interactable = true;
            }
            facebookSignInBtn.interactable = !bFacebookLoggedin;
            facebookSignOut.interactable = bFacebookLoggedin;

            btnFirebaseSignOut.interactable = bFirebaseLoggedin;

            if (AuthorizationServices.Instance.IsLogginedFirebase())
            {
                txtAuthenticated.text = AuthorizationServices.Instance.FirebaseUser.DisplayName;
            }
            else
            {
                txtAuthenticated.text = "Not Authenticated.";
            }
        }

        public void OnClicked_DevelopmentMainMenu()
        {
            SceneManager.LoadScene(DevelopmentMainMenuControl.SceneMainMenu);
        }



        // ///////////////////////////////////////////////////////////////////////////////
        // Social platform

        /// <summary>
        ///  login social platform
        /// </summary>
        private void OnClicked_SignIn()
        {
            AuthorizationServices.Instance.ActivateSocialPlatform(OnDoItAuthenticated);
        }

        private void OnClicked_Achivement()
        {
            Social.ShowAchievementsUI();
        }

        private void OnClicked_Leaderboard()
        {
            Social.ShowLeaderboardUI();
        }

        /// <summary>
        ///   Success to social platform login.
        /// </summary>
        private void OnDoItAuthenticated(bool bSuccess, string errormessage)
        {
            if (bSuccess)
            {
                Debug.Log(string.Format("ServerCode : {0}", string.IsNullOrEmpty(PlayGamesPlatform.Instance.GetServerAuthCode()) ? "none" : "received"));
                Debug.Log(string.Format("Id Token : {0}", string.IsNullOrEmpty(PlayGamesPlatform.Instance.GetIdToken()) ? "none" : "received"));
            }
        }

        private async void OnClicked_FirebaseAnonymous()
        {
            await AuthorizationServices.Instance.SigninFirebaseAnonymous((bSuccess, errormessage) =>
            {
                if (bSuccess)
                    Debug.Log("Development, AuthenticationControl, Firebase to Anonymouse success.");
                else
                    Debug.LogError("Development, AuthenticationControl, Firebase to Anonymous failed. Error : " + errormessage);

                txtStatus.text = string.Format("Anonymous. Success : {0}, Error : {1}", bSuccess, errormessage);
            });
        }

        private async void OnClicked_FirebaseFacebook()
        {
            if (AuthorizationServices.Instance.IsLogginedFacebook() == false)
            {
                txtStatus.text = "Facebook is not connected.";

                return;
            }

            await AuthorizationServices.Instance.SigninFirebaseFacebook((bSuccess, errormessage) =>
            {
                if (bSuccess)
                    Debug.Log("Development, AuthenticationControl, Firebase to Facebook success.");
                else
                    Debug.LogError("Development, AuthenticationControl, Firebase to Facebook failed. Error : " + errormessage);

                txtStatus.text = string.Format("Facebook. Success : {0}, Error : {1}", bSuccess, errormessage);
            });
        }

        private async void OnClicked_FirebasePlayGames()
        {
            await AuthorizationServices.Instance.SigninFirebasePlayGames((bSuccess, errormessage) =>
            {
                if (bSuccess)
                    Debug.Log("Development, AuthenticationControl, Firebase to PlayGames success.");
                else
                    Debug.LogError("Development, AuthenticationControl, Firebase to PlayGames failed. Error : " + errormessage);

                txtStatus.text = string.Format("PlayGames. Success : {0}, Error : {1}", bSuccess, errormessage);
            });
        }

        private void OnClicked_FirebaseSignOut()
        {
            AuthorizationServices.Instance.SignOutFirebase();
        }



        // ///////////////////////////////////////////////////////////////////////////////
        // Facebook

        private void OnClicked_Facebook()
        {
            AuthorizationServices.Instance.AuthorizeFacebook((bSuccess, error) =>
                txtStatus.text = string.Format("Facebook was authenticate. Success : {0}, Error : {1}", bSuccess, error));
        }

        private void OnClicked_FacebookOut()
        {
            AuthorizationServices.Instance.UnAuthorizeFacebook();
        }



    }

}
