// The host's part, as the Unity player does it: the scene list, the first scene and the frames.
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using GalroVan;
using GalroVan.HoverKing;
using GalroVan.HoverKing.Backends;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Scenes;
using GalroVan.HoverKing.Developments;
using GalroVan.HoverKing.Race;
using GalroVan.HoverKing.UserInterfaces;
using GalroVan.HoverKing.UserInterfaces.GameWaitRoom;
using GalroVan.HoverKing.UserInterfaces.MainRoom;

namespace Example
{
    public static class HostScenes
    {
        // Scene name -> its root objects, each the component types on it.
        public static void Register()
        {
            var scenes = EngineHost.Scenes;
            scenes.Clear();
            // A race room's scene also holds its course's RaceManager.
            Type[][] Race(params Type[][] roots) => [.. roots, [typeof(RaceManager), typeof(RaceScene)]];
            scenes[GameManager.GameVersionSceneName] = new[]
            {
                new[] { typeof(GameManager) },
                new[] { typeof(AuthorizationServices) },
                new[] { typeof(GameAssetsManager), typeof(GameAssetBundleManager), typeof(LocalizeManager) },
                new[] { typeof(GameVersionControl) },
                new[] { typeof(GameVersionScene) },
            };
            scenes[GameManager.SceneLoadingName] = new[] { new[] { typeof(LoadSceneControl) } };
            scenes[GameManager.SceneTutorialGameRoom] = Race([typeof(TutorialGameRoomControl)], [typeof(Canvas), typeof(CanvasGroup)], [typeof(TutorialRaceScene), typeof(CameraIntroScene)]);
            scenes[GameManager.SceneTutorialGarageName] = new[] { new[] { typeof(TutorialGarageRoomControl) }, new[] { typeof(GarageScene) } };
            scenes[GameManager.SceneMainMenuName] = new[] { new[] { typeof(MainMenuSceneControl) }, new[] { typeof(Canvas), typeof(MainMenuOptionsContentControl) }, new[] { typeof(MainMenuScene) } };
            // The race slots start before the garage, which puts the equipped consumables into them as it starts.
            scenes[GameManager.SceneGarageName] = new[] { new[] { typeof(OwnedConsumeItemControl) }, new[] { typeof(GarageRoomControl) }, new[] { typeof(GarageScene) } };
            scenes[GameManager.SceneMarketName] = new[] { new[] { typeof(MarketRoomControl) }, new[] { typeof(StoreScene) } };
            scenes[GameManager.SceneGameWaitRoomName] = new[] { new[] { typeof(WaitGameRoomControl) }, new[] { typeof(WaitRoomScene) } };
            scenes["3.GameRoom.Port"] = Race([typeof(GameRoomControl)], [typeof(Canvas)]);
            scenes[DevelopmentMainMenuControl.SceneMainMenu] = new[] { new[] { typeof(DevelopmentMainMenuControl) } };
            scenes[DevelopmentMainMenuControl.SceneAuthenticate] = new[] { new[] { typeof(AuthenticationControl) } };
            scenes[DevelopmentMainMenuControl.SceneItemGameRoom] = Race([typeof(ItemGameRoomControl)], [typeof(ItemRoomScene)]);
            scenes[DevelopmentMainMenuControl.SceneMessageBox] = new[] { new[] { typeof(MessageBoxSceneControl) } };
            scenes[DevelopmentMainMenuControl.SceneTutorialGameRoom] = Race([typeof(DevelopmentTutorialGameRoomControl)], [typeof(Canvas), typeof(CanvasGroup)], [typeof(TutorialRaceScene), typeof(CameraIntroScene)]);
            scenes[DevelopmentMainMenuControl.SceneRaceRewardAnimation] = new[] { new[] { typeof(DevelopmentRaceRewardAnimControl) }, new[] { typeof(RaceRewardAnimationScene) } };
            // Development scenes that no code opens by name: named after their controls.
            scenes["Dev_HoverControlRoom"] = Race([typeof(HoverControllorGameRoomControl)]);
            scenes["Dev_RaceRecording"] = Race([typeof(DevelopmentRaceRecordingControl)], [typeof(Canvas), typeof(CanvasGroup)], [typeof(CameraIntroScene)]);
            scenes["Dev_RaceResult"] = new[] { new[] { typeof(DevelopmentRaceResultControl) }, new[] { typeof(Canvas) } };
            scenes["Dev_MainMenuOptions"] = new[] { new[] { typeof(DevelopmentMainMenuOptionsControl) }, new[] { typeof(MainMenuOptionsContentControl) },
                new[] { typeof(Canvas) }, new[] { typeof(GameManager) } };
            scenes["Dev_UIAnimation"] = new[] { new[] { typeof(UIAnimationSceneControl) }, new[] { typeof(Canvas) }, new[] { typeof(UnityEngine.EventSystems.EventSystem) }, new[] { typeof(UIAnimationScene) } };
            scenes["Dev_StorePurchase"] = new[] { new[] { typeof(DevelopmentStorePurchaseControl) }, new[] { typeof(StoreScene) } };
            scenes["Dev_JWT"] = new[] { new[] { typeof(JWTSceneControl) } };
            scenes["AndroidFileDemo"] = new[] { new[] { typeof(AndroidFileDemo) } };
            scenes["Dev_BezierDemo"] = new[] { new[] { typeof(Demo), typeof(BezierLines) }, new[] { typeof(Camera), typeof(BezierDemoScene) } };
            scenes["Dev_FacebookPay"] = new[] { new[] { typeof(GameManager).Assembly.GetType("Facebook.Unity.Example.Pay") } };
        }
    }

