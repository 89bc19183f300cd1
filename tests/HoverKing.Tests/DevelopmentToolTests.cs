/*
 * Tests for the development scenes. Open either runs the full start-up to the main menu and then
 * loads the scene, or resets the engine, registers the host scenes and gives persistent data a
 * fresh temporary folder before loading it. Each test then drives the scene's buttons, input
 * fields or mouse through frames run by EngineHost, and checks the objects, texts, files and
 * console output that result. Texts and All are shared readers for labels and for every loaded
 * object of a type.
 */
using System;
using System.IO;
using System.Linq;
using Facebook.Unity.Example;
using GalroVan.HoverKing;
using GalroVan.HoverKing.Developments;
using GalroVan.HoverKing.UserInterfaces;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static HoverKing.Tests.GameRun;
using Object = UnityEngine.Object;

namespace HoverKing.Tests
{
    // Development tools, each run from the scene that opens it: after the start-up where they use its singletons.
    public class DevelopmentToolTests
    {
        /// <summary>
        /// When signedIn is true, StartMainMenu already leaves the main menu active, so the
        /// LoadScene below replaces it. The returned component is whichever one FindObjectOfType
        /// finds first.
        /// </summary>
        static T Open<T>(string scene, bool signedIn = true) where T : Component
        {
            if (signedIn)
                StartMainMenu();
            else
            {
                // Without sign-in, the engine is still reset so no objects from the previous test
                // remain, and the host scenes are registered again so LoadScene can find the named
                // scene.
                EngineHost.Reset();
                Example.HostScenes.Register();
                // A new temporary folder for each test keeps files one tool saves, such as
                // Cosmos.json, from being read by another test.
                Application.persistentDataPath = Directory.CreateTempSubdirectory("hoverking-").FullName;
            }
            SceneManager.LoadScene(scene);
            return Object.FindObjectOfType<T>();
        }

        /// <summary>
        /// Returns the texts of every active Text under c in hierarchy order, so Texts(c)[0] is the
        /// first label found.
        /// </summary>
        static string[] Texts(Component c) => c.GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
        static T[] All<T>() where T : Object => Object.FindObjectsOfType<T>();

