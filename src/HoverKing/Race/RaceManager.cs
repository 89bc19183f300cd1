/*
 * Loads race course definitions from a JSON file named after the active scene under
 * StreamingAssets and builds the chosen course as scene objects. The definitions are parsed into
 * RaceCourse messages keyed by course id. Initalize or MakecourseSelection first start the
 * asynchronous coroutine load. MakecourseSelection then tears down the previous course with
 * UnDrawCourse and builds the new one through MakeCourse. MakeCourse makes a finish trigger under
 * this object, and start positions, linked race points and item box markers under three child
 * managers. The finish reference, item box lookup and CurrentCourseId are shared state, reset by
 * UnDrawCourse and filled by MakeCourse.
 */
using GalroVan.HoverKing.Backends.Protocols.Races;
using GalroVan.HoverKing.Utils.MessageParser;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using Vector3 = UnityEngine.Vector3;

namespace GalroVan.HoverKing.Race
{
	public class RaceManager : MonoBehaviour
	{
		/// <summary>
		/// These may be left unassigned in the Inspector; the Get accessors below then find them
		/// among the children and cache them.
		/// </summary>
		[SerializeField]
		private RoadAIManager m_RoadAI = null;
		[SerializeField]
		private StartPositionManager m_StartPosition = null;
		[SerializeField]
		private ItemBoxPositionSpawnManager m_ItemSpawn = null;
		private FinishPosition m_FinishPosition = null;
		/// <summary>
		/// Set only inside Initalize's load callback; MakecourseSelection reads it to decide
		/// whether it must load the JSON before building.
		/// </summary>
		private bool m_bLoadedRaceCourses = false;

		/// <summary>
		/// Builds a new list from the dictionary on every read, in the dictionary's enumeration
		/// order.
		/// </summary>
		public List<RaceCourse> SceneRaceCourses
		{
			get { return m_RaceCourses.Values.ToList(); }
		}
		/// <summary>
		/// Filled by LoadRaceFromJsons and never cleared there, so a second load adds courses and
		/// overwrites any with the same CourseId.
		/// </summary>
		public Dictionary<int, RaceCourse> m_RaceCourses = new Dictionary<int, RaceCourse>();
		/// <summary>
		/// Maps item box id to its marker for the course currently built; if two boxes share an id,
		/// the later one wins.
		/// </summary>
		private Dictionary<int, ItemBoxPosition> m_ItemBoxs = new Dictionary<int, ItemBoxPosition>();

		/// <summary>
		/// 0 means no course is built or a random one is wanted; UnDrawCourse sets it to 0, and
		/// RandomRaceCourse and MakeCourse set real ids.
		/// </summary>
		public int CurrentCourseId
		{
			get;
			set;
		}

		public bool CanGo
		{
			get { return true; }
		}

		public static string GetRacesDirectoryName()
		{
			return "Races";
		}

		/// <summary>
		/// Gives the absolute folder, for example the StreamingAssets path followed by /Races.
		/// </summary>
		public static string GetFullDirectoryName()
		{
			return System.IO.Path.Combine(Application.streamingAssetsPath, GetRacesDirectoryName());
		}

		/// <summary>
		/// Returns null for ids not present in the course currently built.
		/// </summary>
		public ItemBoxPosition FindItemBox(int itemBoxId)
		{
			if (!m_ItemBoxs.ContainsKey(itemBoxId))
				return null;

			return m_ItemBoxs[itemBoxId];
		}

		/// <summary>
		/// Returns false while no course is built, because UnDrawCourse clears the finish
		/// reference.
		/// </summary>
		public bool IsFinishedArea(Vector3 position)
		{
			if (null != m_FinishPosition)
				return m_FinishPosition.IsFinished(position);

			return false;
		}

