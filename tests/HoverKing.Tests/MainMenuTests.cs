/*
 * Main-menu features for a new player: the options window, help and terms links, social screens,
 * Facebook linking, battery recharge and advertisement rewards. Restart resets the engine but
 * keeps the persistent folder and the signed-in user, then runs from the game-version scene back
 * to the main menu. LinkFacebook turns logging on and captures the console while a Facebook link
 * runs.
 */
using System;
using System.IO;
using System.Linq;
using GalroVan.HoverKing;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Scenes;
using GalroVan.HoverKing.UserInterfaces;
using GalroVan.HoverKing.UserInterfaces.MainRoom;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static HoverKing.Tests.GameRun;
using Object = UnityEngine.Object;

namespace HoverKing.Tests
{
    public class MainMenuTests
    {
        /// <summary>
        /// Read again from the current GameManager on every use, so after a restart it gives the
        /// new manager's wallet.
        /// </summary>
        static Wallet Wallet => GameManager.Instance.GetOwnerGamer().Wallet;

        // The options window, opened by the wallet bar's system button.
        static MainMenuDomainControl OpenOptions()
        {
            // The options window is reached through the system button of the wallet bar.
            Click(Object.FindObjectOfType<MainMenuOptionsContentControl>(), "m_SystemButton");
            return Object.FindObjectOfType<MainMenuDomainControl>();
        }

        // The next start of the game on this device: same settings file, same signed-in user.
        static void Restart()
        {
            // Unlike GameRun.Start, this keeps the server state, the sign-in and the persistent
            // path, so saved settings and the user come back.
            EngineHost.Reset();
            SceneManager.LoadScene(GameManager.GameVersionSceneName);
            Assert.True(GameRun.RunUntilScene(GameManager.SceneMainMenuName));
        }

        static string LinkFacebook(Func<bool> until) => Console(() =>
        {
            // Logging is turned on inside the capture, so the game's log lines reach the captured
            // console.
            Debug.unityLogger.logEnabled = true;
            Field<MenuGamerContentControl>(OpenOptions(), "gamerContentControl").OnClicked_LinkFacebook();
            Assert.True(EngineHost.RunUntil(until, 300));
        });

        [Fact]
        public void OptionsChangeTheGameAndComeBackAtTheNextStart()
        {
            StartMainMenu();
            var domain = OpenOptions();
            // Korean and quality 5 are chosen, and shadow, music and sound effects are each
            // toggled once, which turns them off.
            Field<OptionDomainControl>(domain, "languageOptionDomainControl").OnClicked();
            Object.FindObjectsOfType<LanguageContentControl>().Single(row => row.LanguageKind == ELanguageKind.Korean).OnPointerUp(null);
            Field<Dropdown>(domain, "qualities").value = 5;
            foreach (var name in new[] { "shadowOptionDomainControl", "soundOptionDomainControl", "soundEffectOptionDomainControl" })
                Field<OptionDomainControl>(domain, name).OnClicked();
            domain.OnClickedExit();

            // Checked once right after closing the window and again after a restart, to show the
            // settings were both applied and saved.
            Action applied = () =>
            {
                var options = GameManager.Instance.GameOptions;
                Assert.Equal((ELanguageKind.Korean, 5, false, false, false), (options.LanguageKind, options.Quality, options.IsShadow, options.IsOnMusic, options.IsOnSoundEffect));
                Assert.Equal(ELanguageKind.Korean, GameAssetsManager.Instance.LanguageKind);
                Assert.Equal((5, ShadowQuality.Disable), (QualitySettings.GetQualityLevel(), QualitySettings.shadows));
                Assert.False(Field<AudioSource>(GameManager.Instance, "m_MusicAudioSource").enabled);
            };
            applied();
            Restart();
            applied();
        }

        [Fact]
        public void HelpAndTermsOpenTheSupportMailAndThePolicyPage()
        {
            StartMainMenu();
            var domain = OpenOptions();
            string text = Console(() => { domain.OnClicked_HelpAndSupport(); domain.OnClicked_TermsOfService(); });

            // The signed-in user's id must end the encoded mail body. The pattern escapes the
            // question mark and lets ".*" match the rest of the body text.
            string uid = GalroVan.HoverKing.Backends.AuthorizationServices.Instance.GetAuth().CurrentUser.UserId;
            Assert.Matches("Application.OpenURL: mailto:support@studio.example\\?subject=%5bHOVERKING%5d%20Need%20support.&body=I%20need.*Id%20%3a%20" + uid, text);
            Assert.Contains("Application.OpenURL: https://www.studio.example/policies", text);
        }

        [Fact]
        public void AchievementsAndLeaderboardOpenThroughSocial()
        {
            StartMainMenu();
            var menu = Object.FindObjectOfType<MainMenuSceneControl>();
            string text = Console(() => { menu.OnClicked_SocialAchievement(); menu.OnClicked_SocialLeaderboard(); });

            Assert.Contains("Social.ShowAchievementsUI", text);
            Assert.Contains("Social.ShowLeaderboardUI", text);
        }

