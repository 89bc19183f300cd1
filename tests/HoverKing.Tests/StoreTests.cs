/*
 * Drives the market UI after a main-menu start. It covers diamond packs bought with real money
 * through UnityPurchasing, currency packs paid from the wallet, and the market box that opens when
 * the wallet falls short. Real-money purchases succeed only after ApproveNextPurchase, and the
 * server's AcceptNextReceipt decides whether the receipt is taken. The helpers find single UI
 * objects, press buttons by name and run frames after each tap so that dialogs and server replies
 * can arrive.
 */
using System.Linq;
using GalroVan.HoverKing;
using GalroVan.HoverKing.Scenes;
using GalroVan.HoverKing.UserInterfaces;
using GalroVan.HoverKing.Backends.Protocols.Games;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using Xunit;
using static HoverKing.Tests.GameRun;

namespace HoverKing.Tests
{
    public class StoreTests
    {
        /// <summary>
        /// Returns null when there is no such object but throws when there is more than one, so a
        /// duplicate box fails the test.
        /// </summary>
        static T One<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>().SingleOrDefault();
        /// <summary>
        /// Joins every Text under the box with a bar, which gives strings such as
        /// "550|Reward|Confirm" for the asserts.
        /// </summary>
        static string Texts(Component box) => string.Join("|", box.GetComponentsInChildren<Text>().Select(t => t.text));
        static Wallet Wallet => GameManager.Instance.GetOwnerGamer().Wallet;

        static void Press(Component box, string button)
        {
            // First throws when no button under the box has that name.
            box.GetComponentsInChildren<Button>().First(b => b.name == button).onClick.Invoke();
            Frames(30);
        }

        // A new run reaches the market through the main menu's shop button. Frames run past the tiles' one-second tap guard.
        static void OpenMarket()
        {
            StartMainMenu();
            UnityEngine.Object.FindObjectOfType<MainMenuSceneControl>().OnClickedShopButton();
            Frames(60);
        }

        /// <summary>
        /// Taps the section's tab and runs a frame so the panel is shown. It then returns the
        /// purchase tiles under the panel in hierarchy order, which the tests index into.
        /// </summary>
        static StorePurchaseComponent[] Section(string button, string panel)
        {
            Named(button).GetComponent<Button>().onClick.Invoke();
            Frames(1);
            return Named(panel).GetComponentsInChildren<StorePurchaseComponent>();
        }

        /// <summary>
        /// The search includes the box's own transform, and it throws when nothing matches the
        /// name.
        /// </summary>
        static GameObject Child(Component box, string name) => box.GetComponentsInChildren<Transform>().First(t => t.name == name).gameObject;

        // One tap, and frames past the tile's one-second guard against a double tap.
        static void Tap(StorePurchaseComponent tile)
        {
            tile.OnEventTrigger_PointerClick(null);
            Frames(60);
        }

        [Fact]
        public void RealMoneyPackIsAnsweredUnpaidAndGivesNothing()
        {
            OpenMarket();
            var tiles = Section("m_Diamond", "panelDiamonds");
            // Tile 1 is the 550-diamond pack, since an approved purchase of it takes the wallet
            // from 100 diamonds to 650.
            Assert.NotNull(InAppPurchaseControl.Controller.products.WithID("diamond_550"));
            Assert.Equal("$0.01", tiles[1].GetComponentInChildren<Text>().text);
            // The count is taken before the tap so the asserts can show that a cancelled purchase
            // confirms no transaction.
            int confirmed = UnityPurchasing.ConfirmedTransactions.Count;

            Tap(tiles[1]);

            Assert.Contains("The purchase was canceled.", Texts(One<MessageBoxContent>()));
            Assert.Equal(100, Wallet.Diamond);
            Assert.Equal(confirmed, UnityPurchasing.ConfirmedTransactions.Count);
            // No progress circle may be left on screen after the cancel.
            Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<GameObject>(), g => g.name == "m_PrefabProgressCircle(Clone)");
        }

        [Fact]
        public void ApprovedPackIsGivenAndConfirmedOnlyWhenTheServerAcceptsTheReceipt()
        {
            OpenMarket();
            var tiles = Section("m_Diamond", "panelDiamonds");
            int confirmed = UnityPurchasing.ConfirmedTransactions.Count;

            // The refused receipt shows no message box, adds no diamonds and confirms no
            // transaction.
            GameRun.Server.AcceptNextReceipt = false;
            UnityPurchasing.ApproveNextPurchase("refused-receipt");
            Tap(tiles[1]);
            Assert.Null(One<MessageBoxContent>());
            Assert.Equal(100, Wallet.Diamond);
            Assert.Equal(confirmed, UnityPurchasing.ConfirmedTransactions.Count);

            UnityPurchasing.ApproveNextPurchase("accepted-receipt");
            GameRun.Server.AcceptNextReceipt = true;
            Tap(tiles[1]);
            // Reading false here shows the server used up the flag on this receipt, so each
            // approval needs the flag set again.
            Assert.False(GameRun.Server.AcceptNextReceipt);
            Assert.Equal(650, Wallet.Diamond);
            Assert.Equal(confirmed + 1, UnityPurchasing.ConfirmedTransactions.Count);
            Assert.Equal("550|Reward|Confirm", Texts(One<MessageBoxContent>()));
        }

