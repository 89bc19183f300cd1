using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GalroVan.HoverKing;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.Scenes;
using GalroVan.HoverKing.UserInterfaces;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Kind = GalroVan.HoverKing.UserInterfaces.GarageSection.SectionKind;
using Object = UnityEngine.Object;

namespace HoverKing.Tests
{
    public class GarageTests
    {
        static GarageSection[] s_Tabs;
        static OwnedConsumeItem[] s_Slots;
        static GarageElement[] s_Tiles;

        static OwnerGamer Gamer => GameManager.Instance.GetOwnerGamer();
        static GarageRoomControl Garage => Object.FindObjectOfType<GarageRoomControl>();
        static GameObject Named(string name) => Object.FindObjectsOfType<GameObject>().FirstOrDefault(o => o.name == name);
        static bool Shown(Component c, string name) => c.GetComponentsInChildren<Transform>().Any(t => t.name == name);
        static void Frames(int n) => EngineHost.RunUntil(() => false, n);
        static void Until(Func<bool> done) => Assert.True(EngineHost.RunUntil(done, 100));

        static void Set(object o, string field, object value)
        {
            for (var t = o.GetType(); t != null; t = t.BaseType)
                t.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)?.SetValue(o, value);
        }

        // What the scene file holds beside the placeholders: four section tabs, three race slots, two item product rows.
        static void FillScene(string scene)
        {
            var blank = Named("m_ConsumeItemPrefab");
            T[] Make<T>(int n) => Enumerable.Range(0, n).Select(i => Object.Instantiate(blank).GetComponent<T>()).ToArray();
            s_Tabs = Make<GarageSection>(4);
            for (int i = 0; i < 4; i++) s_Tabs[i].Kind = (Kind)(i + 1);
            Set(Garage, "m_GarageSections", s_Tabs.ToList());
            Set(Object.FindObjectOfType<OwnedConsumeItemControl>(), "m_ConsumeItems", s_Slots = Make<OwnedConsumeItem>(3));
            var box = Object.FindObjectOfType<ItemPurchaseControl>();
            Set(box, "m_Elements", s_Tiles = Make<GarageElement>(2));
            Set(box, "m_Payments", Make<InGamePayment>(2));
        }

        // A new player, who may first buy the given garage purchases, opens the garage from the main menu.
        static void OpenGarage(params int[] owned)
        {
            GameRun.Start(ETutorialStatus.ComplatedTutorialEquipItem, GameManager.SceneMainMenuName);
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

        static GarageElement Element(int garagePurchaseId) => Object.FindObjectsOfType<GarageElement>().First(e => e.GaragePurchase?.ID == garagePurchaseId && !s_Tiles.Contains(e));

        static void Select(int garagePurchaseId)
        {
            Element(garagePurchaseId).ButtonPosition.onClick.Invoke();
            Frames(3); // a hover's model loads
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
            TextWriter console = Console.Out;
            var log = new StringWriter();
            int diamond = GameRun.Server.StartingWallet.Diamond;
            GameRun.Server.StartingWallet.Diamond = 50 + 300;
            try
            {
                OpenGarage();
                Console.SetOut(log);
                Buy(801);
                Buy(802);
                Assert.DoesNotContain("ACHIEVEMENT_ID_PLACEHOLDER", log.ToString());
                Buy(803);
            }
            finally
            {
                Console.SetOut(console);
                GameRun.Server.StartingWallet.Diamond = diamond;
            }
            Assert.Contains("Social.ReportProgress: ACHIEVEMENT_ID_PLACEHOLDER 100", log.ToString());
        }
    }
}
