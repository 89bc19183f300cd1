/*
 * Garage flows for a new player who starts at the main menu. OpenGarage can first buy purchases
 * through direct requests to GameManager, then Reopen opens the garage so its list shows them. The
 * tests tap through the GarageScene helpers, which select an element, press purchase, equip or
 * item buttons, and confirm each box. The checks cover the owner gamer's inventory, equip list,
 * consumable slots and wallet, and in one test the wallet the server holds.
 */
using System;
using System.Linq;
using GalroVan.HoverKing;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.Scenes;
using GalroVan.HoverKing.UserInterfaces;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static HoverKing.Tests.GameRun;
using static HoverKing.Tests.GarageScene;
using Object = UnityEngine.Object;

namespace HoverKing.Tests
{
    public class GarageTests
    {
        static OwnerGamer Gamer => GameManager.Instance.GetOwnerGamer();
        static GarageRoomControl Garage => Object.FindObjectOfType<GarageRoomControl>();
        /// <summary>
        /// GetComponentsInChildren skips inactive objects by default, so this tells whether a
        /// marker with that name is shown.
        /// </summary>
        static bool Shown(Component c, string name) => c.GetComponentsInChildren<Transform>().Any(t => t.name == name);
        /// <summary>
        /// Fails the test if the condition is not met within 100 frames.
        /// </summary>
        static void Until(Func<bool> done) => Assert.True(EngineHost.RunUntil(done, 100));

        // A new player, who may first buy the given garage purchases, opens the garage from the main menu.
        static void OpenGarage(params int[] owned)
        {
            StartMainMenu();
            foreach (int id in owned)
            {
                GaragePurchaseMessage bought = null;
                GameManager.Instance.RequestGaragePurchase(id, m => bought = m);
                // Waits for each purchase reply before the next one; the result of the reply is
                // not checked.
                EngineHost.RunUntil(() => bought != null, 100);
            }
            Reopen();
        }

        static void Reopen()
        {
            // Reopen works whether or not the garage is open: if it is, the back button returns to
            // the main menu first, so the garage is always built anew.
            if (null != Garage)
            {
                Named("m_BackButton").GetComponent<Button>().onClick.Invoke();
                Assert.True(GameRun.RunUntilScene(GameManager.SceneMainMenuName));
            }
            Object.FindObjectOfType<MainMenuSceneControl>().OnClickedGarageButton();
            Assert.True(GameRun.RunUntilScene(GameManager.SceneGarageName));
            // Five frames let the garage list fill before the tests look at it.
            Frames(5);
        }

        static void Equip(Func<bool> done)
        {
            // The equip button must be shown before it is tapped.
            Assert.True(Named("m_Equiped").activeInHierarchy);
            Tap("m_Equiped");
            Until(done);
        }

        [Fact]
        public void BuyingAHoverPartsAndAConsumableIsConfirmedPaidAndShown()
        {
            OpenGarage();
            Buy(801);
            Assert.True(Shown(Element(801), "m_OwnedGameObj"));
            Equip(() => 1 == Gamer.CurrentHoverId);

            // Passing null simulates the tab's own click and switches the section.
            Tab(GarageSection.SectionKind.SectionKindColors).OnClicked(null);
            Buy(811);
            Tab(GarageSection.SectionKind.SectionKindParts).OnClicked(null);
            Buy(813);
            // The two part purchases add parts 201 and 211, in that order.
            Assert.Equal(new[] { 201, 211 }, Gamer.Inventories.Parts.Select(part => part.ItemId));

            Tab(GarageSection.SectionKind.SectionKindItems).OnClicked(null);
            // The item dialog, opened a second time: one tap on a row asks once.
            Select(821);
            Tap("m_ItemPurchase");
            Object.FindObjectOfType<ItemPurchaseControl>().OnClickedExit();
            Tap("m_ItemPurchase");
            Rows[1].ButtonPosition.onClick.Invoke();
            Frames(3);
            Assert.Single(Object.FindObjectsOfType<MessageBoxSelectionContent>());
            Confirm<MessageBoxSelectionContent>();
            Confirm<MessageBoxContent>();
            Assert.Equal(5, Gamer.FindConsumeItem(401).ItemCount);
            Assert.Equal("5", Element(821).GetComponentsInChildren<Text>().First(t => t.name == "m_ItemCountText").text);
            // The shield's dialog has the same rows.
            Select(823);
            Tap("m_ItemPurchase");
            Rows[1].ButtonPosition.onClick.Invoke();
            Confirm<MessageBoxSelectionContent>();
            Confirm<MessageBoxContent>();
            Assert.Equal(5, Gamer.FindConsumeItem(402).ItemCount);
            // Each of this test's five purchases is taken from the starting 5000 coins.
            Assert.Equal(5000 - 1000 - 500 - 1000 - 400 - 400, Gamer.Wallet.Coin);
        }

