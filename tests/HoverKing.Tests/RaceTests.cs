/*
 * Runs the offline race pieces on a reset engine host. RaceManager loads course 1 into the
 * game-room scene. A HoverRacer follows a chain of race points that MakeRoadAndHover builds.
 * HoverController's own comparison sorts racers by progress. Each test calls EngineHost.Reset
 * before it builds anything.
 */
using System.Collections.Generic;
using System.Linq;
using GalroVan.HoverKing;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.Race;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Vector3 = UnityEngine.Vector3;

namespace HoverKing.Tests
{
    public class RaceTests
    {
        [Fact]
        public void RaceManagerBuildsTheSceneCourseFromItsFile()
        {
            EngineHost.Reset();
            // The scene gets one object whose only component type is RaceManager, so loading the
            // scene creates the manager found below.
            EngineHost.Scenes["3.GameRoom.Port"] = new[] { new[] { typeof(RaceManager) } };
            SceneManager.LoadScene("3.GameRoom.Port");
            var raceManager = Object.FindObjectOfType<RaceManager>();
            bool made = false;
            // Building the course completes through the callback, so the test runs up to 50 frames
            // until made is set.
            raceManager.MakecourseSelection(1, () => made = true);
            Assert.True(EngineHost.RunUntil(() => made, 50));

            Assert.Equal(1, raceManager.CurrentCourseId);
            // The numbers are sorted before comparing, so only the set 1 to 4 is checked, not the
            // order the manager keeps them in.
            Assert.Equal(new[] { 1, 2, 3, 4 }, raceManager.GetStartPositionManager().StartPoints.Select(s => s.RaceNumber).OrderBy(n => n));
            Assert.Equal(new Vector3(-6, 2, 0), raceManager.GetStartPositionManager().FindStartPosition(1).transform.position);
            var ids = new List<int>();
            // This walks Next from the first point until null, which checks that the points are
            // linked in the order 1, 2, 3, 4.
            for (var point = raceManager.GetRoadManager().GetFirstRacePoint(); point != null; point = point.Next)
                ids.Add(point.PathId);
            Assert.Equal(new[] { 1, 2, 3, 4 }, ids);
            Assert.Equal(100, raceManager.FindItemBox(4).Percent);
            Assert.Equal(new Vector3(6, 2, 75), raceManager.FindItemBox(4).transform.position);
            Assert.True(raceManager.IsFinishedArea(new Vector3(5, 2, 248)));
            Assert.False(raceManager.IsFinishedArea(new Vector3(0, 2, 200)));
        }

        /// <summary>
        /// Builds three race points along z at 40, 80 and 120, each 4 deep, with each one linked
        /// after the point made before it. It also builds a hover that starts at the given position
        /// with the engine's ignition on.
        /// </summary>
        static (RoadAIManager, HoverController) MakeRoadAndHover(Vector3 start)
        {
            var road = new GameObject("Road").AddComponent<RoadAIManager>();
            RacePoint before = null;
            for (int id = 1; id <= 3; ++id)
            {
                // The first call gets null as its previous point. Later calls get the point just
                // made, looked up by its id.
                road.MakeRoad(id, new Vector3(0, 2, 40 * id), Vector3.zero, new Vector3(30, 20, 4), new Vector3(0, 5, 0), 0f, before);
                before = road.Find(id);
            }

            var hover = new GameObject("Hover");
            hover.AddComponent<HoverControlUnit>();
            hover.transform.position = start;
            var controller = hover.AddComponent<HoverController>();
            controller.OnHoverControllerInitalized(new MyGamer(System.Guid.NewGuid().ToString(), new EquipList()), road.GetFirstRacePoint(), null);
            // Without a game room the unit would hold the e-brake; the race is run without it.
            Object.DestroyImmediate(hover.GetComponent<HoverControlUnit>());
            controller.Parent.engine.ignition = true;
            return (road, controller);
        }

        [Fact]
        public void HoverRacerPassesRacePointsInOrderAndResetsToTheLastOnePassed()
        {
            EngineHost.Reset();
            var (road, hover) = MakeRoadAndHover(new Vector3(3, 2, 0));
            var passed = new List<int>();
            var racer = hover.GetRacer();
            racer.Initialize(hover, road.GetFirstRacePoint(), 10, point => passed.Add(point.PathId));

            Assert.True(EngineHost.RunUntil(() => passed.Count == 2, 500));
            Assert.Equal(new[] { 1, 2 }, passed);
            // Point 2 sits at z 80 and is 4 deep, so its box starts at z 78. Passing it puts the
            // hover beyond that.
            Assert.True(hover.transform.position.z > 78f);

            // Fallen off the course: put back on race point 2.
            hover.transform.position = new Vector3(50, 0, 90);
            EngineHost.RunFrame();
            // The hover goes back to point 2, the last one passed, and not on to point 3, the next
            // one.
            Assert.Equal(road.Find(2).transform.position, hover.transform.position);
            Assert.True(racer.resetReverseCount > 0);
            // After the reset the racer still passes point 3 at z 120, and the list gains only
            // that id.
            Assert.True(EngineHost.RunUntil(() => passed.Count == 3, 500));
            Assert.Equal(new[] { 1, 2, 3 }, passed);
        }

        [Fact]
        public void RacersAreRankedByTheirProgress()
        {
            EngineHost.Reset();
            // The hovers start at z 50, 70 and 10. The first two get race point 1, and the third
            // gets none.
            var (road, first) = MakeRoadAndHover(new Vector3(0, 2, 50));
            var (_, second) = MakeRoadAndHover(new Vector3(0, 2, 70));
            var (_, third) = MakeRoadAndHover(new Vector3(0, 2, 10));
            first.SetRacePoint(road.Find(1));
            second.SetRacePoint(road.Find(1));

            var order = new List<HoverController> { third, second, first };
            // Among hovers with the same race point, the one further along z comes first, 70
            // before 50. The hover with no point set comes last.
            order.Sort();
            Assert.Equal(new[] { second, first, third }, order);

            // A finished racer leads whatever its race point.
            third.FinishMilliSeconds = 1000;
            order.Sort();
            Assert.Equal(third, order[0]);
            // And when it is the one compared, as in the next sort.
            order.Sort();
            Assert.Equal(new[] { third, second, first }, order);
        }
    }
}
