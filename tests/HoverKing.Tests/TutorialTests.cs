using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GalroVan.HoverKing;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.Items;
using GalroVan.HoverKing.Scenes;
using GalroVan.HoverKing.UserInterfaces;
using GalroVan.HoverKing.UserInterfaces.Games;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static HoverKing.Tests.GameRun;
using static HoverKing.Tests.GarageScene;
using Object = UnityEngine.Object;

namespace HoverKing.Tests
{
    public class TutorialTests
    {
        static TutorialGarageRoomControl Garage => Object.FindObjectOfType<TutorialGarageRoomControl>();
        static ETutorialStatus Status => GameManager.Instance.GetBearerGamer().CosmosGamer.Content.TutorialStatus;
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        static GameObject Prompt(object room, string name) => Field<GameObject>(room, "m_Tutorial" + name);
        static IEnumerable<GameObject> Prompts => typeof(TutorialGarageRoomControl).GetFields(Private).Where(f => f.Name.StartsWith("m_Tutorial")).Select(f => (GameObject)f.GetValue(Garage));
        static Button Shown(string name) => Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name && b.gameObject.activeInHierarchy && b.interactable);
        static bool Until(Func<bool> done, int frames = 200) => EngineHost.RunUntil(done, frames);

        // Waits for the step's prompt, closes it, does the step and closes the tutorial reward: the status moves on one.
        static void Step(string step, Action doIt)
        {
            var before = Status;
            Assert.True(Until(() => Prompt(Garage, step).activeInHierarchy), step);
            typeof(TutorialGarageRoomControl).GetMethod("OnClickedTutorial" + step).Invoke(Garage, null);
            doIt();
            Confirm<MessageBoxContent>();
            Assert.Equal(before + 1, Status);
        }

        // The tutorial race from the camera's fly-around to the result, each lesson's prompt answered as it shows;
        // the missile and shield come out of their slots. Gives the lessons taught.
        internal static List<string> RaceThrough(TutorialGameRoomControl room)
        {
            // The camera's fly-around ends (its clip's event) with the start prompt; a tap in the prompt's lockout is ignored.
            var start = Prompt(room, "Start");
            Assert.True(Until(() => start.activeInHierarchy, 400));
            room.OnClickedTutorialStart();
            Assert.True(start.activeInHierarchy);
            Assert.True(Until(() => { if (start.activeInHierarchy) room.OnClickedTutorialStart(); return !start.activeInHierarchy; }));
            Assert.True(Until(room.IsGameRoomStarted, 300));
            Assert.Equal(4, Object.FindObjectsOfType<ItemBoxObject>().Length);

            // Each lesson's prompt shows as the hovers reach its area; the player answers it.
            var ui = Object.FindObjectOfType<GameRoomHoverControl>();
            var items = ui.GetUnOwnedConsumeItemControl();
            var boost = Object.FindObjectOfType<BoostButton>();
            var lessons = new Dictionary<string, Action>
            {
                ["Movement"] = () => ui.OnClickedLeftPointerDown(null),
                ["DescriptItemBox"] = room.OnClickedItemBoxDescription,
                ["ConsumeItemEquipment"] = () => { Assert.True(items.FindOrdered(401) > 0); room.OnClickedWeaponEquipment(); },
                ["UseShield"] = () => { Assert.True(items.FindOrdered(402) > 0); room.OnClickedUseShield(); },
                ["Boost"] = () => boost.OnPointerDown(null),
            };
            var taught = new List<string>();
            Assert.True(Until(() =>
            {
                ui.OnClickedLeftPointerUp(null);
                boost.OnPointerUp(null);
                foreach (var (name, answer) in lessons.Where(l => Prompt(room, l.Key).activeInHierarchy))
                {
                    if (!taught.Contains(name)) taught.Add(name);
                    answer();
                }
                return null != Shown("btnExit");
            }, 3000));
            return taught;
        }

