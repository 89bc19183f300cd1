/*
 * Runs the splash scene's startup. It fades a background image in, then steps through sign-in in a
 * fixed order: localization, in-app purchase setup, social platform, a service-status request,
 * authentication preparation, Firebase sign-in, and a bearer request followed by a wallet fetch.
 * After that it fades out and picks the next scene from the gamer's tutorial status. Each
 * asynchronous step is started with a Request value, and CheckNextScene then waits in CheckProcess
 * until a callback moves m_Process to that step's Complated value. The position of m_Process in
 * the enum also drives the progress bar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Firebase;
using GalroVan.HoverKing.Backends;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Scenes;
using GalroVan.HoverKing.UserInterfaces;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Firebase.Analytics;

namespace GalroVan.HoverKing
{
    public class GameVersionControl : SceneControl
    {
        /// <summary>
        /// Declaration order is relied on. CheckProcess compares values with &lt;, and
        /// SetAuthorizationProcess divides a value's position by AuthorizationMax (13). Inserting
        /// or reordering members changes both the waits and the bar fractions.
        /// </summary>
        private enum AuthorizationProcessKind
        {
            DefaultAuthorizationKind,
            AuthorizationInitialize,
            SocialPlatformRequest,
            SocialPlatformComplated,
            HurbbleRequest,
            HurbbleComplated,
            AuthorizationRequest,
            AuthorizationComplated,
            AuthorizationFirebaseRequest,
            AuthorizationFirebaseComplated,
            AuthorizationCosmosRequest,
            AuthorizationCosmosComplated,
            AuthorizationDone,
            AuthorizationMax
        }

        [SerializeField] private LocalizeText m_ProgressLocalize = null;
        [SerializeField] private Text m_GameVersionText = null;

        [SerializeField]
        private AuthorizationServices m_AuthorizationServices = null;

        [SerializeField]
        private ProgressBar m_ProgressBar = null;

        /// <summary>
        /// The inspector range keeps this divisor between 0.5 and 2 seconds, so the fade-in never
        /// divides by zero.
        /// </summary>
        [RangeAttribute(.5f, 2.0f)]
        [SerializeField]
        private float m_AppearSeconds = 2.0f;

        [RangeAttribute(.5f, 2.0f)]
        [SerializeField]
        private float m_DisAppearSeconds = 1.0f;

        [Header("Email & Password for Editor")]
        [SerializeField]
        private CanvasRenderer canvasEmails = null;

        [SerializeField]
        private Button btnEmailSignin = null;

        [SerializeField]
        private Button btnEmailLogin = null;

        [Space]
        [Header("Splash Background")]
        [SerializeField]
        private Image m_SplashBackground = null;

        /// <summary>
        /// Elapsed-time counter shared by both fades. DoItDisAppear resets it to 0 before counting
        /// down.
        /// </summary>
        private float m_Seconds = 0f;
        /// <summary>
        /// Holds the running fade-in enumerator so DoItDisAppear can stop that same instance.
        /// </summary>
        private IEnumerator m_Appear;
        /// <summary>
        /// Working copy of the background color. Color is a struct, so its alpha is changed here
        /// and then written back to the image on every frame.
        /// </summary>
        private Color m_SplashImageColor;
        /// <summary>
        /// Starts at AuthorizationInitialize (1). The bar is not touched until the first
        /// SetAuthorizationProcess call.
        /// </summary>
        private AuthorizationProcessKind m_Process = AuthorizationProcessKind.AuthorizationInitialize;

        protected override void DoStart()
        {
            FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
            {
            });

            //stdout off
            Debug.unityLogger.logEnabled = false;

            // Reports the active scene's name to Firebase Analytics as the current screen, with
            // this class name as the screen class.
            FirebaseAnalytics.SetCurrentScreen(SceneManager.GetActiveScene().name, "GameVersionControl");

            Debug.Log(string.Format("GameVersionControl, Socket is OSSupportsIPv6 : {0}, OSSupportsIPv4 : {1}", 
                System.Net.Sockets.Socket.OSSupportsIPv6, System.Net.Sockets.Socket.OSSupportsIPv4));

            canvasEmails.gameObject.SetActive(false);
            m_AuthorizationServices = AuthorizationServices.Instance;
            // Captured before the fade-in starts, because DoItAppear overwrites the image color
            // from this copy on every frame.
            m_SplashImageColor = m_SplashBackground.color;

            m_GameVersionText.text = "Client : " + Application.version;

            // Assigning inside the call keeps a reference to the exact enumerator that is running,
            // which StopCoroutine needs later.
            StartCoroutine(m_Appear = DoItAppear());

            // Runs at the same time as the fade-in, so sign-in does not wait for the splash to
            // appear.
            StartCoroutine(CheckNextScene());
        }

        private void SetProgressLocalize(string localizationName)
        {
            // The progress label is optional, so labels are skipped when it is unassigned.
            if (null != m_ProgressLocalize)
            {
                m_ProgressLocalize.SetName(localizationName);
            }
        }

        private IEnumerator CheckNextScene()
        {
            // Polls once per physics step until localization has loaded, since the labels and the
            // message box text below look strings up through it.
            while (GameAssetsManager.Instance.GetLocalize().IsLoaded == false)
            {
                yield return new WaitForFixedUpdate();
            }
            
            SetProgressLocalize("DES_FIND_PLANETS");


            // Sign-in waits for the in-app purchase controller's initialization coroutine to
            // finish.
            yield return StartCoroutine(GameManager.Instance.IAPController.DoItInitalize());

            SetProgressLocalize("DES_AUTH_GAMECENTER");
            SetProgressLocalize("DES_AUTH_GOOGLEPLAYGAMESERVICE");
            // The Request value is set before the service call. A callback that completes
            // synchronously then moves m_Process to Complated instead of being overwritten back to
            // Request.
            SetAuthorizationProcess(AuthorizationProcessKind.SocialPlatformRequest);
            m_AuthorizationServices.ActivateSocialPlatform(
                (bool bSuccess, string bErrorMessage) =>
                {
                    // A failure here is not fatal. The sequence stays paused until the user
                    // confirms the message box, and only then does it continue.
                    if (bSuccess == false)
                    {
                        GameManager.Instance.CreateMessagebox(
                           GameAssetsManager.Instance.GetLocalize().Find("DES_DONT_USE_GOOGLEPLAYGAME"),
                               "STR_CONFIRM", 
                               () =>
                               {
                                   SetAuthorizationProcess(AuthorizationProcessKind.SocialPlatformComplated);
                               });
                    }
                    else
                    {
                        SetAuthorizationProcess(AuthorizationProcessKind.SocialPlatformComplated);
                    }
                }
            );

            yield return StartCoroutine(CheckProcess(AuthorizationProcessKind.SocialPlatformComplated));
            
            SetProgressLocalize("DES_FIND_PLANETS");
            SetAuthorizationProcess(AuthorizationProcessKind.HurbbleRequest);
            // The result arrives in OnComplatedHurbble, which alone advances to HurbbleComplated.
            GameManager.Instance.Hurbble.GetService(eServiceCode.CosmosService, OnComplatedHurbble,  false);
            yield return StartCoroutine(CheckProcess(AuthorizationProcessKind.HurbbleComplated));


            SetAuthorizationProcess(AuthorizationProcessKind.AuthorizationRequest);
            m_AuthorizationServices.AuthenticatePrepare(
                (bool bSuccess, string error) =>
                {
                    // A preparation failure is only logged to analytics. The flow advances either
                    // way.
                    if (bSuccess == false)
                    {
                        FirebaseAnalytics.LogEvent(FirebaseEvents.FailedFacebook, FirebaseEvents.Error, error);
                    }
                    
                    SetAuthorizationProcess(AuthorizationProcessKind.AuthorizationComplated);
                }
            );

            yield return StartCoroutine(CheckProcess(AuthorizationProcessKind.AuthorizationComplated));
            
            SetProgressLocalize("DES_FINDED_PLANETS_MOVE");

            SetAuthorizationProcess(AuthorizationProcessKind.AuthorizationFirebaseRequest);
            m_AuthorizationServices.AuthenticateFirebase(
                (bool bSuccess, string error) =>
                {
                    // On failure the step is never completed, so CheckProcess keeps waiting while
                    // OnError's message box leads to a reload of this scene.
                    if (bSuccess == false)
                    {
                        OnError("Do not work firebase login.");
                        return;
                    }
                    SetAuthorizationProcess(AuthorizationProcessKind.AuthorizationFirebaseComplated);
                }
            );
            yield return StartCoroutine(CheckProcess(AuthorizationProcessKind.AuthorizationFirebaseComplated));

            SetProgressLocalize("DES_ARRIVE_PLANET");

            SetAuthorizationProcess(AuthorizationProcessKind.AuthorizationCosmosRequest);
            // OnDoItResponsebearer completes this step only after the wallet request it issues has
            // returned.
            GameManager.Instance.RequestBearer(OnDoItResponsebearer);

            yield return StartCoroutine(CheckProcess(AuthorizationProcessKind.AuthorizationCosmosComplated));

            // The fade-out finishes by choosing and loading the next scene.
            yield return StartCoroutine(DoItDisAppear());
        }

        public void OnEndEdit_Email(string value)
        {

        }

        public void OnEndEdit_Password(string value)
        {

        }

        public async void OnClicked_Editor_Signin()
        {
        }

        public async void OnClicked_Editor_Login()
        {
        }

        /// <summary>
        /// Waits while m_Process is below kind, checking once per fixed update. A later value also
        /// ends the wait: waiting for HurbbleComplated (5) ends at 5 or above.
        /// </summary>
        private IEnumerator CheckProcess(AuthorizationProcessKind kind)
        {
            while (m_Process < kind)
            {
                yield return new WaitForFixedUpdate();
            }
        }

        /// <summary>
        /// Checks run in order: transport failure, then any status other than 200, then JSON
        /// parsing. Only a successful parse stores the services and advances.
        /// </summary>
        private void OnComplatedHurbble(bool bSuccess, long statusCode, string responseContext)
        {
            if (bSuccess == false)
            {
                OnError(responseContext);
                return;
            }
            if (statusCode != 200)
            {
                OnError("Hurbble is error code. : " + statusCode);
                return;
            }

            CosmosServiceUnavailable webServices = CosmosServiceUnavailable.Parser.ParseJson(responseContext);
            if (webServices == null)
            {
                OnError("cosmos parse failure. ");
                return;
            }

            foreach (ServiceElement serviceElement in webServices.Elements)
            {
                // Logs each service name with its response time, converted from Unix epoch seconds
                // to local time.
                Debug.Log(string.Format("{0} is connected. {1}", serviceElement.ServiceName, DateTimeOffset.FromUnixTimeSeconds(serviceElement.ResponseEpochSeconds).LocalDateTime));
            }

            // Stored before advancing, so later steps can read the service list from Cosmos.
            GameManager.Instance.Cosmos.Services = webServices;
            SetAuthorizationProcess(AuthorizationProcessKind.HurbbleComplated);
        }

        private void OnDoItResponsebearer(BearerMessage message)
        {
            // A null message is the failure signal for the bearer request.
            if (message == null)
            {
                OnError("bearer is failed.");
                return;
            }

            // The account is captured in a local so the wallet callback can use its CosmosUid.
            var account = message.Gamer.Account;
            AuthorizationServices.Instance.RegisterDisplayName(message.Gamer.CosmosGamer.Name);

            // The device name, model and operating system string are sent with the login event;
            // the OS string goes under the "version" key.
            FirebaseAnalytics.LogEvent(FirebaseEvents.CosmosLogin,
                new Parameter("device_name", SystemInfo.deviceName),
                new Parameter("device_model", SystemInfo.deviceModel),
                new Parameter("version", SystemInfo.operatingSystem));

            GameManager.Instance.Cosmos.RequestWallet(
                account.CosmosUid,
                (Wallet wallet) =>
                {
                    // Builds the owner gamer from the account uid, the fetched wallet and an empty
                    // equip list, before the step is marked complete.
                    GameManager.Instance.SetOwnerGamer(new OwnerGamer(account.CosmosUid, wallet, new EquipList()), message.Gamer);
                    SetAuthorizationProcess(AuthorizationProcessKind.AuthorizationCosmosComplated);
                });
        }

        /// <summary>
        /// Fades the splash in from alpha 0 to at least 1 over m_AppearSeconds. It runs alongside
        /// CheckNextScene and shares m_Seconds with the fade-out, which stops it.
        /// </summary>
        private IEnumerator DoItAppear()
        {
            // The condition is checked before the increment, so the last pass overshoots. With 2
            // seconds at 60 fps, m_Seconds goes from 2.0 to about 2.0167, and alpha ends near
            // 1.008.
            while (m_AppearSeconds >= m_Seconds)
            {
                m_Seconds += Time.deltaTime;
                float alphaValue = (m_Seconds) / m_AppearSeconds;
                m_SplashImageColor.a = alphaValue;
                m_SplashBackground.color = m_SplashImageColor;

                yield return null;
            }
        }

        private IEnumerator DoItDisAppear()
        {
            // Stops a fade-in that is still running, then resets the shared timer.
            StopCoroutine(m_Appear);
            m_Seconds = 0f;

            // The bar is forced to full, since the last step only reached 11/13.
            m_ProgressBar.SetValue(1f);

            // Alpha is 1 - t/d. With d = 1, t = 0.5 gives 0.5, and the last frame (t ≈ 1.0167)
            // gives a value slightly below 0.
            while (m_DisAppearSeconds >= m_Seconds)
            {
                m_Seconds += Time.deltaTime;
                float alphaValue = 1f - (m_Seconds) / m_DisAppearSeconds;
                m_SplashImageColor.a = alphaValue;
                m_SplashBackground.color = m_SplashImageColor;

                yield return null;
            }

            // The scene change happens only after the fade-out loop ends.
            MoveBearerGamerScene();
        }

        /// <summary>
        /// Progress is the value's position divided by 13. HurbbleRequest (4) gives about 0.31, and
        /// AuthorizationCosmosComplated (11) gives about 0.85. m_Process is assigned
        /// unconditionally, so the caller's order alone decides progress.
        /// </summary>
        private void SetAuthorizationProcess(AuthorizationProcessKind kind)
        {
            AuthorizationProcessKind before = m_Process;
            float current = (int)kind;
            float maxCount =(float)AuthorizationProcessKind.AuthorizationMax;

            m_ProgressBar.SetValue(current / maxCount);

            m_Process = kind;
            Debug.Log(string.Format("GameVersionControl, Process changed, Before : {0}, Current : {1}", before, kind));
        }

        private void OnError(string content)
        {
            // A time scale of 0 stops FixedUpdate and zeroes Time.deltaTime. That halts every
            // CheckProcess poll and freezes the fades while the box is shown.
            Time.timeScale = 0f;
            GameManager.Instance.CreateMessagebox(content, "STR_CONFIRM", () =>
            {
                Time.timeScale = 1f;
                // Restores time and reloads the version scene, which restarts the whole sign-in
                // sequence from DoStart.
                GameManager.Instance.LoadScene(GameManager.GameVersionSceneName, string.Empty, string.Empty);
            });
        }

        private void MoveBearerGamerScene()
        {
            var bearerGamer = GameManager.Instance.GetBearerGamer();
            var status = bearerGamer.CosmosGamer.Content.TutorialStatus;

            // The tutorial status is compared in enum order. Below ComplatedTutorialGame goes to
            // the tutorial game room; below ComplatedTutorialEquipItem fetches inventories, then
            // opens the tutorial garage.
            if (status < ETutorialStatus.ComplatedTutorialGame)
            {
                GameManager.Instance.LoadScene(GameManager.SceneTutorialGameRoom, "STR_SCENE_MOVE_TUTORIAL", string.Empty);
                return;
            }

            if (status < ETutorialStatus.ComplatedTutorialEquipItem)
            {
                GameManager.Instance.RequestInventories(() =>
                {
                    GameManager.Instance.LoadScene(GameManager.SceneTutorialGarageName, "STR_SCENE_MOVE_GARAGE", string.Empty);
                });
                return;
            }

            // Players past both tutorials go straight to the main menu through SceneManager rather
            // than GameManager.LoadScene.
            SceneManager.LoadScene(GameManager.SceneMainMenuName);
        }
    }
}
