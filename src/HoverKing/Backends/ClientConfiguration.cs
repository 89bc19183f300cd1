using System;
using GalroVan.HoverKing.Backends.Protocols.Games;

namespace GalroVan.HoverKing.Backends
{
    /// <summary>
    /// The settings kept on the device between runs: how the player signed in, and the game
    /// options.
    /// </summary>
    [Serializable]
    public class ClientConfiguration
    {
        [Serializable]
        public class GameArgements
        {
            public int Quality;
            public bool IsShadow = true;
            public bool IsOnMusic = true;
            public bool IsOnSoundEffect = true;
            public ELanguageKind LanguageKind = ELanguageKind.English;
        }

        public AuthorizationKind Authorization = AuthorizationKind.DefaultAuthorizationKind;
        public GameArgements Argements = new GameArgements();
    }
}
