// Stand-in for the Unity engine, not the engine: the host side that the player drives. Scenes are
// built by the player's builders; frames call the scripts' messages by name, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		internal static string activeScene, nextScene;
		static int frame;

		/// <summary>
		/// Set by Application.Quit; the host ends the run.
		/// </summary>
		public static bool quitting { get; internal set; }

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wait;
			public int frame;
		}

		/// <summary>
		/// Scenes are numbered in the order they are added, as in the build settings.
		/// </summary>
		public static void AddScene(string name, Action build) {
			sceneNames.Add(name);
			builders[name] = build;
		}

		/// <summary>
		/// Loads the first scene at once.
		/// </summary>
		public static void Start(string scene) {
			quitting = false;
			Load(scene);
		}

		public static IEnumerable<GameObject> Roots() {
			return roots.ToList();
		}

		/// <summary>
		/// Every live object, each followed by its children.
		/// </summary>
		public static IEnumerable<GameObject> Objects() {
			return roots.ToList().SelectMany(Tree);
		}

		static IEnumerable<GameObject> Tree(GameObject g) {
			return new[] { g }.Concat(g.children.ToList().SelectMany(Tree));
		}

		static List<MonoBehaviour> Behaviours() {
			return Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		/// <summary>
		/// One frame: Start for scripts new since the last one, Update, coroutines, sound, then the
		/// objects destroyed and the scene loaded during the frame.
		/// </summary>
		public static void Step(float seconds) {
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.awoken && !b.started && b.gameObject.activeInHierarchy) {
					b.started = true;
					Send(b, "Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.started && b.gameObject.activeInHierarchy) {
					Send(b, "Update");
				}
			}
			foreach (Routine r in routines.ToList()) {
				if (r.owner.gameObject.destroyed) {
					routines.Remove(r);
				}
				else if (r.frame != frame && (r.wait -= Time.deltaTime) <= 0 && !Advance(r)) {
					routines.Remove(r);
				}
			}
			foreach (AudioSource source in Objects().SelectMany(g => g.components.OfType<AudioSource>())) {
				source.Advance(Time.deltaTime);
			}
			Input.Clear();
			Flush();
			if (nextScene != null) {
				Load(nextScene);
			}
		}

		/// <summary>
		/// Sends a message such as OnApplicationFocus to every active script.
		/// </summary>
		public static void Broadcast(string message, object value) {
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.awoken) {
					Send(b, message, value);
				}
			}
		}

		/// <summary>
		/// The end of a run: every object goes, kept ones too, with OnDestroy.
		/// </summary>
		public static void Shutdown() {
			foreach (GameObject g in roots.ToList()) {
				Kill(g);
			}
			routines.Clear();
			doomed.Clear();
			nextScene = null;
		}

		static void Load(string name) {
			nextScene = null;
			if (!builders.ContainsKey(name)) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject g in roots.ToList()) {
				if (!g.kept) {
					Kill(g);
				}
			}
			activeScene = name;
			int kept = roots.Count;
			builders[name]();
			foreach (GameObject g in roots.Skip(kept).ToList()) {
				Wake(g);
			}
			Flush();
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.awoken) {
					Send(b, "OnLevelWasLoaded", sceneNames.IndexOf(name));
				}
			}
		}

		internal static void Wake(GameObject g) {
			if (!g.activeInHierarchy) {
				return;
			}
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) {
				if (!b.awoken) {
					b.awoken = true;
					Send(b, "Awake");
				}
			}
			foreach (GameObject child in g.children.ToList()) {
				Wake(child);
			}
		}

		internal static void Destroy(Object obj) {
			doomed.Add(obj);
		}

		static void Flush() {
			while (doomed.Count > 0) {
				Object obj = doomed[0];
				doomed.RemoveAt(0);
				Kill(obj as GameObject ?? ((Component)obj).gameObject);
			}
		}

		/// <summary>
		/// OnDestroy runs on the scripts that had their Awake.
		/// </summary>
		static void Kill(GameObject g) {
			if (g.destroyed) {
				return;
			}
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>()) {
				if (b.awoken) {
					Send(b, "OnDestroy");
				}
			}
			foreach (GameObject child in g.children.ToList()) {
				Kill(child);
			}
			foreach (Component c in g.components) {
				c.destroyed = true;
			}
			g.destroyed = true;
			(g.parent == null ? roots : g.parent.children).Remove(g);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body, frame = frame };
			if (Advance(r)) {
				routines.Add(r);
			}
		}

		/// <summary>
		/// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds its time.
		/// </summary>
		static bool Advance(Routine r) {
			try {
				if (!r.body.MoveNext()) {
					return false;
				}
			}
			catch (Exception e) {
				Debug.LogError(e);
				return false;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wait = wait == null ? 0f : wait.seconds;
			return true;
		}

		/// <summary>
		/// An exception in a script is logged and the frame goes on, as in the engine.
		/// </summary>
		internal static void Send(MonoBehaviour b, string message, params object[] args) {
			MethodInfo method = b.GetType().GetMethod(message, Any);
			if (method == null) {
				return;
			}
			try {
				method.Invoke(b, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			}
		}
	}
}
