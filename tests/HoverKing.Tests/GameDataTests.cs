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
            Assert.True(EngineHost.RunUntil(() => GameAssetsManager.Instance.GetLocalize()?.IsLoaded == true, 200));

            var assets = GameAssetsManager.Instance;
            Assert.Equal(3, assets.GetHovers().Hovers.Count);
            Assert.NotNull(assets.GetHoverImplementation().FindHoverImplementation(2));
            Assert.Equal(EquipKind.Rear, assets.GetParts().FindPart(211).Equip);
            Assert.Equal(new[] { EquipKind.Rear, EquipKind.Up }, assets.GetParts().GetEquipOrdered(1));
            Assert.Null(assets.GetParts().GetEquipOrdered(9));
            Assert.Equal(EItemCategories.ItemBox, assets.GetItems().FindItem(404).Category);
            Assert.Equal(EResourceKind.Coin, assets.GetResource().FindItem(2).ResourceKind);
            Assert.Equal("diamond_100", assets.GetPayments().FindPayment(901).StoreProductId);
            Assert.Equal(100000, assets.GetProduct().FindProduct(317).ItemCount);
            Assert.Equal(new[] { 315 }, assets.GetStoreMarket().FindStorePurchase(1111).ProductIds);
            Assert.Equal("Track1", assets.GetRaceLeagues().Find(1).RaceCourse);
            Assert.Equal(new[] { 331, 333 }, assets.GetRaceWinnerRewards().Find(1, 1).ProductIds);
            Assert.Equal(6, assets.GetAdvertisement().MaxRound);
            Assert.Equal(eAssetBundleKind.AssetBundleMaterial, assets.GetAssetbundles().FindAssetbundle(2101).AssetbundleKind);
            Assert.Equal(502, assets.GetGaragePurchase().FindGaragePurchase(802).ProductId);
            Assert.Equal(3, assets.GetGaragePurchase().GetHovers().Count);
            Assert.Equal(4, assets.GetGaragePurchase().GetConsumeItems().Count);
            Assert.Equal(2, assets.GetGaragePurchase().GetParts(1).Count);
            Assert.Single(assets.GetGaragePurchase().GetParts(2));
            Assert.Equal(2, assets.GetGaragePurchase().GetColors(3).Count);

            Assert.Null(assets.GetHovers().FindHover(4));
            Assert.Null(assets.GetParts().FindPart(1));
            Assert.Null(assets.GetItems().FindItem(1));
            Assert.Null(assets.GetPayments().FindPayment(1));
            Assert.Null(assets.GetProduct().FindProduct(1));
            Assert.Null(assets.GetStoreMarket().FindStorePurchase(1));
            Assert.Null(assets.GetRaceLeagues().Find(3));
            Assert.Null(assets.GetRaceWinnerRewards().Find(1, 6));
            Assert.Null(assets.GetAssetbundles().FindAssetbundle(1));
            Assert.Null(assets.GetGaragePurchase().FindGaragePurchase(1));
            Assert.Empty(assets.GetGaragePurchase().GetParts(4));

            Assert.NotEqual("STR_CONFIRM", assets.GetLocalize().Find("STR_CONFIRM"));
            Assert.Equal("TEST MESSAGE.", assets.GetLocalize().Find("TEST MESSAGE."));
            Assert.Equal(2, System.Linq.Enumerable.Count(assets.GetLocalize().GetSupportedLanguages()));

            // League 2 costs 500 coins and 2 batteries to enter.
            var league = assets.GetRaceLeagues().Find(2);
            Assert.True(PurchaseVerify.HasWallet(new Wallet { Coin = 500, Battery = 2 }, league));
            Assert.False(PurchaseVerify.HasWallet(new Wallet { Coin = 499, Battery = 2 }, league));
            Assert.False(PurchaseVerify.HasWallet(new Wallet { Coin = 500, Battery = 1 }, league));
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
            Assert.Equal(insufficient, PurchaseVerify.InsufficientCost(wallet, payment));
            Assert.Equal(resource, PurchaseVerify.Convert(kind));
        }
    }
}