		/// <summary>
		/// The callback runs only after the JSON has been fetched and parsed; if the request fails
		/// with a network error it is never called.
		/// </summary>
		public void Initalize(UnityAction onDoItComplated)
		{
			LoadRaceFromJsons(() => {
				m_bLoadedRaceCourses = true;
				onDoItComplated?.Invoke();

				Debug.Log("RaceManager, Load Race from Jsons.");
			});
		}

		public void MakecourseSelection(int currentRaceCourseId, UnityAction onDoComplatedMakeCourse)
		{
			if (m_bLoadedRaceCourses) {
				OnDoItMakeCourseSelection(currentRaceCourseId, onDoComplatedMakeCourse);
			}
			else {
				LoadRaceFromJsons(() => {
					OnDoItMakeCourseSelection(currentRaceCourseId, onDoComplatedMakeCourse);
				});
			}
		}

		/// <summary>
		/// UnDrawCourse must run before the random pick, because it resets CurrentCourseId to 0 and
		/// would wipe the chosen id. If the id is unknown, the old course is already gone and the
		/// callback is not invoked.
		/// </summary>
		private void OnDoItMakeCourseSelection(int currentRaceCourseId, UnityAction onDoItComplated)
		{
			UnDrawCourse();

			if (currentRaceCourseId == 0) // Random Race Course.
			{
				RandomRaceCourse();

				currentRaceCourseId = CurrentCourseId;
			}

			var raceCoures = FindCourse(currentRaceCourseId);
			if (null == raceCoures) {
				Debug.LogError($"RaceManager, RaceCourse is not found. RaceCourseId : {currentRaceCourseId}");
				return;
			}

			MakeCourse(raceCoures);

			onDoItComplated?.Invoke();
		}

		public void UnDrawCourse()
		{
			Debug.Log("RaceManager, Undraw Race course.");

			CurrentCourseId = 0;

			// Children are collected first and destroyed afterwards, because destroying while
			// walking by index would shift the indices and skip objects.
			List<GameObject> disabledChilds = new List<GameObject>();
			for (var i = 0; i < transform.childCount; ++i) {
				var child = transform.GetChild(i);
				// Only finish objects are taken from this transform; other children of the race
				// manager stay.
				if (child.GetComponent<FinishPosition>()) {
					disabledChilds.Add(child.gameObject);
				}
			}

			for (var i = 0; i < GetRoadManager().transform.childCount; ++i) {
				var child = GetRoadManager().transform.GetChild(i);
				if (child.GetComponent<RacePoint>()) {
					disabledChilds.Add(child.gameObject);
				}
			}

			for (var i = 0; i < GetStartPositionManager().transform.childCount; ++i) {
				var child = GetStartPositionManager().transform.GetChild(i);
				if (child.GetComponent<StartPosition>()) {
					disabledChilds.Add(child.gameObject);
				}
			}

			for (var i = 0; i < GetItemSpawn().transform.childCount; ++i) {
				var child = GetItemSpawn().transform.GetChild(i);
				if (child.GetComponent<ItemBoxPosition>()) {
					disabledChilds.Add(child.gameObject);
				}
			}

			foreach (var child in disabledChilds) {
				// DestroyImmediate removes the objects at once, so a MakeCourse that follows right
				// away sees no old race points when it links each new point to child i-1 of the
				// road manager.
				DestroyImmediate(child);
			}

			// These calls clear the managers' lookup dictionaries, which still point at the
			// objects just destroyed.
			GetStartPositionManager().Remove();
			GetRoadManager().Remove();
			m_ItemBoxs.Clear();
			m_FinishPosition = null;
		}

		private void RandomRaceCourse()
		{
			List<RaceCourse> courses = SceneRaceCourses;
			// Throws when no courses are loaded, so callers must load the JSON first.
			if (0 >= courses.Count)
				throw new KeyNotFoundException("Race Course is not found. Race Course Name : " + GetSceneRaceName());

			List<int> ids = new List<int>();
			for (int i = 0; i < courses.Count; ++i) {
				ids.Add(courses[i].CourseId);
			}

			// Random.Range with int arguments excludes the maximum; with 3 courses the index is 0,
			// 1 or 2.
			CurrentCourseId = ids[UnityEngine.Random.Range(0, courses.Count)];
		}