        [Fact]
        public void MessageBoxSceneShowsEachKindOfBox()
        {
            var scene = Open<MessageBoxSceneControl>(DevelopmentMainMenuControl.SceneMessageBox);
            // One frame lets the scene start before the wallet is read; the new player is expected
            // to hold 100 diamonds.
            EngineHost.RunFrame();
            Assert.Equal(100, GameManager.Instance.GetOwnerGamer().Wallet.Diamond);
            // Every button of the scene, once.
            foreach (var click in typeof(MessageBoxSceneControl).GetMethods().Where(m => m.Name.StartsWith("OnClicked")))
                click.Invoke(scene, null);
            // Sixty frames give every box opened by the clicks time to be built.
            Frames(60);
            // Counts live behaviours by their exact runtime type name, so a MessageBoxContent is
            // never counted under MessageBox. The market prefab object is left out so that only
            // market boxes actually shown are counted.
            var kinds = All<MonoBehaviour>().Where(b => b.name != "m_PrefabMessageBoxMarket").GroupBy(b => b.GetType().Name).ToDictionary(g => g.Key, g => g.Count());
            // Indexing the dictionary throws if a kind is absent, so every one of the five kinds
            // must appear, with these exact counts.
            Assert.Equal(new[] { 1, 1, 1, 5, 4 }, new[] { "MessageBox", "MessageBoxSelection", "MessageBoxSelectionContent", "MessageBoxContent", "MessageBoxMarket" }.Select(k => kinds[k]));
            // Product 311 gives 100 diamonds; the doubled purchase shows twice that.
            Assert.Equal(new[] { "100", "200" }, All<MessageBoxContent>().Where(b => Texts(b).Contains("Reward")).Select(b => Texts(b)[0]).OrderBy(t => t));
            // Matching the exact type picks the one plain MessageBox and skips the boxes derived
            // from it.
            var box = All<MessageBox>().Single(b => b.GetType() == typeof(MessageBox));
            // Time is stopped first, so that the check after closing shows the box put the time
            // scale back to 1.
            Time.timeScale = 0f;
            box.GetComponentInChildren<Button>().onClick.Invoke();
            EngineHost.RunFrame();
            // A destroyed Unity object compares as false, so this checks that the box is gone.
            Assert.False(box);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void UIAnimationFliesIconsAndCountsDown()
        {
            var scene = Open<UIAnimationSceneControl>("Dev_UIAnimation");
            EngineHost.RunFrame();
            // Items but the item box (3) and resources (3).
            Assert.Equal(6, All<Image>().Count(i => i.transform.parent?.name == "m_ItemImages"));
            // The ease-out-back flight spawns between 20 and 29 icons under the canvas, all
            // starting at the horizontal centre of the screen.
            scene.OnClicked_EaseOutBack();
            var canvas = Object.FindObjectOfType<Canvas>().transform;
            Assert.InRange(canvas.childCount, 20, 29);
            Assert.All(canvas.GetComponentsInChildren<Image>(), i => Assert.Equal(Screen.width / 2f, i.transform.position.x));
            Frames(65);
            // After 65 frames, every icon still flying has moved left of a quarter of the screen
            // width.
            Assert.All(canvas.GetComponentsInChildren<Image>(), i => Assert.True(i.transform.position.x < Screen.width / 4f));
            Frames(70);
            // After 135 frames in all, every icon has been removed from the canvas.
            Assert.Equal(0, canvas.childCount);

            // The pressed button's label counts down its seconds under a progress circle, then comes back.
            var button = Object.FindObjectOfType<Example.UIAnimationScene>().GetComponentsInChildren<Button>().Single(b => b.GetComponentInChildren<Text>().text == "3");
            var label = button.GetComponentInChildren<Text>();
            button.onClick.Invoke();
            Frames(5);
            // The circle is found by the name its clone gets when instantiated.
            Func<bool> circle = () => All<Transform>().Any(t => t.name == "m_PrefabProgressCircle(Clone)");
            // Five frames after the press, the label has gone from "3" to "2" and the circle is
            // shown. After 147 more frames, the label reads "3" again and the circle is gone.
            Assert.Equal(("2", true), (label.text, circle()));
            Frames(147);
            Assert.Equal(("3", false), (label.text, circle()));
        }

        [Fact]
        public void StorePreviewShowsOneSectionOverItsBoards()
        {
            var scene = Open<DevelopmentStorePurchaseControl>("Dev_StorePurchase");
            // ToDictionary throws on a repeated name, so each CanvasRenderer name in the scene
            // must be unique.
            var sections = All<CanvasRenderer>().ToDictionary(s => s.name, s => s.gameObject);
            var names = new[] { "m_Diamonds", "m_Coins", "m_Batteries" };
            // Twenty frames let the preview start; the diamonds section is expected to be shown by
            // default.
            Frames(20);
            Assert.Equal(new[] { true, false, false }, names.Select(n => sections[n].activeInHierarchy));
            // The switch to the coins section takes effect with no frame in between.
            scene.OnClicked_Coins();
            Assert.Equal(new[] { false, true, false }, names.Select(n => sections[n].activeInHierarchy));
            // Coin offers by their order, priced 10, 100 and 500 diamonds, each made once.
            Assert.Equal(new[] { "10", "100", "500" }, sections["m_Coins"].GetComponentsInChildren<StorePurchaseComponent>().Select(c => Texts(c)[0]));
        }

        [Fact]
        public void JWTSceneSavesAndReadsTheCosmosAddress()
        {
            // Opened without sign-in, so the scene works on the fresh, empty persistent folder.
            var scene = Open<JWTSceneControl>("Dev_JWT", false);
            EngineHost.RunFrame();
            var field = Object.FindObjectOfType<InputField>();
            field.text = "http://127.0.0.1:45457";
            // Assigning text does not raise onEndEdit, so it is raised here as if the user had
            // finished editing.
            field.onEndEdit.Invoke(field.text);
            scene.OnClickedSaveIPAddress();
            Assert.Contains(field.text, File.ReadAllText(Path.Combine(Application.persistentDataPath, "Cosmos.json")));
            // The scene is reloaded without a reset, so the persistent path stays the same and the
            // saved file is read back into the field's placeholder.
            SceneManager.LoadScene("Dev_JWT");
            EngineHost.RunFrame();
            Assert.Equal("http://127.0.0.1:45457", All<Text>().Single(t => t.name == "m_PlaceHolderText").text);
        }

        [Fact]
        public void AndroidFileDemoLogsTheFolders()
        {
            Open<AndroidFileDemo>("AndroidFileDemo", false);
            string save = Path.Combine(Application.persistentDataPath, "save.json");
            // The save file is written before the first frame, so the demo's folder listing
            // includes it.
            File.WriteAllText(save, "{}");
            // Only the console output of that single frame is captured.
            string log = Console(EngineHost.RunFrame);
            Assert.Contains("[TOP] " + Application.persistentDataPath + "(persistentDataPath)", log);
            Assert.Contains("[YG] File Name : " + save, log);
            // The log also lists the items table under the streaming assets folder.
            Assert.Contains(Path.Combine(Application.streamingAssetsPath, "GameAssets", "Items.json"), log);
        }

        [Fact]
        public void BezierDemoDrawsACurveEveryFourClicks()
        {
            var demo = Open<Demo>("Dev_BezierDemo", false);
            for (int click = 1; click <= 8; ++click)
            {
                // Each click is placed 200 pixels further right and is pressed for one frame.
                Input.mousePosition = new Vector3(click * 200f, 500f, 0f);
                Input.SetMouseButtonDown(0, true);
                EngineHost.RunFrame();
                // Integer division gives the expected number of curves: clicks 1 to 3 give none,
                // clicks 4 to 7 give one, and click 8 gives two.
                Assert.Equal(click / 4, All<LineRenderer>().Length);
            }
            var line = All<LineRenderer>()[0];
            Assert.Equal(demo.transform, line.transform.parent);
            // A curve is drawn with 51 points, going from red to blue.
            Assert.Equal((51, Color.red, Color.blue), (line.positionCount, line.startColor, line.endColor));
            demo.RemoveCurves();
            // Unity destroys objects at the end of a frame, so a frame runs before checking that
            // no curve remains.
            EngineHost.RunFrame();
            Assert.Empty(All<LineRenderer>());
        }

        [Fact]
        public void FacebookPayExampleShowsTheAnswer()
        {
            // The Facebook example console fills its product field and presses its pay button. The
            // answer read back after one frame is "cancelled".
            var pay = Open<ConsoleBase>("Dev_FacebookPay", false);
            pay.SetField("Product: ", "https://example.org/coins.html");
            pay.Press("Call Pay");
            EngineHost.RunFrame();
            Assert.Equal("cancelled", pay.LastResponse);
        }
    }
}
