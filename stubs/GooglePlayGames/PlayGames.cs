// Stand-in for Google Play Games plugin for Unity (GooglePlayGames): sign-in itself goes through UnityEngine.Social
// (the engine stand-in's local user). The server auth code is "localpgs.<Social.localUser.id>" and the id token
// "localpgs-id.<Social.localUser.id>", given only while the local user is authenticated and when the configuration asked for them.
using UnityEngine;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        internal bool ServerAuthCode, IdToken;

        public class Builder
        {
            readonly PlayGamesClientConfiguration config = new PlayGamesClientConfiguration();
            public Builder RequestServerAuthCode(bool forceRefresh) { config.ServerAuthCode = true; return this; }
            public Builder RequestIdToken() { config.IdToken = true; return this; }
            public PlayGamesClientConfiguration Build() => config;
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration();
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) => Instance.config = configuration ?? new PlayGamesClientConfiguration();

        public static PlayGamesPlatform Activate()
        {
            Debug.Log("[PlayGames] activated as the social platform");
            return Instance;
        }

        public string GetServerAuthCode() => config.ServerAuthCode && Social.localUser.authenticated ? "localpgs." + Social.localUser.id : null;
        public string GetIdToken() => config.IdToken && Social.localUser.authenticated ? "localpgs-id." + Social.localUser.id : null;
    }
}
