using System;
using System.IO;
using System.Linq;
using System.Reflection;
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

        public static GameObject Named(string name) => Object.FindObjectsOfType<GameObject>().FirstOrDefault(o => o.name == name);

        // A field of the object's class or of a class it derives from, public or not: what a scene file sets.
        static FieldInfo Info(object o, string name)
        {
            for (var t = o.GetType(); ; t = t.BaseType)
                if (t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) is { } f) return f;
        }
        public static T Field<T>(object o, string name) => (T)Info(o, name).GetValue(o);
        public static void Set(object o, string name, object value) => Info(o, name).SetValue(o, value);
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

    // What a garage scene file holds beside the placeholders: four section tabs, three race slots, two item product rows.
    public static class GarageScene
    {
        public static GarageSection[] s_Tabs;
        public static OwnedConsumeItem[] s_Slots;
        public static GarageElement[] s_Tiles;

        public static void Fill()
        {
            var blank = GameRun.Named("m_ConsumeItemPrefab");
            T[] Make<T>(int n) => Enumerable.Range(0, n).Select(i => Object.Instantiate(blank).GetComponent<T>()).ToArray();
            s_Tabs = Make<GarageSection>(4);
            for (int i = 0; i < 4; i++) s_Tabs[i].Kind = (GarageSection.SectionKind)(i + 1);
            GameRun.Set(Object.FindObjectOfType<GarageRoomControl>(), "m_GarageSections", s_Tabs.ToList());
            GameRun.Set(Object.FindObjectOfType<OwnedConsumeItemControl>(), "m_ConsumeItems", s_Slots = Make<OwnedConsumeItem>(3));
            var box = Object.FindObjectOfType<ItemPurchaseControl>();
            GameRun.Set(box, "m_Elements", s_Tiles = Make<GarageElement>(2));
            GameRun.Set(box, "m_Payments", Make<InGamePayment>(2));
        }

        // The garage list's element of a garage purchase, not an item product row.
        public static GarageElement Element(int garagePurchaseId) => Object.FindObjectsOfType<GarageElement>().First(e => e.GaragePurchase?.ID == garagePurchaseId && !s_Tiles.Contains(e));

        public static void Select(int garagePurchaseId)
        {
            Element(garagePurchaseId).ButtonPosition.onClick.Invoke();
            GameRun.Frames(3); // a hover's model loads
        }
    }
}