    // What a scene file holds besides its root objects' types, placed by one small component of that scene.
    public abstract class SceneContent : MonoBehaviour
    {
        // A blank prefab that the scene file references; the engine stand-in gives it a placeholder.
        [SerializeField]
        GameObject m_Prefab = null;

        // A field of the object's class or of a class it derives from, public or not, as the scene file sets it.
        static FieldInfo Info(object o, string field)
        {
            for (var t = o.GetType(); ; t = t.BaseType)
                if (t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is { } f) return f;
        }
        public static T Get<T>(object o, string field) => (T)Info(o, field).GetValue(o);
        protected static void Set(object o, string field, object value) => Info(o, field).SetValue(o, value);

        // Copies of the blank prefab under the parent, each with its T.
        protected T[] Make<T>(int count, Component parent) where T : Component =>
            Enumerable.Range(0, count).Select(i => Instantiate(m_Prefab, parent.transform).GetComponent<T>()).ToArray();
        protected ConsumeItemElement[] Slots(int count, Component bar) => Make<OwnedConsumeItem>(count, bar).ToArray<ConsumeItemElement>();

        protected static void Hide(object control, Type declaring)
        {
            foreach (var f in declaring.GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                if (f.FieldType == typeof(GameObject) && f.Name.StartsWith("m_Tutorial")) ((GameObject)f.GetValue(control)).SetActive(false);
        }
    }

    // The first scene: the market box prefab's title names its localisation key.
    public class GameVersionScene : SceneContent
    {
        void Awake() => Set(Get<GameObject>(FindObjectOfType<GameManager>(), "m_PrefabMessageBoxMarket").GetComponent<MessageBoxMarket>(), "LocalizationName", "STR_INSUFFICIENT_COST");
    }

    // Every race scene: three slots in each item bar.
    public class RaceScene : SceneContent
    {
        void Awake()
        {
            foreach (var bar in FindObjectsOfType<AbstractConsumeItemControl>())
                Set(bar, "m_ConsumeItems", Slots(3, bar));
        }
    }

    // The race scenes that open with the camera's fly-around: its clip's event ends the intro after the clip's length.
    public class CameraIntroScene : SceneContent
    {
        const float IntroSeconds = 3f;

        IEnumerator Start()
        {
            GameCameraAnimEventListener intro = null;
            yield return new WaitUntil(() => (intro = FindObjectOfType<GameCameraAnimEventListener>()) != null && Get<object>(intro, "onDoItAnimEventComplated") != null);
            yield return new WaitForSeconds(IntroSeconds);
            intro.OnComplatedAnim();
        }
    }

