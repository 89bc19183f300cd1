using System;
using GalroVan.HoverKing;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Developments;
using GalroVan.HoverKing.Games;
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
    // The development scenes, as example/'s scene list holds them.
    public class DevelopmentSceneTests : IDisposable
    {
        // The room is static: each test starts and ends with a new run's.
        public DevelopmentSceneTests() => Dispose();
        /// <summary>
        /// Test 102 sets the time scale itself, so it is put back here as well. Otherwise a later
        /// test in the same run would step at half speed.
        /// </summary>
        public void Dispose() { GameRoomManager.Instance.GameRoom = new GameRoomManager.GameRoomProperties(); Time.timeScale = 1f; }

        /// <summary>
        /// Waits one frame first, so the label shows what the last call wrote.
        /// </summary>
        static string Text(object o, string name) => After(1, () => true) ? Field<Text>(o, name).text : null;
        /// <summary>
        /// The condition is read once, after all the frames have run, not on each frame.
        /// </summary>
        static bool After(int frames, Func<bool> result) { Frames(frames); return result(); }
        static bool Shows(int frames, GameObject o) => After(frames, () => o.activeInHierarchy);

        // After a start-up, a scene by name or from the development menu; a race room runs until the player's hover is made.
        static T Open<T>(string scene) where T : Object
        {
            GameRun.Start(ETutorialStatus.DefaultTutorialStatus, GameManager.SceneTutorialGameRoom);
            // Names starting with "On" are menu handlers, not scenes. For those the main menu
            // loads and the handler opens the scene.
            SceneManager.LoadScene(scene.StartsWith("On") ? DevelopmentMainMenuControl.SceneMainMenu : scene);
            // For a plain scene name no such method exists, so `?.` skips the call.
            typeof(DevelopmentMainMenuControl).GetMethod(scene)?.Invoke(Object.FindObjectOfType<DevelopmentMainMenuControl>(), null);
            var opened = Object.FindObjectOfType<T>();
            // Other controls pass at once. A race room must make the player's hover within 200
            // frames, or the test stops here.
            Assert.True(opened is not AbstractGameRoomControl room || EngineHost.RunUntil(() => room.OwnerHoverController != null, 200));
            return opened;
        }

        [Fact]
        public void AuthenticationSignsInAndOutWithEachButton()
        {
            var a = Open<AuthenticationControl>("OnClicked_Authenticate");
            // Start-up signed in through Play Games: its button is off, achievements and leaderboards on.
            Assert.True(After(1, () => !Field<Button>(a, "signInBtn").interactable && Field<Button>(a, "leaderboardBtn").interactable));
            // Each sign-in ends with a sign-out, so the next button starts from "Not
            // Authenticated.".
            string signIn(Action button)
            {
                button();
                var user = Text(a, "txtFirebase");
                Click(a, "btnFirebaseSignOut");
                Assert.Equal("Not Authenticated.", Text(a, "txtFirebase"));
                return user;
            }
            // No button: this reads the user the start-up signed in.
            var playGames = signIn(() => { });
            // Signing in again through Play Games must give back that same user.
            Assert.Equal(playGames, signIn(() => Click(a, "btnPlayGames")));
            // Facebook is signed into first; only then can Firebase sign in through it.
            Click(a, "facebookSignInBtn");
            Assert.NotEqual(playGames, signIn(() => Click(a, "btnFacebook")));
            Assert.Contains("LocalUser", signIn(() => Click(a, "anonymousBtn")));
            Click(a, "facebookSignOut");
            Assert.Equal("Not Authenticated.", Text(a, "txtFacebook"));
            // A fresh address each run keeps the sign-up from meeting an account left by an
            // earlier run. Sign-up and log-in with the same details must give one user.
            a.OnEndEdit_Email(Guid.NewGuid() + "@example.com");
            a.OnEndEdit_Password("secret");
            Assert.Equal(signIn(a.OnClicked_Editor_Signin), signIn(a.OnClicked_Editor_Login));
        }

        [Fact]
        public void ItemRoomFiresAtTheRivalBoostsDamagesAndSwitchesCameras()
        {
            var room = Open<ItemGameRoomControl>("OnClicked_ItemGameRoom");
            var cams = Field<Camera[]>(room, "cameras");
            room.OnClickedChangedCamera();
            Assert.True(cams[1].gameObject.activeInHierarchy && !cams[0].gameObject.activeInHierarchy);
            // The rivals cycle; an item is fired at the chosen one.
            var rivals = new HoverController[4];
            // The fourth press lands on the first rival again, as with three rivals taken in turn.
            // That leaves rivals[0] chosen when the missile is fired.
            for (int i = 0; i < 4; i++) { room.OnClicked_FindEnemy(); rivals[i] = room.targetHoverController; }
            Assert.True(rivals[0] != room.OwnerHoverController && rivals[1] != rivals[0] && rivals[2] != rivals[1] && rivals[3] == rivals[0]);
            Click(Array.Find(Object.FindObjectsOfType<ItemContentControl>(), t => t.Item.Category == EItemCategories.Missile), "itembtn");
            Assert.True(EngineHost.RunUntil(() => rivals[0].IsDamaged, 500));

            room.OnClicked_BoosterSelf();
            var booster = Field<GameObject>(room.OwnerHoverController.GetHover(), "m_Booster");
            // Shown 100 frames after the call, and gone 60 frames later.
            Assert.True(Shows(100, booster) && !Shows(60, booster));
            room.OnClicked_Damaged();
            var damaged = Field<Image>(Field<MissileDamagedControl>(room, "missileDamagedControl"), "damagedImg").gameObject;
            Assert.True(Shows(100, damaged) && !Shows(60, damaged));
        }

        [Fact]
        public void DevelopmentTutorialStartsOverWithoutReporting()
        {
            var room = Open<DevelopmentTutorialGameRoomControl>("OnClicked_TutorialGameRoom");
            // The tutorial is raced to its end before the exit, so the restart comes from the
            // result screen.
            TutorialTests.RaceThrough(room);
            room.OnClicked_RaceResultExit();
            var again = Object.FindObjectOfType<DevelopmentTutorialGameRoomControl>();
            Assert.True(again != room && again.isActiveAndEnabled);
            // The run still has the default tutorial status, so finishing did not report progress.
            Assert.Equal(ETutorialStatus.DefaultTutorialStatus, GameManager.Instance.GetBearerGamer().CosmosGamer.Content.TutorialStatus);
            // A non-default time scale shows that going to the main menu sets it back to 1.
            Time.timeScale = 0.5f;
            again.OnClicked_GotoMainMenu();
            Assert.Equal((DevelopmentMainMenuControl.SceneMainMenu, 1f), (SceneManager.GetActiveScene().name, Time.timeScale));
        }

        [Fact]
        public void RewardAnimationFillsARowAPlaceAndHides()
        {
            var control = Open<DevelopmentRaceRewardAnimControl>("OnClicked_RaceRewardAnimation");
            var board = Field<RaceRewardContentControl>(control, "raceRewardContentControl");
            var rows = Field<RaceRewardElementContentControl[]>(board, "m_Elements");
            control.OnClicked_ShowReward(3);
            // Three rewards fill rows 0 to 2 as ranks 1 to 3, named "Development_1" to
            // "Development_3". Row 3 stays blank.
            for (int i = 0; i < 3; i++)
                Assert.Equal(((i + 1).ToString(), "Development_" + (i + 1)), (Text(rows[i], "m_Rank"), Text(rows[i], "m_GamerName")));
            Assert.True(string.IsNullOrEmpty(Text(rows[3], "m_Rank")));
            // A release anywhere on the board hides it; no pointer data is needed.
            board.OnPointerUp(null);
            Assert.False(board.gameObject.activeInHierarchy);
        }

        [Fact]
        public void HoverControlRoomDrivesWithTheArrowKeys()
        {
            var room = Open<HoverControllorGameRoomControl>("Dev_HoverControlRoom");
            var hover = room.OwnerHoverController.transform;
            // Keys count only once the room has started, so this is awaited before the start
            // position is taken.
            Assert.True(EngineHost.RunUntil(room.IsGameRoomStarted, 400));
            var start = hover.position;
            Input.SetKey(KeyCode.UpArrow, true);
            Input.SetKey(KeyCode.LeftArrow, true);
            // After 50 frames of up and left: full throttle, left steer, more than 3 units forward
            // and more than 1 left.
            Assert.True(After(50, () => room.ValueAccel == 1f && room.ValueSteer < 0f && hover.position.z > start.z + 3f && hover.position.x < start.x - 1f));
            var road = Field<GameObject>(room, "m_AutomateRoad").transform.position;
            // The road piece follows the hover on x and z.
            Assert.Equal((hover.position.x, hover.position.z), (road.x, road.z));
            Input.SetKey(KeyCode.UpArrow, false);
            Input.SetKey(KeyCode.DownArrow, true);
            // Releasing up and pressing down gives no throttle and full brake within 5 frames.
            Assert.True(After(5, () => (room.ValueAccel, room.ValueBreak) == (0f, 1f)));
        }

        [Fact]
        public void RaceRecordingRacesOnceQIsPressed()
        {
            var room = Open<DevelopmentRaceRecordingControl>("Dev_RaceRecording");
            var ui = Object.FindObjectOfType<Canvas>().GetComponent<CanvasGroup>();
            Assert.Equal(0f, ui.alpha);
            // The camera's fly-around ends with its clip's event.
            Assert.True(EngineHost.RunUntil(() => ui.alpha == 1f, 400) && !After(100, room.IsGameRoomStarted));
            Input.SetKey(KeyCode.Q, true);
            // Q lays out four item boxes in the next frame.
            Assert.True(After(1, () => room.ItemBoxes.Count == 4));
            // One countdown of four one-second steps; the first pickup clears every box.
            Assert.True(!After(175, room.IsGameRoomStarted) && After(50, room.IsGameRoomStarted));
            // The 175 and 50 frame waits above bracket the countdown's end. The result panel must
            // then show within 2000 frames.
            Assert.True(EngineHost.RunUntil(() => Object.FindObjectOfType<RaceResultPanelControl>(), 2000));
            Assert.Empty(room.ItemBoxes);
        }

        [Fact]
        public void RaceResultRevealsItsButtonsAndCloses()
        {
            Open<DevelopmentRaceResultControl>("Dev_RaceResult").OnClicked_ShowRaceResult_Race();
            var panel = Object.FindObjectOfType<RaceResultPanelControl>();
            var exit = Field<Button>(panel, "btnExit").gameObject;
            // The exit button is hidden at first and shows within 200 frames.
            Assert.True(!exit.activeInHierarchy && Shows(200, exit));
            // A rank with a reward shows its products; the others turn the advertisement off.
            var reward = GameAssetsManager.Instance.GetRaceWinnerRewards().Find(1, Field<RaceResultData>(panel, "m_Data").Rank);
            Assert.Equal(reward == null ? 0 : reward.ProductIds.Length, Field<Transform>(panel, "trRewards").childCount);
            Assert.Equal(reward != null, Field<Button>(panel, "btnAdvertisement").interactable);
            Click(panel, "btnExit");
            // Unity's `==` reports a destroyed panel as null, so exit removed it.
            Assert.True(After(1, () => panel == null));
        }

        [Fact]
        public void MainMenuOptionsWorkWithoutALogin()
        {
            // No start-up: this scene has to work with no login.
            EngineHost.Reset();
            Example.HostScenes.Register();
            SceneManager.LoadScene("Dev_MainMenuOptions");
            var bar = Object.FindObjectOfType<MainMenuOptionsContentControl>();
            // Sixty frames let the scene fill its wallet before it is read.
            var wallet = After(60, () => true) ? GameManager.Instance.GetOwnerGamer().Wallet : null;
            Assert.Equal((wallet.Diamond.ToString(), wallet.Coin.ToString()), (Text(bar, "m_DiamondText"), Text(bar, "m_CoinText")));
            // The system button toggles the domain panel: the first press opens it, the second
            // closes it.
            Click(bar, "m_SystemButton");
            Assert.True(After(1, () => Object.FindObjectOfType<MainMenuDomainControl>()));
            Click(bar, "m_SystemButton");
            Assert.False(After(1, () => Object.FindObjectOfType<MainMenuDomainControl>()));
        }
    }
}