        [Fact]
        public void TutorialRaceTeachesEachLessonOnTheCourseAndOpensTheTutorialGarage()
        {
            GameRun.Start(ETutorialStatus.DefaultTutorialStatus, GameManager.SceneTutorialGameRoom);
            var room = Object.FindObjectOfType<TutorialGameRoomControl>();
            // The AI racers: three on start points and the missile target.
            Assert.True(Until(() => 4 == Object.FindObjectsOfType<HoverController>().Count(h => h.OwnerGamer?.GetGamerKind() == Gamer.EGamerKind.AI)));

            Assert.Equal(new[] { "Movement", "DescriptItemBox", "ConsumeItemEquipment", "UseShield", "Boost" }, RaceThrough(room));
            var items = Object.FindObjectOfType<GameRoomHoverControl>().GetUnOwnedConsumeItemControl();
            // One box was collected, the rest taken away; its missile and shield went into slots and were used from them.
            Assert.Empty(Object.FindObjectsOfType<ItemBoxObject>());
            Assert.DoesNotContain(Field<ConsumeItemElement[]>(items, "m_ConsumeItems"), slot => slot.IsEquiped());

            Shown("btnExit").onClick.Invoke();
            Assert.True(Until(() => null != Shown("m_ConformButton")));
            Assert.Equal(ETutorialStatus.ComplatedTutorialGame, Status);
            Assert.Equal(GameRun.Server.StartingWallet.Coin + 1000, GameManager.Instance.GetOwnerGamer().Wallet.Coin);
            // The reward box pages through its rewards; the last confirm loads the inventories and opens the garage.
            Assert.True(Until(() =>
            {
                Shown("m_ConformButton")?.onClick.Invoke();
                return SceneManager.GetActiveScene().name == GameManager.SceneTutorialGarageName;
            }, 1000));
        }

        [Fact]
        public void TutorialGarageTakesEachStepInOrderThenGivesTheAchievementAndTheMainMenu()
        {
            GameRun.Start(ETutorialStatus.ComplatedTutorialGame, GameManager.SceneTutorialGarageName);
            Step("HoverGet", () => Buy(801));
            Step("HoverEquip", () => Tap("m_Equiped"));
            Step("PartGet", () => { Tab(GarageSection.SectionKind.SectionKindColors).OnClicked(null); Buy(811); });
            Step("ItemGet", () =>
            {
                Tab(GarageSection.SectionKind.SectionKindItems).OnClicked(null);
                Select(821);
                Tap("m_ItemPurchase");
                Rows[1].ButtonPosition.onClick.Invoke();
                Confirm<MessageBoxSelectionContent>();
                Confirm<MessageBoxContent>();
            });
            Step("ItemEquip", () => Tap("m_Equiped"));
            Assert.True(Until(() => Prompt(Garage, "Complated").activeInHierarchy));
            Assert.Contains("Social.ReportProgress: YOUR_TUTORIAL_ACHIEVEMENT_ID 100", Console(Garage.OnClickedTutorialComplated));
            Assert.True(GameRun.RunUntilScene(GameManager.SceneMainMenuName, 500));
        }

        [Fact]
        public void AReturningAccountComesBackToItsStepAndAStepOutOfOrderIsNotSent()
        {
            GameRun.Start(ETutorialStatus.ComplatedTutorialEquipHover, GameManager.SceneTutorialGarageName);
            Assert.True(Until(() => Prompt(Garage, "PartGet").activeInHierarchy));
            Assert.Single(Prompts, p => p.activeInHierarchy);

            // A hover bought now is no step: nothing goes to /api/tutorial (no reward box).
            Garage.OnClickedTutorialPartGet();
            Buy(801);
            Frames(20);
            Assert.Single(GameManager.Instance.GetOwnerGamer().Inventories.Hovers);
            Assert.Empty(Object.FindObjectsOfType<MessageBoxContent>());
            Assert.Equal(ETutorialStatus.ComplatedTutorialEquipHover, Status);
        }
    }
}
