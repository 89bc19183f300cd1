using System;
using System.IO;
using Facebook.Unity;
using Firebase;
using Firebase.Auth;
using GalroVan.HoverKing;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.Scenes;
using GameServers;
using UnityEngine;
using UnityEngine.SceneManagement;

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
            // A new run is a new process: no engine objects, sign-ins, purchasing or room are left from the last one.
            EngineHost.Reset();
            FirebaseAuth.GetAuth(FirebaseApp.DefaultInstance).SignOut();
            FirebaseAuth.GetAuth(FirebaseApp.DefaultInstance).ForgetUsers();
            InAppPurchaseControl.Controller = null;
            InAppPurchaseControl.Extensions = null;
            GameRoomManager.Instance.GameRoom = new GameRoomManager.GameRoomProperties();
            FB.LogOut();
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "hoverking-" + Guid.NewGuid().ToString("N"));
            Example.HostScenes.Register();
            SceneManager.LoadScene(GameManager.GameVersionSceneName);
            if (!RunUntilScene(expectedScene))
                throw new Exception("start-up stopped in " + SceneManager.GetActiveScene().name);
        }

        public static bool RunUntilScene(string name, int maxFrames = 5000)
        {
            return EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == name, maxFrames);
        }
    }
}
