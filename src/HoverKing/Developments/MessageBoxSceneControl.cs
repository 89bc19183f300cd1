/*
 * A development scene for trying message boxes. On start it builds a local player with a fixed
 * wallet, registers it with GameManager and starts the purchase controller's initialisation
 * coroutine. Button handlers then open plain, two-choice, content and market message boxes through
 * GameManager, and simulate purchases of fixed product ids. Content boxes receive content argument
 * lists built either from asset tables or from hard-coded sprite names. The market handlers read
 * the wallet of the owner gamer, which DoStart sets.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;

using GalroVan.Models;

using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.Scenes;
using GalroVan.HoverKing.Utils;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Backends.Protocols.Games;
using static GalroVan.HoverKing.UserInterfaces.ContentManager;

namespace GalroVan.HoverKing.Developments
{
    // 메시지 박스만을 테스트 하기 위해서...
    public class MessageBoxSceneControl : SceneControl
    {
        /// <summary>
        /// SetOwnerGamer runs before the IAP initialisation coroutine starts, so the player and
        /// beacon are registered by the time it begins.
        /// </summary>
        protected override void DoStart()
        {
            // 지갑 설정
            Wallet wallet = new Wallet();
            {
                // The starting balances are 100 diamonds, 2000 coins and 30 batteries, and the
                // insufficient-coin test scales from the current coin count.
                wallet.Diamond  = 100;
                wallet.Coin     = 2000;
                wallet.Battery  = 30;

                // 이미 충전 되어 있음.
                wallet.RechargeDateTimeSeconds = long.MaxValue;
            }

            // 플레이어 생성
            OwnerGamer player = new OwnerGamer(Guid.NewGuid().ToString(), wallet, new EquipList());

            // 비콘 정보
            Backends.Protocols.Cosmos.BearerGamer beacon = new Backends.Protocols.Cosmos.BearerGamer();

            // 설정
            GameManager.Instance.SetOwnerGamer(player, beacon);

            //
            StartCoroutine(GameManager.Instance.IAPController.DoItInitalize());
        }

        // 여러가지 테스트 입력에 사용
        public void OnClickedMessagebox()
        {
            // Confirming the box sets Time.timeScale back to 1.
            GameManager.Instance.CreateMessagebox("TEST MESSAGE.", "STR_CONFIRM", () => { Time.timeScale = 1.0f; });
        }

        //
        public void OnClickedMessageboxSelection()
        {
            // Both choices run the same callback that restores Time.timeScale to 1, and in this
            // overload the message text comes after the two button and callback pairs.
            GameManager.Instance.CreateMessageboxSelection("STR_CONFIRM", () => { Time.timeScale = 1.0f; },
                                                           "STR_CANCEL", () => { Time.timeScale = 1.0f; },
                                                           "TES MESSAGE.");
        }

        //
        public void OnClicked_PurchasedDouble()
        {
            // 정상 구매 처리
            Backends.Protocols.Cosmos.Purchased purchased = new Backends.Protocols.Cosmos.Purchased();
            {
                // The purchase holds the three product ids 311, 315 and 319 and has IsDouble set.
                // This flag is the only difference from OnClicked_Purchased.
                purchased.ProductIds.Add(311);
                purchased.ProductIds.Add(315);
                purchased.ProductIds.Add(319);
                purchased.IsDouble = true;
            }

            //
            GameManager.Instance.MakePurchased(purchased, null);
        }

        /// <summary>
        /// Builds the same three-product purchase as the double version but leaves IsDouble at its
        /// default.
        /// </summary>
        public void OnClicked_Purchased()
        {
            // 정상 구매 처리
            Backends.Protocols.Cosmos.Purchased purchased = new Backends.Protocols.Cosmos.Purchased();
            {
                purchased.ProductIds.Add(311);
                purchased.ProductIds.Add(315);
                purchased.ProductIds.Add(319);
            }

            //
            GameManager.Instance.MakePurchased(purchased, null);
        }



        //
        public void OnClickedMessageboxSelectionContent()
        {
            // Garage Purchase model
            List<GaragePurchaseItem> curGaragePurchases = GameAssetsManager.Instance.GetGaragePurchase().GetHovers();
            // create contents
            List<IContentArgment> arguments = new List<IContentArgment>();
            // Adds one content argument for each garage hover entry whose product id resolves.
            // Entries without a product are logged and skipped, so the list can be shorter than
            // the garage list, or even empty.
            foreach(GaragePurchaseItem item in curGaragePurchases)
            {
                // Find a product
                ProductItem product = GameAssetsManager.Instance.GetProduct().FindProduct(item.ProductId);
                if (null == product)
                {
                    Debug.LogErrorFormat("MessageBoxSceneControl, Product is not found. Product Id : {0}, GaragePurchase Id : {1}", item.ProductId, item.ID);
                    // It's not allwoed method.
                    continue;
                }

                // Both sprite names pass through GetFilesWithoutExtension, and the count shown
                // comes from the product's item count.
                arguments.Add(new ResourceContentArgment()
                {
                    SpriteAtlasName = ResourceLoader.GetFilesWithoutExtension(product.SpriteAtlasName),
                    SpriteName      = ResourceLoader.GetFilesWithoutExtension(product.SpriteName),
                    ResourceCount   = product.ItemCount
                });
            }

            // Both callbacks restore Time.timeScale to 1.
            GameManager.Instance.CreateMessageboxSelectionContent(arguments, "STR_LOCALIZE_TEST", "STR_CONFIRM", "STR_CANCEL",
                                                                  () => { Time.timeScale = 1f; },
                                                                  () => { Time.timeScale = 1f; });
        }

        //
        public void OnClickedMessageBoxContent_TextContent()
        {
            // Passes a single text argument whose content is a localisation key, and no close
            // callback.
            GameManager.Instance.CreateMessageBoxContent(new List<IContentArgment>()
            {
                new TextContentArgment() { Content = "STR_TRANSACTION_CANCELED" }
            }, "STR_LOCALIZE_TEST", "STR_CONFIRM", null);
        }

        //
        public void OnClickedMessageBoxContent_DiamondContent()
        {
            List<IContentArgment> arguments = new List<IContentArgment>();

            // Find Diamond.
            ResourceItem diamond = GameAssetsManager.Instance.GetResource().FindItem(EResourceKind.Diamond);
            // Takes the diamond sprite names from the resource table and shows a fixed count of
            // 10.
            arguments.Add(new ResourceContentArgment() { SpriteAtlasName = ResourceLoader.GetFilesWithoutExtension(diamond.SpriteAtlasName), SpriteName = ResourceLoader.GetFilesWithoutExtension(diamond.SpriteName), ResourceCount = 10 });

            GameManager.Instance.CreateMessageBoxContent(arguments, "STR_LOCALIZE_TEST", "STR_CONFIRM", null);
        }

        //
        public void OnClickedMessageBoxContent_MultiContent()
        {
            // Builds three resource contents with hard-coded atlas and sprite names and counts of
            // 10, 100 and 1000, so several items appear in one box.
            List<IContentArgment> arguments = new List<IContentArgment>();

            // Diamond.
            arguments.Add(new ResourceContentArgment() { SpriteAtlasName = "Resources", SpriteName = "UI_Resource_Diamond", ResourceCount = 10 });
            // Coin
            arguments.Add(new ResourceContentArgment() { SpriteAtlasName = "Resources", SpriteName = "UI_Resource_Coin", ResourceCount = 100 });
            // Battery
            arguments.Add(new ResourceContentArgment() { SpriteAtlasName = "Resources", SpriteName = "UI_Resource_Battery", ResourceCount = 1000 });

            GameManager.Instance.CreateMessageBoxContent(arguments, "STR_LOCALIZE_TEST", "STR_CONFIRM", null);
        }

        public void OnClicked_MessageBoxMarket_Diamond()
        {
            Wallet wallet = GameManager.Instance.GetOwnerGamer().Wallet;
            // Random.Range with int arguments excludes the upper bound, so the insufficient cost
            // is 2 to 999 and the base cost is 10001 to 199999.
            CreateMessageBoxMarket(EResourceKind.Diamond, UnityEngine.Random.Range(2, 1000), UnityEngine.Random.Range(10001, 200000), wallet);
        }

        public void OnClicked_MessageBoxMarket_Coin()
        {
            Wallet wallet = GameManager.Instance.GetOwnerGamer().Wallet;
            // For coins, the insufficient cost ranges from 2 to 99999.
            CreateMessageBoxMarket(EResourceKind.Coin, UnityEngine.Random.Range(2, 100000), UnityEngine.Random.Range(10001, 200000), wallet);
        }

        public void OnClicked_MessageBoxMarket_Coin_Insufficient()
        {
            Wallet wallet = GameManager.Instance.GetOwnerGamer().Wallet;
            // The base cost is the coin balance times a factor from 2 to 9, and the shortfall is
            // the base cost minus the balance. For example, 2000 coins with a factor of 3 give a
            // base of 6000 and an insufficient cost of 4000. With zero coins, both values are 0.
            int baseCost = (wallet.Coin * UnityEngine.Random.Range(2, 10));
            CreateMessageBoxMarket(EResourceKind.Coin, baseCost - wallet.Coin, baseCost, wallet);
        }

        public void OnClicked_MessageBoxMarket_Battery()
        {
            Wallet wallet = GameManager.Instance.GetOwnerGamer().Wallet;
            // For batteries, the insufficient cost ranges from 2 to 499.
            CreateMessageBoxMarket(EResourceKind.Battery, UnityEngine.Random.Range(2, 500), UnityEngine.Random.Range(10001, 200000), wallet);
        }

        /// <summary>
        /// Every market test reaches GameManager through this method with an empty completion
        /// callback.
        /// </summary>
        private void CreateMessageBoxMarket(EResourceKind resource, int insufficientCost, int baseCost, Wallet wallet)
        {
            GameManager.Instance.CreateMessageBoxMarket(resource, insufficientCost, baseCost, wallet, () => { });
        }
    }
}
