// The host's part, as the Unity player does it: the scene list, the first scene and the frames.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using GalroVan;
using GalroVan.HoverKing;
using GalroVan.HoverKing.Backends;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Scenes;
using GalroVan.HoverKing.Developments;

namespace Example
{
    public static class HostScenes
    {
        // Scene name -> its root objects, each the component types on it.
        public static void Register()
        {
            var scenes = EngineHost.Scenes;
            scenes.Clear();
            scenes[GameManager.GameVersionSceneName] = new[]
            {
                new[] { typeof(GameManager) },
                new[] { typeof(AuthorizationServices) },
                new[] { typeof(GameAssetsManager), typeof(GameAssetBundleManager), typeof(LocalizeManager) },
                new[] { typeof(GameVersionControl) },
            };
            scenes[GameManager.SceneLoadingName] = new[] { new[] { typeof(LoadSceneControl) } };
            scenes[GameManager.SceneTutorialGameRoom] = new[] { new[] { typeof(TutorialGameRoomControl) } };
            scenes[GameManager.SceneTutorialGarageName] = new[] { new[] { typeof(TutorialGarageRoomControl) } };
            scenes[GameManager.SceneMainMenuName] = new[] { new[] { typeof(MainMenuSceneControl) } };
            scenes[GameManager.SceneGarageName] = new[] { new[] { typeof(GarageRoomControl) } };
            scenes[GameManager.SceneMarketName] = new[] { new[] { typeof(MarketRoomControl) } };
            scenes[GameManager.SceneGameWaitRoomName] = new[] { new[] { typeof(WaitGameRoomControl) } };
            scenes["Track1"] = new[] { new[] { typeof(GameRoomControl) } };
            scenes[DevelopmentMainMenuControl.SceneMainMenu] = new[] { new[] { typeof(DevelopmentMainMenuControl) } };
            scenes[DevelopmentMainMenuControl.SceneAuthenticate] = new[] { new[] { typeof(AuthenticationControl) } };
            scenes[DevelopmentMainMenuControl.SceneItemGameRoom] = new[] { new[] { typeof(ItemGameRoomControl) } };
            scenes[DevelopmentMainMenuControl.SceneMessageBox] = new[] { new[] { typeof(MessageBoxSceneControl) } };
            scenes[DevelopmentMainMenuControl.SceneTutorialGameRoom] = new[] { new[] { typeof(DevelopmentTutorialGameRoomControl) } };
            scenes[DevelopmentMainMenuControl.SceneRaceRewardAnimation] = new[] { new[] { typeof(DevelopmentRaceRewardAnimControl) } };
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
