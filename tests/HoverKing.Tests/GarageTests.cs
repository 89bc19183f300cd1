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
        static bool Shown(Component c, string name) => c.GetComponentsInChildren<Transform>().Any(t => t.name == name);
        static void Until(Func<bool> done) => Assert.True(EngineHost.RunUntil(done, 100));

        static void FillScene(string scene) => Fill();

        // A new player, who may first buy the given garage purchases, opens the garage from the main menu.
        static void OpenGarage(params int[] owned)
        {
            StartMainMenu();
            foreach (int id in owned)
            {
                GaragePurchaseMessage bought = null;
                GameManager.Instance.RequestGaragePurchase(id, m => bought = m);
                EngineHost.RunUntil(() => bought != null, 100);
            }
            Reopen();
        }

        static void Reopen()
        {
            if (null != Garage)
            {
                Named("m_BackButton").GetComponent<Button>().onClick.Invoke();
                Assert.True(GameRun.RunUntilScene(GameManager.SceneMainMenuName));
            }
            EngineHost.SceneLoaded += FillScene;
            try
            {
                Object.FindObjectOfType<MainMenuSceneControl>().OnClickedGarageButton();
                Assert.True(GameRun.RunUntilScene(GameManager.SceneGarageName));
            }
            finally { EngineHost.SceneLoaded -= FillScene; }
            Frames(5);
        }

        static void Confirm<T>() where T : AbstractMessageBox
        {
            Button button = null;
            Assert.True(EngineHost.RunUntil(() => (button = Object.FindObjectsOfType<T>().FirstOrDefault(b => b.GetType() == typeof(T))?
                .GetComponentsInChildren<Button>().First(b => b.name == "m_ConformButton"))?.interactable ?? false, 200));
            button.onClick.Invoke();
            Frames(3);
        }

        static void Buy(int garagePurchaseId)
        {
            Select(garagePurchaseId);
            var purchase = Named("m_Purchase");
            Assert.True(purchase.GetComponent<Button>().interactable);
            purchase.GetComponent<InGamePayment>().OnClickedPurchase();
            Confirm<MessageBoxSelectionContent>();
            Confirm<MessageBoxContent>();
        }

        static void Equip(Func<bool> done)
        {
            Assert.NotNull(Named("m_Equiped"));
            Garage.OnClickedEquiped();
            Until(done);
        }

        [Fact]
        public void BuyingAHoverPartsAndAConsumableIsConfirmedPaidAndShown()
        {
            OpenGarage();
            Buy(801);
            Assert.True(Shown(Element(801), "m_OwnedGameObj"));
            Equip(() => 1 == Gamer.CurrentHoverId);

            s_Tabs[2].OnClicked(null);
            Buy(811);
            s_Tabs[1].OnClicked(null);
            Buy(813);
            Assert.Equal(new[] { 201, 211 }, Gamer.Inventories.Parts.Select(part => part.ItemId));

            s_Tabs[3].OnClicked(null);
            Select(821);
            Garage.OnClickedConsumeItemPurchase();
            s_Tiles[1].ButtonPosition.onClick.Invoke();
            Confirm<MessageBoxSelectionContent>();
            Confirm<MessageBoxContent>();
            Assert.Equal(5, Gamer.FindConsumeItem(401).ItemCount);
            Assert.Equal("5", Element(821).GetComponentsInChildren<Text>().First(t => t.name == "m_ItemCountText").text);
            Assert.Equal(5000 - 1000 - 500 - 1000 - 400, Gamer.Wallet.Coin);
        }

        [Fact]
        public void EquippingAHoverOrAPartTakesOffTheReplacedParts()
        {
            OpenGarage(801, 802);
            Equip(() => 1 == Gamer.CurrentHoverId);
            s_Tabs[2].OnClicked(null);
            Buy(811);
            Equip(() => Gamer.FindPart(201).Equiped);
            Buy(812);
            Equip(() => Gamer.FindPart(202).Equiped);
            Assert.False(Gamer.FindPart(201).Equiped);
            Assert.Equal(new[] { 202 }, Gamer.GetEquipManager().GetEquipList().PartIds);
            Assert.True(Shown(Element(812), "m_EquipedGameObj"));

            s_Tabs[0].OnClicked(null);
            Select(802);
            Equip(() => 2 == Gamer.CurrentHoverId);
            Assert.DoesNotContain(Gamer.Inventories.Parts, part => part.Equiped);
            Assert.Empty(Gamer.GetEquipManager().GetEquipList().PartIds);
        }

        [Fact]
        public void AConsumableGoesIntoARaceSlotOneRequestAtATimeAndComesOut()
        {
            OpenGarage(822, 823);
            s_Tabs[3].OnClicked(null);
            Select(821);
            Garage.OnClickedEquiped();
            Element(823).ButtonPosition.onClick.Invoke();
            Garage.OnClickedEquiped();
            Until(() => Gamer.FindConsumeItem(401).Equiped);
            Frames(5);
            Assert.False(Gamer.FindConsumeItem(402).Equiped);
            Assert.Equal(401, s_Slots[0].ConsumeItemId());

            Reopen();
            Assert.Equal(401, s_Slots[0].ConsumeItemId());
            s_Slots[0].GetComponent<Button>().onClick.Invoke();
            Until(() => !Gamer.FindConsumeItem(401).Equiped);
            Assert.False(s_Slots[0].IsEquiped());
            Assert.Empty(Gamer.GetEquipManager().GetConsumeItems());
        }

        [Fact]
        public void TooLittleDiamondRefusesThePurchaseAndKeepsTheWallet()
        {
            OpenGarage();
            Select(803);
            Named("m_Purchase").GetComponent<InGamePayment>().OnClickedPurchase();
            Confirm<MessageBoxSelectionContent>();
            Frames(10);
            Assert.Empty(Gamer.Inventories.Hovers);
            Wallet server = null;
            GameManager.Instance.Cosmos.RequestWallet(Gamer.GetGuid(), w => server = w);
            Until(() => null != server);
            Assert.Equal(100, server.Diamond);
        }

        [Fact]
        public void OwningAThirdHoverFiresTheAchievement()
        {
            string log;
            int diamond = GameRun.Server.StartingWallet.Diamond;
            GameRun.Server.StartingWallet.Diamond = 50 + 300;
            try
            {
                OpenGarage();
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
