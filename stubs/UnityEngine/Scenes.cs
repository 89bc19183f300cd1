// Stand-in for the Unity engine: scenes, built from the host's scene list (EngineHost.Scenes).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene s_Active = new Scene { name = "", buildIndex = -1 };
        static readonly List<(string name, AsyncOperation op)> s_Pending = new List<(string, AsyncOperation)>();

        public static Scene GetActiveScene() => s_Active;

        static bool Known(string sceneName)
        {
            if (sceneName != null && EngineHost.Scenes.ContainsKey(sceneName)) return true;
            Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return false;
        }

        // Inside a frame the load happens at the next frame boundary, as Unity does; from the host it happens at once.
        public static void LoadScene(string sceneName)
        {
            if (!Known(sceneName)) return;
            if (Engine.inFrame) s_Pending.Add((sceneName, new AsyncOperation()));
            else Build(sceneName);
        }
        public static void LoadScene(int sceneBuildIndex)
        {
            var names = EngineHost.Scenes.Keys.ToList();
            if (sceneBuildIndex < 0 || sceneBuildIndex >= names.Count)
                Debug.LogError($"Cannot load scene: Invalid scene with build index {sceneBuildIndex}");
            else LoadScene(names[sceneBuildIndex]);
        }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Known(sceneName)) return null;
            var op = new AsyncOperation();
            s_Pending.Add((sceneName, op));
            return op;
        }

        internal static void ApplyPending()
        {
            if (s_Pending.Count == 0) return;
            var (sceneName, op) = s_Pending[0];
            op.m_Progress = 0.9f;
            if (!op.allowSceneActivation) return;
            s_Pending.RemoveAt(0);
            Build(sceneName);
            op.m_Done = true;
        }

        internal static void Reset()
        {
            s_Pending.Clear();
            s_Active = new Scene { name = "", buildIndex = -1 };
        }

        static void Build(string sceneName)
        {
            Engine.Attach();
            foreach (var go in Engine.objects.ToArray())
                if (go.transform.parent == null && !go.keep && !(go.owner && go.owner.transform.root.gameObject.keep)) Engine.DestroyNow(go);
            s_Active = new Scene { name = sceneName, buildIndex = EngineHost.Scenes.Keys.ToList().IndexOf(sceneName) };
            var made = new List<GameObject>();
            Engine.suspend++;
            try
            {
                foreach (var entry in EngineHost.Scenes[sceneName] ?? new Type[0][])
                {
                    var go = new GameObject(entry.Length > 0 ? entry[0].Name : "GameObject");
                    made.Add(go);
                    foreach (var type in entry) go.AddComponent(type);
                }
                var blanks = new List<GameObject>();
                foreach (var go in made)
                    foreach (var c in go.components.ToArray()) Placeholders(c, made, blanks);
                made.AddRange(blanks);
            }
            finally { Engine.suspend--; }
            foreach (var go in made) if (go && go.activeInHierarchy) Engine.SetTreeActive(go, true);
            EngineHost.RaiseSceneLoaded(sceneName);
        }

        // Each null serialized GameObject or Component field of a root component gets a blank placeholder object (a root
        // object of its own, kept across loads with its owner);
        // a field of one of the game's own component types takes that component from the scene's root objects, if one is there.
        static void Placeholders(Component c, List<GameObject> made, List<GameObject> blanks)
        {
            // Unity leaves an unassigned serialized reference null after a load, but here each
            // field that Engine.Unfilled reports gets a scene component or a blank object, so it
            // is not null.
            foreach (var f in Engine.Unfilled(c))
            {
                var ft = f.FieldType;
                var root = ft.Assembly == typeof(Engine).Assembly ? null : made.SelectMany(g => g.components).FirstOrDefault(ft.IsInstanceOfType);
                if (root != null) { f.SetValue(c, root); continue; }
                var go = new GameObject(f.Name) { placeholder = true, owner = c.gameObject };
                blanks.Add(go);
                f.SetValue(c, ft == typeof(GameObject) ? go : go.AddComponent(ft));
            }
        }
    }
}