        [Fact]
        public void CurrencyPackIsPaidFromTheWalletOnceConfirmed()
        {
            OpenMarket();
            // Coin pack 0 costs 10 diamonds for 1000 coins. After the confirm, diamonds go from
            // 100 to 90 and coins from 5000 to 6000.
            var coinPack = Section("m_Coin", "panelCoins")[0];

            Tap(coinPack);
            Press(One<MessageBoxSelectionContent>(), "m_CanceledButton");
            // Cancelling the selection box leaves the starting 5000 coins untouched.
            Assert.Equal(5000, Wallet.Coin);

            // Press already ran 30 frames, and 30 more run before the same tile is tapped again.
            Frames(30);
            Tap(coinPack);
            // The tap alone pays nothing. Payment waits for the confirm button below.
            Assert.Equal(5000, Wallet.Coin);
            Press(One<MessageBoxSelectionContent>(), "m_ConformButton");

            Assert.Equal(90, Wallet.Diamond);
            Assert.Equal(6000, Wallet.Coin);
            Assert.Equal("1000|Reward|Confirm", Texts(One<MessageBoxContent>()));
        }

        [Fact]
        public void TooLittleCurrencyOpensTheMarketBoxWhoseCheapestCoveringPackIsBought()
        {
            OpenMarket();
            // Coin pack 2 costs 400 diamonds more than the wallet holds, so the market box opens
            // instead of a selection box.
            var coinPack = Section("m_Coin", "panelCoins")[2];

            Tap(coinPack);

            var box = MarketBoxes().Single();
            Assert.Null(One<MessageBoxSelectionContent>());
            Assert.Equal("Not enough <b><color=red>400</color></b> DIAMOND", Child(box, "m_TitleText").GetComponent<Text>().text);
            // m_Required holds the pack the tap below buys. It is the 550-diamond pack here, which
            // covers the 400 shortfall and takes the wallet from 100 diamonds to 650.
            var required = Child(box, "m_Required").GetComponentInChildren<StorePurchaseComponent>();
            Assert.NotNull(Child(box, "m_Recommand").GetComponentInChildren<StorePurchaseComponent>());

            UnityPurchasing.ApproveNextPurchase("receipt");
            GameRun.Server.AcceptNextReceipt = true;
            Tap(required);
            Assert.Equal(650, Wallet.Diamond);
        }

        [Fact]
        public void MarketBoxOffersWhatPaysForTheCoveringPackWhenTheWalletCannot()
        {
            OpenMarket();
            // The wallet passed in holds 50 diamonds, too few for the 100-diamond coin pack that
            // covers 6000 coins.
            GameManager.Instance.CreateMessageBoxMarket(EResourceKind.Coin, 6000, 11000, new Wallet { Diamond = 50, Coin = 5000 }, null);
            var box = MarketBoxes().Single();
            Frames(60);

            // The 12000 coin pack costs 100 diamonds, so the 100 diamond pack is offered.
            UnityPurchasing.ApproveNextPurchase("receipt");
            GameRun.Server.AcceptNextReceipt = true;
            // The tap buys the 100-diamond pack, which takes the owner's wallet from 100 diamonds
            // to 200.
            Tap(Child(box, "m_Required").GetComponentInChildren<StorePurchaseComponent>());
            Assert.Equal(200, Wallet.Diamond);
            box.OnClicked_Exit();
            Press(One<MessageBoxContent>(), "m_ConformButton");

            // With the diamonds, the coin pack itself is offered.
            GameManager.Instance.CreateMessageBoxMarket(EResourceKind.Coin, 6000, 11000, Wallet, null);
            Frames(60);
            Tap(Child(MarketBoxes().Single(), "m_Required").GetComponentInChildren<StorePurchaseComponent>());
            Press(One<MessageBoxSelectionContent>(), "m_ConformButton");
            Assert.Equal(100, Wallet.Diamond);
            Assert.Equal(17000, Wallet.Coin);

            // A shortfall bigger than every pack shows the box with nothing to buy.
            MarketBoxes().Single().OnClicked_Exit();
            Frames(1);
            // A shortfall of 150000 is larger than every coin pack, so no tile is made. The title
            // prints the amount with thousands separators.
            GameManager.Instance.CreateMessageBoxMarket(EResourceKind.Coin, 150000, 167000, Wallet, null);
            var none = MarketBoxes().Single();
            Assert.Equal("Not enough <b><color=red>150,000</color></b> COIN", Child(none, "m_TitleText").GetComponent<Text>().text);
            Assert.Empty(none.GetComponentsInChildren<StorePurchaseComponent>());
        }

        [Fact]
        public void RestorePurchaseReportsItsResultOnIPhoneOnly()
        {
            OpenMarket();
            // Logging is turned on so that the restore's log lines reach the text Console
            // captures.
            Debug.unityLogger.logEnabled = true;
            string log;
            try
            {
                log = Console(() =>
                {
                    GameManager.Instance.IAPController.RestorePurchase();
                    // The first call runs on the default platform and must report nothing. The
                    // second call runs as an iPhone.
                    Application.platform = RuntimePlatform.IPhonePlayer;
                    GameManager.Instance.IAPController.RestorePurchase();
                });
            }
            finally
            {
                // Resetting the platform in finally keeps later tests running as Windows even if
                // the capture throws.
                Application.platform = RuntimePlatform.WindowsPlayer;
            }
            // Splitting on the message gives n + 1 pieces for n matches, so a count of exactly 1
            // means only the iPhone call reported.
            Assert.Equal(1, log.Split("RestorePurchases continuing: True").Length - 1);
        }
    }
}
