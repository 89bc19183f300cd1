// The host's part, as the Unity player does it: the scene list, the first scene and the frames.
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine;
using GalroVan;
using GalroVan.HoverKing;
using GalroVan.HoverKing.Backends;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Scenes;
using GalroVan.HoverKing.Developments;
using GalroVan.HoverKing.Race;
using GalroVan.HoverKing.UserInterfaces;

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
            Type[][] Race(params Type[][] roots) => [.. roots, [typeof(RaceManager)]];
            scenes[GameManager.GameVersionSceneName] = new[]
            {
                new[] { typeof(GameManager) },
                new[] { typeof(AuthorizationServices) },
                new[] { typeof(GameAssetsManager), typeof(GameAssetBundleManager), typeof(LocalizeManager) },
                new[] { typeof(GameVersionControl) },
            };
            scenes[GameManager.SceneLoadingName] = new[] { new[] { typeof(LoadSceneControl) } };
            scenes[GameManager.SceneTutorialGameRoom] = Race([typeof(TutorialGameRoomControl)], [typeof(Canvas), typeof(CanvasGroup)], [typeof(TutorialRaceScene)]);
            scenes[GameManager.SceneTutorialGarageName] = new[] { new[] { typeof(TutorialGarageRoomControl) } };
            scenes[GameManager.SceneMainMenuName] = new[] { new[] { typeof(MainMenuSceneControl) }, new[] { typeof(Canvas), typeof(MainMenuOptionsContentControl) } };
            // The race slots start before the garage, which puts the equipped consumables into them as it starts.
            scenes[GameManager.SceneGarageName] = new[] { new[] { typeof(OwnedConsumeItemControl) }, new[] { typeof(GarageRoomControl) } };
            scenes[GameManager.SceneMarketName] = new[] { new[] { typeof(MarketRoomControl) } };
            scenes[GameManager.SceneGameWaitRoomName] = new[] { new[] { typeof(WaitGameRoomControl) } };
            scenes["3.GameRoom.Port"] = Race([typeof(GameRoomControl)], [typeof(Canvas)]);
            scenes[DevelopmentMainMenuControl.SceneMainMenu] = new[] { new[] { typeof(DevelopmentMainMenuControl) } };
            scenes[DevelopmentMainMenuControl.SceneAuthenticate] = new[] { new[] { typeof(AuthenticationControl) } };
            scenes[DevelopmentMainMenuControl.SceneItemGameRoom] = Race([typeof(ItemGameRoomControl)]);
            scenes[DevelopmentMainMenuControl.SceneMessageBox] = new[] { new[] { typeof(MessageBoxSceneControl) } };
            scenes[DevelopmentMainMenuControl.SceneTutorialGameRoom] = Race([typeof(DevelopmentTutorialGameRoomControl)], [typeof(Canvas), typeof(CanvasGroup)]);
            scenes[DevelopmentMainMenuControl.SceneRaceRewardAnimation] = new[] { new[] { typeof(DevelopmentRaceRewardAnimControl) } };
            // Development scenes that no code opens by name: named after their controls.
            scenes["Dev_HoverControlRoom"] = Race([typeof(HoverControllorGameRoomControl)]);
            scenes["Dev_RaceRecording"] = Race([typeof(DevelopmentRaceRecordingControl)], [typeof(Canvas), typeof(CanvasGroup)]);
            scenes["Dev_RaceResult"] = new[] { new[] { typeof(DevelopmentRaceResultControl) }, new[] { typeof(Canvas) } };
            scenes["Dev_MainMenuOptions"] = new[] { new[] { typeof(DevelopmentMainMenuOptionsControl) }, new[] { typeof(MainMenuOptionsContentControl) },
                new[] { typeof(Canvas) }, new[] { typeof(GameManager) } };
            scenes["Dev_UIAnimation"] = new[] { new[] { typeof(UIAnimationSceneControl) }, new[] { typeof(Canvas) }, new[] { typeof(UnityEngine.EventSystems.EventSystem) } };
            scenes["Dev_StorePurchase"] = new[] { new[] { typeof(DevelopmentStorePurchaseControl) } };
            scenes["Dev_JWT"] = new[] { new[] { typeof(JWTSceneControl) } };
            scenes["AndroidFileDemo"] = new[] { new[] { typeof(AndroidFileDemo) } };
            scenes["Dev_BezierDemo"] = new[] { new[] { typeof(Demo), typeof(BezierLines) }, new[] { typeof(Camera) } };
            scenes["Dev_FacebookPay"] = new[] { new[] { typeof(GameManager).Assembly.GetType("Facebook.Unity.Example.Pay") } };
        }
    }

    // What the tutorial race's scene file holds besides its root objects' types: a lesson area (TutorialArea trigger
    // box) of each kind across the course of Races/TutorialGameRoom.json, and the missile target's place and race point.
    public class TutorialRaceScene : MonoBehaviour
    {
        static readonly (TutorialArea.TutorialKind kind, float z)[] s_Areas =
        {
            (TutorialArea.TutorialKind.Movement, 20), (TutorialArea.TutorialKind.ItemBox, 60), (TutorialArea.TutorialKind.WeaponEquipment, 110),
            (TutorialArea.TutorialKind.UseShield, 160), (TutorialArea.TutorialKind.UseBoost, 210),
        };

        static void Set(object component, string field, object value) =>
            component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);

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
            // The lesson prompts are hidden until their lessons show them.
            var control = FindObjectOfType<TutorialGameRoomControl>();
            foreach (var f in typeof(TutorialGameRoomControl).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                if (f.FieldType == typeof(GameObject) && f.Name.StartsWith("m_Tutorial")) ((GameObject)f.GetValue(control)).SetActive(false);
            // The missile target waits ahead of the weapon area, headed for race point 3.
            var target = new GameObject("MissileHover");
            target.transform.position = new Vector3(0, 2, 130);
            Set(control, "m_trMissileHover", target.transform);
            Set(control, "m_MissileHoverRacePointPathId", 3);
        }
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
