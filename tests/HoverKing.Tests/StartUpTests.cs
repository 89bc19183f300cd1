/*
 * Starts the game at each tutorial status and checks that sign-in produced an owner gamer, that
 * the gamer keeps the status the server gave it, and that its wallet holds the server's starting
 * coins.
 */
using GalroVan.HoverKing;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using Xunit;

namespace HoverKing.Tests
{
    public class StartUpTests
    {
        [Theory]
        [InlineData(ETutorialStatus.DefaultTutorialStatus, GameManager.SceneTutorialGameRoom)]
        [InlineData(ETutorialStatus.ComplatedTutorialGetPart, GameManager.SceneTutorialGarageName)]
        [InlineData(ETutorialStatus.ComplatedTutorialEquipItem, GameManager.SceneMainMenuName)]
        public void StartUpSignsInAndOpensTheSceneOfTheTutorialStatus(ETutorialStatus status, string scene)
        {
            GameRun.Start(status, scene);

            Assert.True(GameManager.Instance.HaveOwnerGamer());
            Assert.Equal(status, GameManager.Instance.GetBearerGamer().CosmosGamer.Content.TutorialStatus);
            Assert.Equal(GameRun.Server.StartingWallet.Coin, GameManager.Instance.GetOwnerGamer().Wallet.Coin);
        }
    }
}