    // A lesson prompt's clip: its event slows the race while the prompt shows.
    public class TutorialPromptClip : MonoBehaviour
    {
        void OnEnable() => GetComponent<TutorialAnimation>().OnComplatedAnim();
    }

    // The tutorial race (and its development scene): a lesson area (TutorialArea trigger box) of each kind across the
    // course of Races/TutorialGameRoom.json, the prompts hidden with their clips, and the missile target's place and race point.
    public class TutorialRaceScene : SceneContent
    {
        static readonly (TutorialArea.TutorialKind kind, float z)[] s_Areas =
        {
            (TutorialArea.TutorialKind.Movement, 20), (TutorialArea.TutorialKind.ItemBox, 60), (TutorialArea.TutorialKind.WeaponEquipment, 110),
            (TutorialArea.TutorialKind.UseShield, 160), (TutorialArea.TutorialKind.UseBoost, 210),
        };

        void Awake()
        {
            foreach (var (kind, z) in s_Areas)
            {
                var area = new GameObject("TutorialArea_" + kind);
                area.transform.position = new Vector3(0, 2, z);
                Set(area.AddComponent<TutorialArea>(), "m_Kind", kind);
                var box = area.GetComponent<BoxCollider>();
                box.isTrigger = true;
                box.size = new Vector3(30, 20, 4);
                box.center = new Vector3(0, 5, 0);
            }
            var control = FindObjectOfType<TutorialGameRoomControl>();
            Hide(control, typeof(TutorialGameRoomControl));
            foreach (var prompt in new[] { "Movement", "DescriptItemBox", "ConsumeItemEquipment", "UseShield", "Boost" })
                Get<GameObject>(control, "m_Tutorial" + prompt).AddComponent<TutorialPromptClip>();
            // The missile target waits ahead of the weapon area, headed for race point 3.
            var target = new GameObject("MissileHover");
            target.transform.position = new Vector3(0, 2, 130);
            Set(control, "m_trMissileHover", target.transform);
            Set(control, "m_MissileHoverRacePointPathId", 3);
        }
    }

    // The garage (and the tutorial garage): a tab of each section, three race slots, two rows with their prices in the
    // item dialog, and what the purchase, equip and item-purchase buttons call; the tutorial's prompts start hidden.
    public class GarageScene : SceneContent
    {
        void Awake()
        {
            var garage = FindObjectOfType<GarageRoomControl>();
            var tabs = Make<GarageSection>(4, this);
            for (int i = 0; i < tabs.Length; i++) tabs[i].Kind = (GarageSection.SectionKind)(i + 1);
            Set(garage, "m_GarageSections", tabs.ToList());
            var bar = Get<OwnedConsumeItemControl>(garage, "m_OwnedConsumeItemControl");
            Set(bar, "m_ConsumeItems", Slots(3, bar));
            var dialog = Get<ItemPurchaseControl>(garage, "m_ItemPurchaseControl");
            Set(dialog, "m_Elements", Make<GarageElement>(2, dialog));
            Set(dialog, "m_Payments", Make<InGamePayment>(2, dialog));
            var purchase = Get<GameObject>(garage, "m_Purchase");
            purchase.GetComponent<Button>().onClick.AddListener(purchase.GetComponent<InGamePayment>().OnClickedPurchase);
            Get<GameObject>(garage, "m_Equiped").GetComponent<Button>().onClick.AddListener(garage.OnClickedEquiped);
            Get<GameObject>(garage, "m_ItemPurchase").GetComponent<Button>().onClick.AddListener(garage.OnClickedConsumeItemPurchase);
            if (garage is TutorialGarageRoomControl)
                Hide(garage, typeof(TutorialGarageRoomControl));
        }
    }