		/// <summary>
		/// Builds in order finish, starts, road and item boxes, then sets CurrentCourseId. It
		/// returns false only for a null course, and it does not undraw the previous course itself.
		/// </summary>
		public bool MakeCourse(RaceCourse raceCourse)
		{
			if (null == raceCourse) {
				Debug.LogError($"RaceManager, Make Course is failed. RaceCourse is empty.");
				return false;
			}

			Debug.Log($"RaceManager, Race Course make start. Race Course Id : {raceCourse.CourseId}");

			// Make Finish.
			var finish = raceCourse.Finish;
			MakeFinishPosition(
				finish.Position.MessageVectorToVector(),
				finish.Eular.MessageVectorToVector(),
				finish.ColliderSize.MessageVectorToVector(),
				finish.RepresentationColor.MessageColorToColor()
				);

			// Make Starts.
			var starts = raceCourse.Starts;
			foreach (var start in starts) {
				GetStartPositionManager().MakeStartPostions(
					start.Position.MessageVectorToVector(),
					start.Eular.MessageVectorToVector(),
					start.Scale.MessageVectorToVector(),
					start.RaceLineId,
					start.RepresentationColor.MessageColorToColor()
				);
			}

			// Make Road.
			var paths = raceCourse.Paths;
			for (int i = 0; i < paths.Count; ++i) {
				var path = paths[i];

				// The previous point is read back as child i-1 of the road manager, which holds
				// only when that manager has no other children. For paths A, B, C, building B sets
				// A.Next to B, and building C sets B.Next to C.
				RacePoint beforeRacePoint = null;
				if (0 < i) {
					var beforeObject = GetRoadManager().transform.GetChild(i - 1);
					beforeRacePoint = beforeObject.GetComponent<RacePoint>();
				}

				GetRoadManager().MakeRoad(
					path.PathId,
					path.Position.MessageVectorToVector(),
					path.Eular.MessageVectorToVector(),
					path.ColliderSize.MessageVectorToVector(),
					path.ColliderCenter.MessageVectorToVector(),
					path.Speed,
					beforeRacePoint
				);
			}

			// Make Items Spawn.
			var itemBoxs = raceCourse.ItemBoxs;
			for (int i = 0; i < itemBoxs.Count; ++i) {
				var itemBox = itemBoxs[i];

				var spanw = GetItemSpawn().MakeItemBoxPosition(
					itemBox.Position.MessageVectorToVector(),
					itemBox.Eular.MessageVectorToVector(),
					itemBox.ColliderSize.MessageVectorToVector(),
					itemBox.ItemBoxId,
					itemBox.Percent
					);

				// Registers the marker for FindItemBox.
				m_ItemBoxs[itemBox.ItemBoxId] = spanw;
			}

			CurrentCourseId = raceCourse.CourseId;

			Debug.Log($"RaceManager, Race Course make complated. Race Course Id : {raceCourse.CourseId}");

			return true;
		}

		/// <summary>
		/// Lazy lookup, cached after the first successful search; returns null if no such child
		/// exists.
		/// </summary>
		public RoadAIManager GetRoadManager()
		{
			if (null == m_RoadAI)
				m_RoadAI = GetComponentInChildren<RoadAIManager>();

			return m_RoadAI;
		}

		public StartPositionManager GetStartPositionManager()
		{
			if (null == m_StartPosition)
				m_StartPosition = GetComponentInChildren<StartPositionManager>();

			return m_StartPosition;
		}

		public ItemBoxPositionSpawnManager GetItemSpawn()
		{
			if (null == m_ItemSpawn)
				m_ItemSpawn = GetComponentInChildren<ItemBoxPositionSpawnManager>();

			return m_ItemSpawn;
		}

