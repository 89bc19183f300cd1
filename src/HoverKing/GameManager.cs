/*
 * One persistent object attaches the backend and store components to itself when it wakes, then
 * serves every scene through the static Instance. A scene change goes through the loading scene,
 * handing over the target in a SceneData that LoadSceneData exposes. Each server request first
 * awaits an access token from AuthorizationServices, then calls CosmosClient, which answers
 * through the caller's callback. Settings are read from disk once, cached in m_Configuration, and
 * written only by SaveConfiguration. Requests that read the owner's uid or current hover need
 * SetOwnerGamer to have run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

using GalroVan.Models;
using GalroVan.HoverKing.Backends;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Scenes;
using GalroVan.HoverKing.UserInterfaces;
using GalroVan.HoverKing.Utils;
using static GalroVan.HoverKing.UserInterfaces.ContentManager;

namespace GalroVan.HoverKing
{
    /// <summary>
    /// The game's one manager. The first scene holds it and it is kept across scene loads: it
    /// owns the backend clients, purchasing and advertisements, the signed-in player, the saved
    /// settings, message boxes and scene loads.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        #region Scene Names
        /// <summary>
        /// Scene names as passed to SceneManager.LoadScene by name; each must match a scene in the
        /// build.
        /// </summary>
        public const string GameVersionSceneName = "GameVersion";
        public const string SceneLoadingName = "Loading";
        public const string SceneTutorialGameRoom = "TutorialGameRoom";
        public const string SceneTutorialGarageName = "TutorialGarage";
        public const string SceneMainMenuName = "MainMenu";
        public const string SceneGarageName = "Garage";
        public const string SceneMarketName = "Market";
        public const string SceneGameWaitRoomName = "GameWaitRoom";
        #endregion

        /// <summary>
        /// Settings file in Application.persistentDataPath, the name AuthorizationServices gives.
        /// </summary>
        private const string m_ClientConfigurationFile = "ClientConfiguration.json";

        /// <summary>
        /// Set by the first Awake and cleared only by that same object's OnDestroy.
        /// </summary>
        private static GameManager instance = null;
        public static GameManager Instance { get { return instance; } }

        #region Attributes
        /// <summary>
        /// These prefabs are assigned in the inspector, and each Create method instantiates its
        /// prefab anew on every call.
        /// </summary>
        [Header("Message Boxes")]
        [SerializeField] private GameObject m_PrefabMessageBox = null;
        [SerializeField] private GameObject m_PrefabMessageBoxSelection = null;
        [SerializeField] private GameObject m_PrefabMessageBoxContent = null;
        [SerializeField] private GameObject m_PrefabMessageBoxSelectionContent = null;
        [SerializeField] private GameObject m_PrefabMessageBoxMarket = null;
        [SerializeField] private GameObject m_PrefabProgressCircle = null;

        [Header("Audio")]
        [SerializeField] private AudioSource m_MusicAudioSource = null;
        [SerializeField] private AudioSource m_EffectAudioSource = null;

        /// <summary>
        /// Filled in Awake from components already on this object, or added there; only Columbus is
        /// added later, one per online race.
        /// </summary>
        private HurbbleClient m_Hurbble = null;
        private CosmosClient m_Cosmos = null;
        private ColumbusClient m_Columbus = null;
        private InAppPurchaseControl m_IAPController = null;
        private StorePurchaseControl m_PurchaseControl = null;
        private AdvertisementsControl m_AdvertisementsControl = null;

        /// <summary>
        /// Null until SetOwnerGamer; HaveOwnerGamer tests exactly this field.
        /// </summary>
        private OwnerGamer m_OwnerGamer = null;
        private BearerGamer m_BearerGamer = null;
        /// <summary>
        /// Lazily filled by LoadConfiguration and then reused for the whole run.
        /// </summary>
        private ClientConfiguration m_Configuration = null;
        /// <summary>
        /// Replaced by every LoadScene, so the loading scene always reads the newest target.
        /// </summary>
        private SceneData m_LoadSceneData = null;
        /// <summary>
        /// Tracks the single circle that MakeProgressCircle allows.
        /// </summary>
        private GameObject m_ProgressCircle = null;
        #endregion

        #region Properties
        public HurbbleClient Hurbble { get { return m_Hurbble; } }
        public CosmosClient Cosmos { get { return m_Cosmos; } }
        /// <summary>
        /// Null outside an online race: made by MakeColumbusClient and removed when it disconnects.
        /// </summary>
        public ColumbusClient Columbus { get { return m_Columbus; } }
        public InAppPurchaseControl IAPController { get { return m_IAPController; } }
        public StorePurchaseControl PurchaseControl { get { return m_PurchaseControl; } }
        public SceneData LoadSceneData { get { return m_LoadSceneData; } }
        /// <summary>
        /// Every read goes through LoadConfiguration, so the first read may open the settings file
        /// and later reads return the cached options.
        /// </summary>
        public ClientConfiguration.GameArgements GameOptions { get { return LoadConfiguration().Argements; } }
        #endregion

        #region Unity Event Functions
        private void Awake()
        {
            // The first scene is loaded again after errors; its new copy leaves, so the player
            // and the clients stay.
            if (null != instance)
            {
                Destroy(gameObject);
                // Returning here keeps the leaving copy from attaching or replacing any component.
                return;
            }

            // Set before the Attach calls, because AddComponent runs a new component's Awake at
            // once and those components can then already reach Instance.
            instance = this;
            DontDestroyOnLoad(gameObject);

            // Attach reuses a component already placed on the prefab, so inspector settings on it
            // are kept.
            m_Hurbble = Attach<HurbbleClient>();
            m_Cosmos = Attach<CosmosClient>();
            m_IAPController = Attach<InAppPurchaseControl>();
            m_PurchaseControl = Attach<StorePurchaseControl>();
            m_AdvertisementsControl = Attach<AdvertisementsControl>();
        }

        private void Start()
        {
            // Applied once every manager has woken, so the saved language reaches the assets.
            RefreshGameOption();
        }

        /// <summary>
        /// The copy destroyed in Awake never became instance, so only the registered object clears
        /// it.
        /// </summary>
        private void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        /// <summary>
        /// Looks up one component of type T and adds one only when none exists, so repeated calls
        /// never stack duplicates.
        /// </summary>
        private T Attach<T>() where T : Component
        {
            T component = GetComponent<T>();
            if (null == component)
            {
                component = gameObject.AddComponent<T>();
            }
            return component;
        }
        #endregion

        #region Scenes
        /// <summary>
        /// Opens the loading scene, whose LoadSceneControl loads sceneName while it shows
        /// descriptionName. Every caller passes the third argument empty.
        /// </summary>
        public void LoadScene(string sceneName, string descriptionName, string argument)
        {
            // A new SceneData each time means a stale target from an earlier load can never be
            // read.
            m_LoadSceneData = new SceneData();
            m_LoadSceneData.SceneName = sceneName;
            m_LoadSceneData.DescriptionName = descriptionName;

            // A single-mode load unloads the current scene; this object survives only because
            // Awake marked it DontDestroyOnLoad.
            SceneManager.LoadScene(SceneLoadingName);
        }

        public void LoadSceneFirstScene()
        {
            // Even the first scene is reached through the loading scene.
            LoadScene(GameVersionSceneName, string.Empty, string.Empty);
        }

        public void OnClickedGotoMainMenu()
        {
            // Also the path that OnDoItDisconnectedColumbus takes when a race ends badly.
            LoadScene(SceneMainMenuName, string.Empty, string.Empty);
        }
        #endregion

        #region Message Boxes
        /// <summary>
        /// Each prefab's root must carry the component T that its Create call asks for; otherwise
        /// GetComponent gives nothing to initialize.
        /// </summary>
        private T Create<T>(GameObject prefab) where T : Component
        {
            return Instantiate(prefab).GetComponent<T>();
        }

        public void CreateMessagebox(string content, string confirmText, AbstractMessageBox.OnDoItClickedConfirm onDoItClickedConfirm = null)
        {
            // Nothing here limits how many boxes are open at once; each call adds one more.
            Create<MessageBox>(m_PrefabMessageBox).Initalize(content, confirmText, onDoItClickedConfirm);
        }

        /// <summary>
        /// Parameters come as confirm, then cancel, with content last, and are reordered for
        /// Initalize; keep the order straight when adding callers.
        /// </summary>
        public void CreateMessageboxSelection(string confirmText, AbstractMessageBox.OnDoItClickedConfirm onDoItClickedConfirm, string cancelText, MessageBoxSelection.OnDoItClickedCanceled onDoItClickedCanceled, string content)
        {
            Create<MessageBoxSelection>(m_PrefabMessageBoxSelection).Initalize(content, cancelText, confirmText, onDoItClickedCanceled, onDoItClickedConfirm);
        }

        public void CreateMessageBoxContent(List<IContentArgment> contents, string titleText, string confirmText = "STR_CONFIRM", AbstractMessageBox.OnDoItClickedConfirm onDoItClickedConfirm = null)
        {
            Create<MessageBoxContent>(m_PrefabMessageBoxContent).Initalize(contents, titleText, confirmText, onDoItClickedConfirm);
        }

        public void CreateMessageboxSelectionContent(List<IContentArgment> contents, string titleText, string confirmText, string cancelText, MessageBoxSelectionContent.OnDoItClickedCanceled onDoItClickedCanceled, AbstractMessageBox.OnDoItClickedConfirm onDoItClickedConfirm)
        {
            // Texts pass as confirm then cancel, but the callbacks pass as cancel then confirm.
            Create<MessageBoxSelectionContent>(m_PrefabMessageBoxSelectionContent).Initalize(contents, titleText, confirmText, cancelText, onDoItClickedCanceled, onDoItClickedConfirm);
        }

        /// <summary>
        /// Shows the store offers that cover insufficientCost of kind.
        /// </summary>
        public void CreateMessageBoxMarket(EResourceKind kind, int insufficientCost, int productCost, Wallet wallet, UnityAction onDoItClickedExit)
        {
            MessageBoxMarket messageBoxMarket = Create<MessageBoxMarket>(m_PrefabMessageBoxMarket);
            // When Initialize refuses (returns false), the box is destroyed at once, nothing is
            // shown, and onDoItClickedExit is never called.
            if (false == messageBoxMarket.Initialize(kind, insufficientCost, productCost, wallet, onDoItClickedExit))
            {
                Destroy(messageBoxMarket.gameObject);
            }
        }

        /// <summary>
        /// The wallet cannot pay the payment: offers what it lacks.
        /// </summary>
        public void CreateMessageBoxMarket(Wallet wallet, PaymentItem payment)
        {
            // The kind and the shortfall both come from PurchaseVerify; no exit callback is
            // passed.
            CreateMessageBoxMarket(PurchaseVerify.Convert(payment.PaymentKind), PurchaseVerify.InsufficientCost(wallet, payment), payment.PaymentCost, wallet, null);
        }

        /// <summary>
        /// The wallet cannot pay the league's entrance fee: offers the coins, or else the
        /// batteries, that it lacks.
        /// </summary>
        public void CreateMessageBoxMarket(Wallet wallet, RaceLeagueItem raceLeagueItem)
        {
            // Coins are checked first, so when both are short only coins are offered. Example: 50
            // coins against an EntranceCoin of 80 offers 30 coins. With 100 coins against 80 and 1
            // battery against 3, it offers 2 batteries. If neither is short, the battery branch
            // still runs with a shortfall of zero or less (5 batteries against 3 gives -2), which
            // goes to Initialize as is.
            if (wallet.Coin < raceLeagueItem.EntranceCoin)
            {
                CreateMessageBoxMarket(EResourceKind.Coin, raceLeagueItem.EntranceCoin - wallet.Coin, raceLeagueItem.EntranceCoin, wallet, null);
            }
            else
            {
                CreateMessageBoxMarket(EResourceKind.Battery, raceLeagueItem.EntranceBattery - wallet.Battery, raceLeagueItem.EntranceBattery, wallet, null);
            }
        }

        public void CreateRewardResourceMessageBoxContent(int diamond, int coin, int battery, AbstractMessageBox.OnDoItClickedConfirm onDoItClickedConfirm)
        {
            // The reward rows are built by ContentManager's MakeRewardContentArgements, reached
            // through the static import.
            CreateMessageBoxContent(MakeRewardContentArgements(diamond, coin, battery), "STR_TITLE_REWARD", "STR_CONFIRM", onDoItClickedConfirm);
        }

        /// <summary>
        /// One circle at a time; it goes with RemoveProgressCircle or with the next scene load.
        /// </summary>
        public void MakeProgressCircle()
        {
            // Unity's == treats a circle destroyed by a scene load as null, so a new circle can be
            // made after a load even though the field was never cleared.
            if (null == m_ProgressCircle)
            {
                m_ProgressCircle = Instantiate(m_PrefabProgressCircle);
            }
        }

        public void RemoveProgressCircle()
        {
            // Does nothing when no circle is shown, so a response path can call it without
            // checking first.
            if (null != m_ProgressCircle)
            {
                Destroy(m_ProgressCircle);
                m_ProgressCircle = null;
            }
        }

        public void PlayAudioEffect(AudioClip audioClip)
        {
            if (null == audioClip || false == GameOptions.IsOnSoundEffect)
            {
                return;
            }
            // PlayOneShot lets clips overlap on the one effect source.
            m_EffectAudioSource.PlayOneShot(audioClip);
        }

        public void PlayAudioEffectStop()
        {
            // Stops whatever the effect source is playing, regardless of the sound-effect setting.
            m_EffectAudioSource.Stop();
        }
        #endregion

        #region Gamer
        public void SetOwnerGamer(OwnerGamer ownerGamer, BearerGamer bearerGamer)
        {
            // Both values are stored as given; passing null makes HaveOwnerGamer false again.
            m_OwnerGamer = ownerGamer;
            m_BearerGamer = bearerGamer;
        }

        public OwnerGamer GetOwnerGamer()
        {
            return m_OwnerGamer;
        }

        public bool HaveOwnerGamer()
        {
            return null != m_OwnerGamer;
        }

        public BearerGamer GetBearerGamer()
        {
            return m_BearerGamer;
        }

        public AdvertisementsControl GetAdvertisementsControl()
        {
            return m_AdvertisementsControl;
        }

        /// <summary>
        /// The server has already given the purchase: its wallet replaces the owner's, inventories
        /// that are loaded are fetched again when hovers, parts or items came with it, and the
        /// products are shown (twice the count when doubled) until the player confirms.
        /// </summary>
        public void MakePurchased(Purchased purchased, AbstractMessageBox.OnDoItClickedConfirm onDoItComplated = null)
        {
            // m_OwnerGamer is used here without a check, so a purchase must arrive after
            // SetOwnerGamer. A null wallet keeps the current one.
            if (null != purchased.Wallet)
            {
                m_OwnerGamer.SetWallet(purchased.Wallet);
            }

            bool bInventories = false;
            List<IContentArgment> contents = new List<IContentArgment>();
            // Unknown product ids are logged and skipped, so the box can show fewer rows than
            // there are ids, or none at all.
            foreach (int productId in purchased.ProductIds)
            {
                ProductItem product = GameAssetsManager.Instance.GetProduct().FindProduct(productId);
                if (null == product)
                {
                    Debug.LogErrorFormat("GameManager, Product is not found. Product Id : {0}", productId);
                    continue;
                }

                // Any product that is not a ResourcesProduct marks the inventories for reloading.
                // Example: one resource product and one other product give true.
                bInventories |= MarketProductKind.ResourcesProduct != product.ProductKind;
                // ResourceCount doubles when IsDouble is set: an ItemCount of 5 is shown as 10.
                contents.Add(new ResourceContentArgment
                {
                    SpriteAtlasName = ResourceLoader.GetFilesWithoutExtension(product.SpriteAtlasName),
                    SpriteName = ResourceLoader.GetFilesWithoutExtension(product.SpriteName),
                    ResourceCount = purchased.IsDouble ? product.ItemCount * 2 : product.ItemCount
                });
            }

            // HaveInventories false means the inventories were never loaded, so there is nothing
            // to reload. The reload runs in the background with no callback.
            if (bInventories && HaveOwnerGamer() && m_OwnerGamer.HaveInventories)
            {
                RequestInventories(null);
            }

            // The box appears at once, without waiting for the inventory reload.
            CreateMessageBoxContent(contents, "STR_TITLE_REWARD", "STR_CONFIRM", onDoItComplated);
        }
        #endregion

        #region Configuration
        /// <summary>
        /// Combined anew on each access from the device's persistent data folder.
        /// </summary>
        private static string ConfigurationPath { get { return Path.Combine(Application.persistentDataPath, m_ClientConfigurationFile); } }

        /// <summary>
        /// The settings of this run, read from the device on the first call; a device without a
        /// saved file starts from the defaults at the current quality level.
        /// </summary>
        public ClientConfiguration LoadConfiguration()
        {
            // The file is read only on this first call, so later changes to it on disk are not
            // seen during the run.
            if (null == m_Configuration)
            {
                if (File.Exists(ConfigurationPath))
                {
                    m_Configuration = JsonUtility.FromJson<ClientConfiguration>(File.ReadAllText(ConfigurationPath));
                }
                else
                {
                    m_Configuration = new ClientConfiguration();
                    // Defaults take the current quality level, so the first RefreshGameOption
                    // leaves quality as it was.
                    m_Configuration.Argements.Quality = QualitySettings.GetQualityLevel();
                }
            }
            return m_Configuration;
        }

        public void SaveConfiguration()
        {
            // CreateDirectory does nothing when the folder exists. If the settings were never
            // loaded, LoadConfiguration loads them first, and that copy is what gets written.
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(ConfigurationPath, JsonUtility.ToJson(LoadConfiguration()));
        }

        public void SetAuthorizationKind(AuthorizationKind kind)
        {
            // This changes only the cached settings; it reaches the disk only at the next
            // SaveConfiguration.
            LoadConfiguration().Authorization = kind;
        }

        /// <summary>
        /// Applies GameOptions to the running game; sound effects are checked as they play.
        /// </summary>
        public void RefreshGameOption()
        {
            // Reads the options once, so every setting below comes from the same object.
            ClientConfiguration.GameArgements options = GameOptions;

            QualitySettings.SetQualityLevel(options.Quality);
            QualitySettings.shadows = options.IsShadow ? ShadowQuality.All : ShadowQuality.Disable;

            // A music source left unassigned is skipped rather than toggled.
            if (null != m_MusicAudioSource)
            {
                m_MusicAudioSource.enabled = options.IsOnMusic;
            }

            // With no GameAssetsManager yet, the language is not applied until a later call.
            if (null != GameAssetsManager.Instance)
            {
                GameAssetsManager.Instance.LanguageKind = options.LanguageKind;
            }
        }
        #endregion

        #region Servers
        private static EDeviceCode GetDeviceCode()
        {
            // The editor check comes first, so the editor reports Editor whatever the build target
            // is.
            if (Application.isEditor)
            {
                return EDeviceCode.Editor;
            }
            // Any player that is not an iPhone, desktop included, reports Google.
            return RuntimePlatform.IPhonePlayer == Application.platform ? EDeviceCode.Apple : EDeviceCode.Google;
        }

        private string GetCosmosUid()
        {
            // Needs SetOwnerGamer first; every Cosmos call below that takes the uid goes through
            // here.
            return m_OwnerGamer.GetGuid();
        }

        private async System.Threading.Tasks.Task<string> GetBearer()
        {
            // Each request below awaits this before it calls Cosmos.
            return await AuthorizationServices.Instance.RequestFirebaseAccessToken();
        }

        /// <summary>
        /// Signs the player in to Cosmos, which makes the account on the first call.
        /// </summary>
        public async void RequestBearer(UnityAction<BearerMessage> onDoItResponse)
        {
            BearerMessage message = new BearerMessage();
            message.DeviceCode = GetDeviceCode();
            // The authorization kind comes from the cached settings that SetAuthorizationKind
            // changes.
            message.AuthorizationKind = LoadConfiguration().Authorization;
            message.LanguageKind = GameOptions.LanguageKind;
            // A null platform user name is sent as an empty string.
            message.Name = Social.localUser.userName ?? string.Empty;

            m_Cosmos.PutBearer(await GetBearer(), message, onDoItResponse);
        }

        /// <summary>
        /// Loads the owner's inventories; on failure a message box tells it and the callback is
        /// not called.
        /// </summary>
        public void RequestInventories(UnityAction onDoItComplated)
        {
            m_Cosmos.RequestInventories(GetCosmosUid(), (bool bSuccess, long statusCode, string context) =>
            {
                // Both the success flag and status 200 are required; a 204, for example, counts as
                // a failure.
                if (false == bSuccess || 200 != statusCode)
                {
                    Debug.LogErrorFormat("GameManager, RequestInventories is failed. StatusCode : {0}", statusCode);
                    CreateMessagebox("The service is currently unavailable.", "STR_CONFIRM", null);
                    return;
                }

                // The owner's inventories are replaced before the optional callback, so the
                // callback sees the new data.
                m_OwnerGamer.SetInventories(Inventories.Parser.ParseJson(context));
                onDoItComplated?.Invoke();
            });
        }

        /// <summary>
        /// Buys a garage item; parts for one hover go to the hover now equipped.
        /// </summary>
        public async void RequestGaragePurchase(int garagePurchaseId, CosmosClient.OnComplatedGaragePurchase onDoItComplated)
        {
            GaragePurchaseMessage message = new GaragePurchaseMessage();
            message.GaragePurchaseId = garagePurchaseId;
            // Uses the hover equipped at the time of the request, not at the time of the answer.
            message.HoverUid = m_OwnerGamer.GetCurrentHoverUid();

            m_Cosmos.RequestGaragePurchase(GetCosmosUid(), await GetBearer(), message, onDoItComplated);
        }

        public async void RequestEntrance(int raceLeagueId, UnityAction<EntranceMessage> onDoItComplated)
        {
            EntranceMessage message = new EntranceMessage();
            message.RaceLeagueId = raceLeagueId;

            m_Cosmos.RequestEntrance(GetCosmosUid(), await GetBearer(), message, onDoItComplated);
        }

        public async void RequestGamerReward(string gamerRewardId, bool bAdvertisement, UnityAction<GamerRewardMessage> onDoItComplated)
        {
            GamerRewardMessage message = new GamerRewardMessage();
            message.GamerRewardId = gamerRewardId;
            message.BAdvertisement = bAdvertisement;
            // The device clock in Unix seconds (UTC) goes with the request.
            message.ClientDateTimeSeconds = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

            m_Cosmos.RequestGamerReward(GetCosmosUid(), await GetBearer(), message, onDoItComplated);
        }

        public async void RequestFacebookLin(UnityAction<FacebookRewardMessage> onDoItResponse)
        {
            m_Cosmos.PutFacebookLink(GetCosmosUid(), await GetBearer(), onDoItResponse);
        }

        public async void RequestRechrage(UnityAction<RechargeMessage> onDoItResponse)
        {
            RechargeMessage message = new RechargeMessage();
            // As in RequestGamerReward, this sends the device's current Unix seconds.
            message.Current = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

            m_Cosmos.PutRecharge(GetCosmosUid(), await GetBearer(), message, onDoItResponse);
        }

        public void AdvertisementRequest(string cosmosUid, UnityAction<AdvertisementRequestMessage> onDoItComplated)
        {
            // Unlike the requests above, this one takes the uid as an argument and fetches no
            // access token.
            m_Cosmos.RequestAdvertisementRequest(cosmosUid, onDoItComplated);
        }

        public void AdvertisementComplated(string cosmosUid, UnityAction<AdvertisementComplatedMessage> onDoItComplated)
        {
            // It likewise sends no access token and does not need an owner.
            m_Cosmos.RequestAdvertisementComplated(cosmosUid, onDoItComplated);
        }

        /// <summary>
        /// Makes the Columbus client for one online race; false while one is already there.
        /// </summary>
        public bool MakeColumbusClient()
        {
            // The existing client stays in use, and the caller learns only that none was made.
            if (null != m_Columbus)
            {
                return false;
            }

            // Added to this persistent object, so the client survives the race scene loads.
            m_Columbus = gameObject.AddComponent<ColumbusClient>();
            // Set before returning, so any later disconnect reaches OnDoItDisconnectedColumbus.
            m_Columbus.m_DoItDisconnected = OnDoItDisconnectedColumbus;
            return true;
        }

        /// <summary>
        /// The client goes with its connection. A completed race leaves the next scene to its
        /// caller; any other end goes back to the main menu.
        /// </summary>
        private void OnDoItDisconnectedColumbus(DisconnectKind disconnectKind)
        {
            // A disconnect after the client was already removed does nothing.
            if (null == m_Columbus)
            {
                return;
            }

            Debug.LogFormat("GameManager, Columbus is disconnected. Kind : {0}", disconnectKind);
            // Destroy removes only the component, at the end of the frame; clearing the field now
            // lets MakeColumbusClient make a new one at once.
            Destroy(m_Columbus);
            m_Columbus = null;

            // The field is cleared before the main menu loads, so the menu starts with Columbus
            // already null.
            if (DisconnectKind.Completed != disconnectKind)
            {
                OnClickedGotoMainMenu();
            }
        }
        #endregion
    }
}