    // The wait room's two entries, each for its league of RaceLeagues.json.
    public class WaitRoomScene : SceneContent
    {
        void Awake()
        {
            var room = FindObjectOfType<WaitGameRoomControl>();
            Set(Get<WaitGameRoomContentControl>(room, "m_WaitGameRoomContentPort"), "m_RaceLeagueId", 1);
            Set(Get<WaitGameRoomContentControl>(room, "m_WaitGameRoomContentPortLeague"), "m_RaceLeagueId", 2);
        }
    }

    // The market's section panels, and the store preview's: two boards of offer tiles each, taking two offers and the rest.
    public class StoreScene : SceneContent
    {
        void Awake()
        {
            var market = FindObjectOfType<MarketRoomControl>();
            var preview = FindObjectOfType<DevelopmentStorePurchaseControl>();
            var panels = market != null ? new[] { "panelDiamonds", "panelCoins", "panelBatteries" }.Select(n => Get<GameObject>(market, n).transform)
                : new[] { "m_Diamonds", "m_Coins", "m_Batteries" }.Select(n => Get<CanvasRenderer>(preview, n).transform);
            foreach (var panel in panels)
            {
                var boards = Make<StorePurchaseBoard>(2, panel);
                boards[0].ElementMaxCount = 2;
                boards[1].ElementMaxCount = 5;
            }
        }
    }

    // The main menu's ad panel: a slot for each round but the last, which has its own.
    public class MainMenuScene : SceneContent
    {
        void Awake()
        {
            var panel = Get<AdvertisementDomainControl>(FindObjectOfType<MainMenuSceneControl>(), "m_AdvertisementDomainControl");
            Set(panel, "m_AdvertisementRewards", Make<AdvertisementReward>(5, panel));
        }
    }

    // The item room leaves its target to be chosen at run time, and holds two cameras, the first the main one.
    public class ItemRoomScene : SceneContent
    {
        void Awake()
        {
            var room = FindObjectOfType<ItemGameRoomControl>();
            room.targetHoverController = null;
            var cameras = new[] { new GameObject("Camera") { tag = "MainCamera" }, new GameObject("Camera2") };
            Set(room, "cameras", Array.ConvertAll(cameras, c => c.AddComponent<Camera>()));
        }
    }

    // The reward animation's board: a row for each of the six ranks.
    public class RaceRewardAnimationScene : SceneContent
    {
        void Awake()
        {
            var board = Get<RaceRewardContentControl>(FindObjectOfType<DevelopmentRaceRewardAnimControl>(), "raceRewardContentControl");
            Set(board, "m_Elements", Make<RaceRewardElementContentControl>(6, board));
        }
    }

    // The UI animation scene's progress-circle buttons: a label with its seconds; a tap selects the button and makes its circle.
    public class UIAnimationScene : SceneContent
    {
        void Awake()
        {
            var control = FindObjectOfType<UIAnimationSceneControl>();
            foreach (int seconds in new[] { 3, 5 })
            {
                var button = Make<Button>(1, this)[0];
                button.GetComponentInChildren<Text>().text = seconds.ToString();
                button.onClick.AddListener(() =>
                {
                    UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(button.gameObject);
                    control.OnClicked_MakeCircle(seconds);
                });
            }
        }
    }

    // The Bezier demo's camera stands back from the demo's plane, facing it.
    public class BezierDemoScene : MonoBehaviour
    {
        void Awake() => transform.position = new Vector3(0, 0, -10);
    }

    public static class Program
    {
        // dotnet run --project example [seconds]: runs until Ctrl+C, or for the given seconds.
        public static void Main(string[] args)
        {
            double seconds = args.Length > 0 ? double.Parse(args[0]) : double.MaxValue;
            bool stop = false;
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop = true; };
            HostScenes.Register();
            EngineHost.SceneLoaded += name => Console.WriteLine("scene: " + name);
            UnityEngine.SceneManagement.SceneManager.LoadScene(GameManager.GameVersionSceneName);
            var clock = Stopwatch.StartNew();
            while (!stop && clock.Elapsed.TotalSeconds < seconds)
            {
                EngineHost.RunFrame();
                Thread.Sleep(TimeSpan.FromSeconds(Time.fixedDeltaTime));
            }
        }
    }
}