        [Fact]
        public void LinkFacebookRewardsOnceThenStartsAgainAndASecondLinkIsRefused()
        {
            StartMainMenu();
            int diamond = Wallet.Diamond;
            // The link raises a box and logs the analytics event; the reward is 100 diamonds.
            Assert.Contains("[Analytics] link_facebook", LinkFacebook(() => null != Object.FindObjectOfType<MessageBoxContent>()));
            Assert.Equal(diamond + 100, Wallet.Diamond);
            var confirm = Field<Button>(Object.FindObjectOfType<MessageBoxContent>(), "m_ConformButton");
            // The confirm button becomes usable only after some frames.
            Assert.True(EngineHost.RunUntil(() => confirm.interactable, 100));
            // The reload's duplicate managers, destroyed in their Awake, get no Start.
            Assert.DoesNotContain("NullReferenceException", Console(() =>
            {
                Debug.unityLogger.logEnabled = true;
                confirm.onClick.Invoke();
                Assert.True(GameRun.RunUntilScene(GameManager.GameVersionSceneName));
            }));
            Assert.True(GameRun.RunUntilScene(GameManager.SceneMainMenuName));
            // After the reload, the saved configuration records Facebook as the way the player
            // signs in.
            Assert.Equal(AuthorizationKind.Facebook, GameManager.Instance.LoadConfiguration().Authorization);

            // Again after a reinstall (no settings): Firebase already holds the link, the server refuses it.
            File.Delete(Path.Combine(Application.persistentDataPath, "ClientConfiguration.json"));
            // With the settings file deleted, the restart behaves like a new install.
            Restart();
            // The refused link logs its failure and goes back through the loading scene to the
            // main menu. The diamonds stay as they were, so no second reward is given.
            Assert.Contains("FacebookList is failed", LinkFacebook(() => GameManager.SceneLoadingName == SceneManager.GetActiveScene().name));
            Assert.True(GameRun.RunUntilScene(GameManager.SceneMainMenuName));
            Assert.Equal(diamond + 100, Wallet.Diamond);
        }

        [Fact]
        public void BatteryRechargesAfterTheWaitAndTooEarlyTheServerRefuses()
        {
            // A new account 21 minutes after its last recharge, at 40 of 50.
            Wallet starting = GameRun.Server.StartingWallet;
            starting.Battery = 40;
            // 1260 seconds is 21 minutes before now.
            starting.RechargeDateTimeSeconds = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 1260;
            // The shared starting wallet is put back even if the start-up fails.
            try { StartMainMenu(); } finally { starting.Battery = 50; starting.RechargeDateTimeSeconds = 0; }

            // After the wait, the battery rises from 40 to 42, and a new recharge time is
            // recorded.
            Assert.True(EngineHost.RunUntil(() => 42 == Wallet.Battery, 300));
            long next = Wallet.RechargeDateTimeSeconds;

            // A clock ten minutes ahead asks too early: the server refuses and its wallet stays.
            Wallet.RechargeDateTimeSeconds -= 600;
            // The server refuses the early request, and the client takes back the server's
            // recharge time.
            Assert.True(EngineHost.RunUntil(() => next == Wallet.RechargeDateTimeSeconds, 300));
            Assert.Equal(42, Wallet.Battery);
        }

        [Fact]
        public void AdRewardsEachRoundUpToTheDailyCapThenSendsNoRequest()
        {
            StartMainMenu();
            var menu = Object.FindObjectOfType<MainMenuSceneControl>();
            var owner = GameManager.Instance.GetOwnerGamer();
            var (coin, diamond) = (Wallet.Coin, Wallet.Diamond);
            // Each round is one press, and the test waits until the counter of rounds done reaches
            // that round, up to MaxRound.
            for (int round = 1; round <= GameAssetsManager.Instance.GetAdvertisement().MaxRound; round++)
            {
                menu.OnClickedAdvertisement();
                Assert.True(EngineHost.RunUntil(() => round == owner.GetAdvertisements()?.ResetSumCount, 300));
            }
            // Rounds 1-6: coins 100, battery 1, coins 100, diamonds 5, battery 1, coins 300.
            Assert.Equal((coin + 500, diamond + 5), (Wallet.Coin, Wallet.Diamond));

            // Past the cap the closed panel shows again and no request goes out (no new state comes back).
            var (advertisements, panel) = (owner.GetAdvertisements(), Field<AdvertisementDomainControl>(menu, "m_AdvertisementDomainControl"));
            // Past the cap, pressing the button shows the closed panel again. The state object
            // stays the same, which shows no request was answered.
            panel.OnClickedExitButton();
            menu.OnClickedAdvertisement();
            Frames(50);
            Assert.Same(advertisements, owner.GetAdvertisements());
            Assert.True(panel.gameObject.activeInHierarchy);

            // So too after a new start, whose main menu asks for the day's state.
            Restart();
            (menu, owner) = (Object.FindObjectOfType<MainMenuSceneControl>(), GameManager.Instance.GetOwnerGamer());
            // After the restart, the main menu asks for the day's state; the test waits until it
            // has arrived before pressing again.
            Assert.True(EngineHost.RunUntil(() => null != owner.GetAdvertisements(), 300));
            (advertisements, panel) = (owner.GetAdvertisements(), Field<AdvertisementDomainControl>(menu, "m_AdvertisementDomainControl"));
            menu.OnClickedAdvertisement();
            Frames(50);
            Assert.Same(advertisements, owner.GetAdvertisements());
            Assert.True(panel.gameObject.activeInHierarchy);
        }
    }
}
