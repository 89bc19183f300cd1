using System;
using System.IO;
using GalroVan.HoverKing;
using GalroVan.HoverKing.Backends.Protocols.Games;
using UnityEngine;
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
    }
}
