/*
 * Checks the game's data tables and purchase rules without running the start-up. The first test
 * puts the three asset managers on one object, runs frames until localization reports loaded, and
 * then queries parts, garage purchases, localization and race leagues. The theory checks
 * PurchaseVerify against one fixed wallet for each payment kind.
 */
using GalroVan;
using GalroVan.HoverKing;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Managers;
using GalroVan.Models;
using UnityEngine;
using Xunit;

namespace HoverKing.Tests
{
    public class GameDataTests
    {
        [Fact]
        public void GameAssetsManagerLoadsEveryTableAndFindsOnlyExistingIds()
        {
            EngineHost.Reset();
            var go = new GameObject("GameAssets");
            go.AddComponent<GameAssetsManager>();
            go.AddComponent<LocalizeManager>();
            go.AddComponent<GameAssetBundleManager>();
            // Loaded localization is the sign that start-up loading is done, waited for up to 200
            // frames.
            Assert.True(EngineHost.RunUntil(() => GameAssetsManager.Instance.GetLocalize()?.IsLoaded == true, 200));

            var assets = GameAssetsManager.Instance;
            // Equip set 1 gives Rear and then Up in that order. An unknown set gives null rather
            // than an empty list.
            Assert.Equal(new[] { EquipKind.Rear, EquipKind.Up }, assets.GetParts().GetEquipOrdered(1));
            Assert.Null(assets.GetParts().GetEquipOrdered(9));
            Assert.Equal(2, assets.GetGaragePurchase().GetParts(1).Count);
            Assert.Single(assets.GetGaragePurchase().GetParts(2));
            Assert.Equal(2, assets.GetGaragePurchase().GetColors(3).Count);
            // A purchase id without parts gives an empty collection, not null.
            Assert.Empty(assets.GetGaragePurchase().GetParts(4));
            // For this key, Find returns the key's own text.
            Assert.Equal("TEST MESSAGE.", assets.GetLocalize().Find("TEST MESSAGE."));

            // League 2 costs 500 coins and 2 batteries to enter.
            var league = assets.GetRaceLeagues().Find(2);
            // The three checks probe both cost boundaries: one coin or one battery short fails the
            // check.
            Assert.True(PurchaseVerify.HasWallet(new Wallet { Coin = 500, Battery = 2 }, league));
            Assert.False(PurchaseVerify.HasWallet(new Wallet { Coin = 499, Battery = 2 }, league));
            Assert.False(PurchaseVerify.HasWallet(new Wallet { Coin = 500, Battery = 1 }, league));
            // The overload that takes an id checks the price of that id: 10 diamonds are enough
            // for 911 but not for 1.
            Assert.True(PurchaseVerify.HasWallet(new Wallet { Diamond = 10 }, 911));
            Assert.False(PurchaseVerify.HasWallet(new Wallet { Diamond = 10 }, 1));
        }

        [Theory]
        [InlineData(ePaymentKind.PaymentDiamond, 50, true, 0, EResourceKind.Diamond)]
        [InlineData(ePaymentKind.PaymentDiamond, 80, false, 30, EResourceKind.Diamond)]
        [InlineData(ePaymentKind.PaymentCoin, 500, true, -100, EResourceKind.Coin)]
        [InlineData(ePaymentKind.PaymentCoin, 700, false, 100, EResourceKind.Coin)]
        [InlineData(ePaymentKind.PaymentStore, 0, false, 0, EResourceKind.Default)]
        public void PurchaseVerifyChecksTheWalletForEachPaymentKind(ePaymentKind kind, int cost, bool bHas, int insufficient, EResourceKind resource)
        {
            var wallet = new Wallet { Diamond = 50, Coin = 600, Battery = 1 };
            var payment = new PaymentItem { PaymentKind = kind, PaymentCost = cost };
            Assert.Equal(bHas, PurchaseVerify.HasWallet(wallet, payment));
            // Shortfall is the cost minus what the wallet holds, and it is negative when there is
            // more than enough. For example, 500 coins against 600 gives -100, and 80 diamonds
            // against 50 gives 30. Store payments give 0 and map to the Default resource.
            Assert.Equal(insufficient, PurchaseVerify.InsufficientCost(wallet, payment));
            Assert.Equal(resource, PurchaseVerify.Convert(kind));
        }
    }
}