        [Fact]
        public void EquippingAHoverOrAPartTakesOffTheReplacedParts()
        {
            OpenGarage(801, 802);
            Equip(() => 1 == Gamer.CurrentHoverId);
            Tab(GarageSection.SectionKind.SectionKindColors).OnClicked(null);
            Buy(811);
            // Buying and equipping a second colour part, 202, takes 201 off, so only 202 stays in
            // the equip list.
            Equip(() => Gamer.FindPart(201).Equiped);
            Buy(812);
            Equip(() => Gamer.FindPart(202).Equiped);
            Assert.False(Gamer.FindPart(201).Equiped);
            Assert.Equal(new[] { 202 }, Gamer.GetEquipManager().GetEquipList().PartIds);
            Assert.True(Shown(Element(812), "m_EquipedGameObj"));

            // Switching to hover 2 takes off every equipped part and leaves the equip list empty.
            Tab(GarageSection.SectionKind.SectionKindHovers).OnClicked(null);
            Select(802);
            Equip(() => 2 == Gamer.CurrentHoverId);
            Assert.DoesNotContain(Gamer.Inventories.Parts, part => part.Equiped);
            Assert.Empty(Gamer.GetEquipManager().GetEquipList().PartIds);
        }

        [Fact]
        public void AConsumableGoesIntoARaceSlotOneRequestAtATimeAndComesOut()
        {
            OpenGarage(822, 823);
            Tab(GarageSection.SectionKind.SectionKindItems).OnClicked(null);
            Select(821);
            // The second equip tap is sent before the first request is answered, so only the first
            // one, 401, is applied and 402 stays off.
            Tap("m_Equiped");
            Element(823).ButtonPosition.onClick.Invoke();
            Tap("m_Equiped");
            Until(() => Gamer.FindConsumeItem(401).Equiped);
            Frames(5);
            Assert.False(Gamer.FindConsumeItem(402).Equiped);
            Assert.Equal(401, Slots[0].ConsumeItemId());

            // After reopening, the slot still holds 401. Tapping the slot takes the item out
            // again.
            Reopen();
            Assert.Equal(401, Slots[0].ConsumeItemId());
            Slots[0].GetComponent<Button>().onClick.Invoke();
            Until(() => !Gamer.FindConsumeItem(401).Equiped);
            Assert.False(Slots[0].IsEquiped());
            Assert.Empty(Gamer.GetEquipManager().GetConsumeItems());
        }

        [Fact]
        public void TooLittleDiamondRefusesThePurchaseAndKeepsTheWallet()
        {
            OpenGarage();
            // The new player holds 100 diamonds, and confirming this hover's price gives no
            // success box.
            Select(803);
            Tap("m_Purchase");
            Confirm<MessageBoxSelectionContent>();
            Frames(10);
            Assert.Empty(Gamer.Inventories.Hovers);
            Wallet server = null;
            // The server's own wallet is fetched to show that the refused purchase left it
            // unchanged.
            GameManager.Instance.Cosmos.RequestWallet(Gamer.GetGuid(), w => server = w);
            Until(() => null != server);
            Assert.Equal(100, server.Diamond);
        }

        [Fact]
        public void OwningAThirdHoverFiresTheAchievement()
        {
            string log;
            int diamond = GameRun.Server.StartingWallet.Diamond;
            // The starting diamonds are raised so that three hovers can be bought. They are
            // restored in finally because the server is shared by every test.
            GameRun.Server.StartingWallet.Diamond = 50 + 300;
            try
            {
                OpenGarage();
                // Buying the first two hovers reports no achievement; buying the third reports it
                // at 100.
                Assert.DoesNotContain("ACHIEVEMENT_ID_PLACEHOLDER", Console(() => { Buy(801); Buy(802); }));
                log = Console(() => Buy(803));
            }
            finally
            {
                GameRun.Server.StartingWallet.Diamond = diamond;
            }
            Assert.Contains("Social.ReportProgress: ACHIEVEMENT_ID_PLACEHOLDER 100", log);
        }
    }
}
