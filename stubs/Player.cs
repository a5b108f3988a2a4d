// Stand-in for the Unity player: the running scene and its frame loop (Start, Update, invokes, destroys, scene
// loads), and the engine's Application, Time, Input, PlayerPrefs and Resources. The host registers scene
// builders by name, loads a scene and runs frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Player {
		///the fixed step of a frame, in seconds
		public const float cFrame = 1f / 30;
		public static bool quit;
		public static string scene;
		internal static List<GameObject> roots = new List<GameObject>();
		internal static bool building;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static string loadScene;
		static Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
		static List<Object> sDestroy = new List<Object>();
		static List<(MonoBehaviour script, string method, float due, float repeat)> sInvokes = new List<(MonoBehaviour, string, float, float)>();

		public static void Register(string name, Action build) { sScenes[name] = build; }

		///destroys every object of the scene and builds the named one
		public static void Load(string name) {
			foreach (GameObject go in roots.ToArray()) Destroy(go);
			FlushDestroy();
			roots.Clear();
			sInvokes.Clear();
			building = true;
			sScenes[name]();
			building = false;
			scene = name;
			foreach (GameObject go in roots.ToArray()) Enable(go);
		}

		///a prefab stays out of the scene until instantiated
		public static GameObject Prefab(GameObject go) {
			roots.Remove(go);
			return go;
		}

		public static void Press(KeyCode key) { keys.Add(key); }

		public static void Frame() {
			Time.time += cFrame;
			List<MonoBehaviour> scripts = Objects().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour s in scripts) {
				if (!s.started && Alive(s)) {
					s.started = true;
					s.Message("Start");
				}
			}
			foreach (MonoBehaviour s in scripts) {
				if (s.started && Alive(s)) s.Message("Update");
			}
			foreach (var call in sInvokes.ToArray()) {
				if (Time.time < call.due) continue;
				sInvokes.Remove(call);
				if (call.repeat > 0) sInvokes.Add((call.script, call.method, call.due + call.repeat, call.repeat));
				if (!call.script.destroyed && !call.script.gameObject.destroyed) call.script.Message(call.method);
			}
			FlushDestroy();
			keys.Clear();
			if (loadScene != null) {
				string name = loadScene;
				loadScene = null;
				Load(name);
			}
		}

		///every active object of the scene, parents before children
		public static IEnumerable<GameObject> Objects() {
			var list = new List<GameObject>();
			foreach (GameObject go in roots.ToArray()) Collect(go, list);
			return list;
		}

		public static T Find<T>() where T : Component {
			foreach (GameObject go in Objects()) {
				T c = go.GetComponent<T>();
				if (c != null) return c;
			}
			return null;
		}

		static void Collect(GameObject go, List<GameObject> list) {
			if (!go.activeSelf) return;
			list.Add(go);
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, list);
		}

		static bool Alive(MonoBehaviour s) { return s.gameObject.activeInHierarchy; }

		///calls OnEnable on the scripts of an object that is now active, and of its active children
		internal static void Enable(GameObject go) {
			if (building || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour m) m.Message("OnEnable");
			}
			foreach (Transform child in go.transform.children.ToArray()) Enable(child.gameObject);
		}

		internal static void Invoke(MonoBehaviour script, string method, float time, float repeat) {
			sInvokes.Add((script, method, Time.time + time, repeat));
		}

		internal static void Destroy(Object obj) {
			if ((object)obj != null && !obj.destroyed && !sDestroy.Contains(obj)) sDestroy.Add(obj);
		}

		static void FlushDestroy() {
			while (sDestroy.Count > 0) {
				Object obj = sDestroy[0];
				sDestroy.RemoveAt(0);
				if (obj.destroyed) continue;
				var gone = new List<Component>();
				if (obj is Component c) {
					c.gameObject.components.Remove(c);
					gone.Add(c);
				} else {
					var go = (GameObject)obj;
					if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform); else roots.Remove(go);
					Mark(go, gone);
				}
				foreach (Component g in gone) g.destroyed = true;
				foreach (Component g in gone) {
					if (g is MonoBehaviour m) m.Message("OnDestroy");
				}
			}
		}

		static void Mark(GameObject go, List<Component> gone) {
			go.destroyed = true;
			gone.AddRange(go.components);
			foreach (Transform child in go.transform.children) Mark(child.gameObject, gone);
		}
	}

	public enum RuntimePlatform { Android }

	public enum KeyCode { Escape, Home }

	public static class Application {
		///this stands in for the Android phone the game is made for
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		///the host stops after the current frame
		public static void Quit() {
			Console.WriteLine("Application.Quit");
			Player.quit = true;
		}

		///after the current frame, the scene is destroyed and the named one is built
		public static void LoadLevelAsync(string name) { Player.loadScene = name; }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get { return Player.cFrame; } }
	}

	public static class Input {
		public static bool GetKeyDown(KeyCode key) { return Player.keys.Contains(key); }
	}

	///kept in a plain text file, so that it survives a restart; ICEAGE_PREFS may name the file
	public static class PlayerPrefs {
		static string FilePath { get { return Environment.GetEnvironmentVariable("ICEAGE_PREFS") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Read() {
			var prefs = new Dictionary<string, int>();
			if (File.Exists(FilePath)) {
				foreach (string line in File.ReadAllLines(FilePath)) {
					int i = line.LastIndexOf('=');
					prefs[line.Substring(0, i)] = int.Parse(line.Substring(i + 1));
				}
			}
			return prefs;
		}

		public static int GetInt(string key, int defaultValue) { return Read().TryGetValue(key, out int v) ? v : defaultValue; }

		public static void SetInt(string key, int value) {
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Resources {
		///reads Resources/<path>.bytes beside the program; null when there is none
		public static T Load<T>(string path) where T : Object {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".bytes");
			return File.Exists(file) ? new TextAsset { name = path, bytes = File.ReadAllBytes(file) } as T : null;
		}
	}
}
