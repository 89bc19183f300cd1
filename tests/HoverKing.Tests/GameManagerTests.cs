using System;
using System.Collections.Generic;
using System.IO;
using GalroVan;
using GalroVan.HoverKing;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Backends.Protocols.Games;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace HoverKing.Tests
{
    public class GameManagerTests
    {
        static GameManager StartRun()
        {
            EngineHost.Reset();
            new GameObject("GameManager").AddComponent<GameManager>();
            return GameManager.Instance;
        }

        [Fact]
        public void SavedSettingsComeBackInANewRun()
        {
            string folder = Path.Combine(Path.GetTempPath(), "gm-tests-" + Guid.NewGuid().ToString("N"));
            Application.persistentDataPath = folder;

            var manager = StartRun();
            manager.SetAuthorizationKind(AuthorizationKind.Facebook);
            manager.GameOptions.Quality = 1;
            manager.GameOptions.IsShadow = false;
            manager.GameOptions.IsOnMusic = false;
            manager.GameOptions.LanguageKind = ELanguageKind.Korean;
            manager.SaveConfiguration();

            manager = StartRun();
            var configuration = manager.LoadConfiguration();
            Assert.Equal(AuthorizationKind.Facebook, configuration.Authorization);
            Assert.Equal(1, manager.GameOptions.Quality);
            Assert.False(manager.GameOptions.IsShadow);
            Assert.False(manager.GameOptions.IsOnMusic);
            Assert.True(manager.GameOptions.IsOnSoundEffect);
            Assert.Equal(ELanguageKind.Korean, manager.GameOptions.LanguageKind);

            // The saved options are applied when the manager starts.
            EngineHost.RunFrame();
            Assert.Equal(1, QualitySettings.GetQualityLevel());
            Assert.Equal(ShadowQuality.Disable, QualitySettings.shadows);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void LoadSceneGoesThroughTheLoadingSceneToTheNamedScene()
        {
            var manager = StartRun();
            Example.HostScenes.Register();
            var assets = new GameObject("GameAssets");
            assets.AddComponent<GameAssetsManager>();
            assets.AddComponent<GameAssetBundleManager>();
            assets.AddComponent<LocalizeManager>();
            Assert.True(EngineHost.RunUntil(() => GameAssetsManager.Instance.GetLocalize()?.IsLoaded == true, 200));

            var loaded = new List<string>();
            Action<string> onLoaded = name => loaded.Add(name);
            EngineHost.SceneLoaded += onLoaded;
            manager.LoadScene(GameManager.SceneMainMenuName, "DES_ARRIVE_PLANET", string.Empty);
            bool arrived = EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == GameManager.SceneMainMenuName, 200);
            EngineHost.SceneLoaded -= onLoaded;

            Assert.True(arrived);
            Assert.Equal(new[] { GameManager.SceneLoadingName, GameManager.SceneMainMenuName }, loaded);
            Assert.Equal("DES_ARRIVE_PLANET", manager.LoadSceneData.DescriptionName);
            Assert.Same(manager, GameManager.Instance);
        }
    }
}
