using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook.Unity;
using Firebase;
using Firebase.Auth;
using GalroVan.HoverKing;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.Scenes;
using GalroVan.HoverKing.UserInterfaces;
using GameServers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace HoverKing.Tests
{
    // Starts the game as example/ does, with a new player, against the server stand-in run in this process.
    public static class GameRun
    {
        static GameServer s_Server;

        public static GameServer Server
        {
            get
            {
                if (s_Server == null)
                {
                    s_Server = GameServer.Start();
                    Environment.SetEnvironmentVariable("HURBBLE_ADDRESS", s_Server.HurbbleAddress);
                }
                return s_Server;
            }
        }

        // A new run of a new player whose account starts at the given tutorial status; runs frames until the
        // start-up has opened the scene that status names.
        public static void Start(ETutorialStatus status, string expectedScene)
        {
            Server.StartingTutorialStatus = status;
            Server.ForgetPlayers();
            Server.AcceptNextReceipt = false;
            // A new run is a new process: no engine objects, sign-ins, purchasing or room are left from the last one.
            EngineHost.Reset();
            FirebaseAuth.GetAuth(FirebaseApp.DefaultInstance).SignOut();
            FirebaseAuth.GetAuth(FirebaseApp.DefaultInstance).ForgetUsers();
            InAppPurchaseControl.Controller = null;
            InAppPurchaseControl.Extensions = null;
            UnityEngine.Purchasing.UnityPurchasing.ForgetApprovals();
            GameRoomManager.Instance.GameRoom = new GameRoomManager.GameRoomProperties();
            FB.LogOut();
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "hoverking-" + Guid.NewGuid().ToString("N"));
            Example.HostScenes.Register();
            SceneManager.LoadScene(GameManager.GameVersionSceneName);
            if (!RunUntilScene(expectedScene))
                throw new Exception("start-up stopped in " + SceneManager.GetActiveScene().name);
        }

        // A new player past the tutorial, in the main menu.
        public static void StartMainMenu() => Start(ETutorialStatus.ComplatedTutorialEquipItem, GameManager.SceneMainMenuName);

        public static bool RunUntilScene(string name, int maxFrames = 5000)
        {
            return EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == name, maxFrames);
        }

        public static void Frames(int count) => EngineHost.RunUntil(() => false, count);

        // The market boxes shown: not the box prefab, which the first scene's component gives its title's key.
        public static MessageBoxMarket[] MarketBoxes() => Object.FindObjectsOfType<MessageBoxMarket>().Where(m => m.name != "m_PrefabMessageBoxMarket").ToArray();

        public static GameObject Named(string name) => Object.FindObjectsOfType<GameObject>().FirstOrDefault(o => o.name == name);

        // A field of the object's class or of a class it derives from, public or not, read as example/ reads it.
        public static T Field<T>(object o, string name) => Example.SceneContent.Get<T>(o, name);
        public static void Click(object o, string button) => Field<Button>(o, button).onClick.Invoke();

        // What the engine and the game write to the console while act runs (OpenURL, Social, logs when enabled).
        public static string Console(Action act)
        {
            TextWriter output = System.Console.Out, error = System.Console.Error, text = new StringWriter();
            System.Console.SetOut(text);
            System.Console.SetError(text);
            try { act(); } finally { System.Console.SetOut(output); System.Console.SetError(error); }
            return text.ToString();
        }
    }

    // The garage as its scene in example/ holds it: section tabs, race slots, the item dialog's rows, and the buttons.
    public static class GarageScene
    {
        static GarageRoomControl Garage => Object.FindObjectOfType<GarageRoomControl>();
        public static GarageSection Tab(GarageSection.SectionKind kind) => GameRun.Field<List<GarageSection>>(Garage, "m_GarageSections").First(t => t.Kind == kind);
        public static ConsumeItemElement[] Slots => GameRun.Field<ConsumeItemElement[]>(GameRun.Field<OwnedConsumeItemControl>(Garage, "m_OwnedConsumeItemControl"), "m_ConsumeItems");
        public static GarageElement[] Rows => GameRun.Field<GarageElement[]>(GameRun.Field<ItemPurchaseControl>(Garage, "m_ItemPurchaseControl"), "m_Elements");
        public static void Tap(string button) => GameRun.Field<GameObject>(Garage, button).GetComponent<Button>().onClick.Invoke();

        // The garage list's element of a garage purchase, not an item dialog row.
        public static GarageElement Element(int garagePurchaseId) => Object.FindObjectsOfType<GarageElement>().First(e => e.GaragePurchase?.ID == garagePurchaseId && !Rows.Contains(e));

        public static void Select(int garagePurchaseId)
        {
            Element(garagePurchaseId).ButtonPosition.onClick.Invoke();
            GameRun.Frames(3); // a hover's model loads
        }

        // Waits for a box of exactly that type to let its confirm button be pressed, and presses it.
        public static void Confirm<T>() where T : AbstractMessageBox
        {
            Button button = null;
            Assert.True(EngineHost.RunUntil(() => (button = Object.FindObjectsOfType<T>().FirstOrDefault(b => b.GetType() == typeof(T))?
                .GetComponentsInChildren<Button>().First(b => b.name == "m_ConformButton"))?.interactable ?? false, 200));
            button.onClick.Invoke();
            GameRun.Frames(3);
        }

        public static void Buy(int garagePurchaseId)
        {
            Select(garagePurchaseId);
            Assert.True(GameRun.Field<GameObject>(Garage, "m_Purchase").GetComponent<Button>().interactable);
            Tap("m_Purchase");
            Confirm<MessageBoxSelectionContent>();
            Confirm<MessageBoxContent>();
        }
    }
}