		/// <summary>
		/// The finish trigger is parented under this object, sized by colliderSize, and becomes the
		/// one IsFinishedArea checks, replacing any earlier reference.
		/// </summary>
		public void MakeFinishPosition(Vector3 position, Vector3 eular, Vector3 colliderSize, Color representationColor)
		{
			var finish = new GameObject("FinishPosition");
			finish.transform.position = position;
			finish.transform.rotation = Quaternion.Euler(eular);
			finish.transform.SetParent(transform);

			var finishPosition = finish.AddComponent<FinishPosition>();
			finishPosition.RepresentationColor = representationColor;

			var collider = finish.AddComponent<BoxCollider>();
			collider.isTrigger = true;
			collider.size = colliderSize;

			m_FinishPosition = finishPosition;
		}

		/// <summary>
		/// Logs an error and returns null for an unknown id; callers treat null as failure.
		/// </summary>
		private RaceCourse FindCourse(int courseId)
		{

			if (!m_RaceCourses.ContainsKey(courseId)) {
				Debug.LogErrorFormat("Race course is not found. Race course Id : {0}", courseId);
				return null;
			}

			return m_RaceCourses[courseId];
		}

		/// <summary>
		/// Does nothing when the id is absent.
		/// </summary>
		public void RemoveCourse(int courseId)
		{
			if (m_RaceCourses.ContainsKey(courseId))
				m_RaceCourses.Remove(courseId);
		}

		public string GetJsonRaceFileName()
		{
			return $"{GetSceneRaceName()}.json";
		}

		public string GetSceneRaceName()
		{
			return $"{SceneManager.GetActiveScene().name}";
		}

		/// <summary>
		/// Gives the path relative to StreamingAssets, such as Races/ followed by the scene name
		/// and .json.
		/// </summary>
		public string GetJsonFilePath()
		{
			return Path.Combine(GetRacesDirectoryName(), GetJsonRaceFileName());
		}

		/// <summary>
		/// Reads StreamingAssets/Races/&lt;active scene name&gt;.json, for example
		/// "Races/3.GameRoom.Port.json" for a scene named 3.GameRoom.Port.
		/// </summary>
		public void LoadRaceFromJsons(UnityAction onDoLoaded)
		{
			var filePath = Path.Combine(Application.streamingAssetsPath,
				Path.Combine(GetRacesDirectoryName(), GetJsonRaceFileName()));

			Debug.Log($"RaceManager, LoadRaceFromJsons, Path : {filePath}");

			StartCoroutine(LoadJsonFromStreamAssets(
				filePath,
				(string text) => {
					Debug.LogFormat("Path : {0}, Text : {1}", filePath, text);

					// Courses are merged into the dictionary by CourseId; the previous contents
					// are kept.
					var sceneRaceCourse = SceneRaceCourse.Parser.ParseJson(text);
					for (int i = 0; i < sceneRaceCourse.Courses.Count; ++i) {
						var course = sceneRaceCourse.Courses[i];
						m_RaceCourses[course.CourseId] = course;
					}

					if (null != onDoLoaded)
						onDoLoaded();
				}
			));
		}

		private IEnumerator LoadJsonFromStreamAssets(string fullPath, UnityAction<string> onDoLoaded)
		{
			if (!fullPath.Contains("://"))
				fullPath = "file://" + fullPath;

			Debug.Log($"RaceManager, LoadJsonFromStreamAssets, Path : {fullPath}");

			// The using block disposes the request after the callback has run or after the error
			// exit.
			using (UnityWebRequest r = UnityWebRequest.Get(fullPath)) {
				yield return r.SendWebRequest();

				// Only a network error stops here; in that case the callback is skipped and
				// nothing is parsed.
				if (r.isNetworkError) {
					Debug.LogError($"RaceManager, UnityWebRequest.SendWebRequest is failed. Url : {r.url}");
					yield break;
				}

				onDoLoaded?.Invoke(r.downloadHandler.text);
			}
		}
	}
}
