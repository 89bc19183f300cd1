using GalroVan.HoverKing.Backends.Protocols.Games;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// Persistent singleton that builds and owns all the game data managers and loads their data at
    /// startup.
    /// </summary>
    public class GameAssetsManager : MonoBehaviour
    {
        #region Static Fields

        private static GameAssetsManager _Instance;

        /// <summary>
        /// Fixed, read-only name of the subfolder for game assets.
        /// </summary>
        private static string m_SubFolder = "GameAssets";

        #endregion Static Fields

        #region Fields

        private GameAssetBundleManager m_GameAssetBundleManager;
        private LocalizeManager localizeManager;

        private HoverManager m_HoverManager;
        private HoverImplementationManager m_HoverImplementation;
        private PartManager m_PartManager;
        private ItemManager m_ItemManager;

        private GaragePurchaseManager m_GaragePurchase;
        private ProductManager m_Product;
        private StoreMarketManager m_StoreMarketManager;
        private AssetbundlesManager m_Assetbundle;
        private PaymentManager m_PaymentManager;
        private ResourceManager m_ResourceManager;
        private AdvertisementManager m_AdvertisementManager;
        private RaceLeagueManager m_RaceLeagueManager;
        private RaceWinnerRewardManager m_RaceLeagueRewardManager;
        /// <summary>
        /// Serialized so the language can be set in the Inspector; English by default.
        /// </summary>
        [SerializeField] private ELanguageKind m_LanguageKind = ELanguageKind.English;

        /// <summary>
        /// 게임 리소스가 로드 되었는가?
        /// </summary>
        public bool IsLoadedGameAssets;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static GameAssetsManager Instance
        {
            get
            {
                // Null until the first instance runs Awake.
                return _Instance;
            }
        }

        /// <summary>
        /// Gets the sub folder.
        /// </summary>
        /// <value>
        /// The sub folder.
        /// </value>
        public static string SubFolder
        {
            get
            {
                return m_SubFolder;
            }
        }

        /// <summary>
        /// Gets or sets the language kind.
        /// </summary>
        /// <value>
        /// The language kind.
        /// </value>
        public ELanguageKind LanguageKind
        {
            get
            {
                return m_LanguageKind;
            }

            set
            {
                m_LanguageKind = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Gets the localize.
        /// </summary>
        /// <returns></returns>
        public LocalizeManager GetLocalize()
        {
            return localizeManager;
        }

        /// <summary>
        /// Gets the hovers.
        /// </summary>
        /// <returns></returns>
        public HoverManager GetHovers()
        {
            return m_HoverManager;
        }

        /// <summary>
        /// Gets the hover implementation.
        /// </summary>
        /// <returns></returns>
        public HoverImplementationManager GetHoverImplementation()
        {
            return m_HoverImplementation;
        }

        /// <summary>
        /// Gets the parts.
        /// </summary>
        /// <returns></returns>
        public PartManager GetParts()
        {
            return m_PartManager;
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <returns></returns>
        public ItemManager GetItems()
        {
            return m_ItemManager;
        }

        /// <summary>
        /// Gets the garage purchase.
        /// </summary>
        /// <returns></returns>
        public GaragePurchaseManager GetGaragePurchase()
        {
            return m_GaragePurchase;
        }

        /// <summary>
        /// Gets the product.
        /// </summary>
        /// <returns></returns>
        public ProductManager GetProduct()
        {
            return m_Product;
        }

        /// <summary>
        /// Gets the store market.
        /// </summary>
        /// <returns></returns>
        public StoreMarketManager GetStoreMarket()
        {
            return m_StoreMarketManager;
        }

        /// <summary>
        /// Gets the assetbundles.
        /// </summary>
        /// <returns></returns>
        public AssetbundlesManager GetAssetbundles()
        {
            return m_Assetbundle;
        }

        /// <summary>
        /// Gets the payments.
        /// </summary>
        /// <returns></returns>
        public PaymentManager GetPayments()
        {
            return m_PaymentManager;
        }

        /// <summary>
        /// Gets the resource.
        /// </summary>
        /// <returns></returns>
        public ResourceManager GetResource()
        {
            return m_ResourceManager;
        }

        /// <summary>
        /// Gets the advertisement.
        /// </summary>
        /// <returns></returns>
        public AdvertisementManager GetAdvertisement()
        {
            return m_AdvertisementManager;
        }

        /// <summary>
        /// Gets the race leagues.
        /// </summary>
        /// <returns></returns>
        public RaceLeagueManager GetRaceLeagues()
        {
            return m_RaceLeagueManager;
        }

        /// <summary>
        /// Gets the race winner rewards.
        /// </summary>
        /// <returns></returns>
        public RaceWinnerRewardManager GetRaceWinnerRewards()
        {
            return m_RaceLeagueRewardManager;
        }

        /// <summary>
        /// Gets the game asset bundle.
        /// </summary>
        /// <value>
        /// The game asset bundle.
        /// </value>
        public GameAssetBundleManager GameAssetBundle
        {
            // Lazily looks up the GameAssetBundleManager on this same GameObject; stays null if
            // the component was not added.
            get
            {
                if (null == m_GameAssetBundleManager)
                {
                    m_GameAssetBundleManager = GetComponent<GameAssetBundleManager>();
                }

                return m_GameAssetBundleManager;
            }
        }

        /// <summary>
        /// Awakes this instance.
        /// </summary>
        private void Awake()
        {
            // The first instance becomes the singleton and survives scene loads. Duplicates
            // brought in by reloading the scene destroy themselves, so the managers are built only
            // once.
            if (_Instance == null)
            {
                _Instance = this;
                DontDestroyOnLoad(gameObject);
                InitializeManager();
            }
            else
            if (_Instance != this)
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        private void Start()
        {
            // Localization is looked up in Start, not Awake, so the component's own Awake has
            // already run. A duplicate destroyed in Awake gets no Start, so it never reaches this
            // line.
            localizeManager = GetComponent<LocalizeManager>();
            LoadGameAssets();
        }

        /// <summary>
        /// Fixes the update.
        /// </summary>
        private void FixedUpdate()
        {
        }

        /// <summary>
        /// Determines whether this instance is finished.
        /// </summary>
        /// <returns></returns>
        private System.Collections.IEnumerator IsFinished()
        {
            while (!IsLoadedGameAssets)
            {
                yield return new WaitForSeconds(1.0f);
            }

            SceneManager.LoadScene(GameManager.SceneMainMenuName);
        }

        /// <summary>
        /// Initializes the manager.
        /// </summary>
        private void InitializeManager()
        {
            // Only constructs the managers; their data is loaded later in Start, so other objects'
            // Awake calls see empty managers.
            m_HoverManager = new HoverManager();
            m_HoverImplementation = new HoverImplementationManager();
            m_PartManager = new PartManager();
            m_ItemManager = new ItemManager();
            m_Assetbundle = new AssetbundlesManager();
            m_PaymentManager = new PaymentManager();
            m_Product = new ProductManager();
            m_ResourceManager = new ResourceManager();
            m_StoreMarketManager = new StoreMarketManager();
            m_GaragePurchase = new GaragePurchaseManager();
            m_AdvertisementManager = new AdvertisementManager();
            m_RaceLeagueManager = new RaceLeagueManager();
            m_RaceLeagueRewardManager = new RaceWinnerRewardManager();
        }

        /// <summary>
        /// Loads the game assets.
        /// </summary>
        private void LoadGameAssets()
        {
            m_HoverManager.LoadGameAssets();
            m_HoverImplementation.LoadGameAssets();
            m_PartManager.LoadGameAssets();
            m_ItemManager.LoadGameAssets();
            m_GaragePurchase.LoadGameAssets();
            m_Assetbundle.LoadGameAssets();
            m_PaymentManager.LoadGameAssets();
            m_Product.LoadGameAssets();
            m_ResourceManager.LoadGameAssets();
            m_StoreMarketManager.LoadGameAssets();
            m_GaragePurchase.LoadGameAssets();
            m_GaragePurchase.LoadGameAssetWithProductPayment(m_PaymentManager, m_Product, m_Assetbundle, m_HoverManager, m_PartManager, m_ItemManager, m_HoverImplementation);
            // Advertisement and league data load after the garage step and do not depend on it
            // here.
            m_AdvertisementManager.LoadGameAssets();
            m_RaceLeagueManager.LoadGameAssets();
            m_RaceLeagueRewardManager.LoadGameAssets();
        }

        #endregion Methods
    }
}
