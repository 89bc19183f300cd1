/*
 * Checks that GameManager.LoadScene passes through the loading scene. The test sets up a fresh
 * manager, the host scenes and the asset managers, then records each scene load through
 * EngineHost.SceneLoaded while frames run until the main menu is active.
 */
using System;
using System.Collections.Generic;
using GalroVan;
using GalroVan.HoverKing;
using GalroVan.HoverKing.Managers;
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
            // Instance is read right after AddComponent, relying on the component setting it when
            // added.
            new GameObject("GameManager").AddComponent<GameManager>();
            return GameManager.Instance;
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
            // The handler is removed so that loads in later tests are not appended to this list.
            EngineHost.SceneLoaded -= onLoaded;

            Assert.True(arrived);
            // Exactly two loads happen: the loading scene, then the target scene, with nothing
            // else in between.
            Assert.Equal(new[] { GameManager.SceneLoadingName, GameManager.SceneMainMenuName }, loaded);
            Assert.Equal("DES_ARRIVE_PLANET", manager.LoadSceneData.DescriptionName);
            // The same manager survives both scene changes.
            Assert.Same(manager, GameManager.Instance);
        }
    }
}
