// Stand-in for the Unity engine's scene manager, not the engine: scenes are built by the host's
// builders (Engine.AddScene).
namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single }

	public struct Scene {
		public string name { get; internal set; }
	}

	public static class SceneManager {
		/// <summary>
		/// Takes effect at the end of the frame: all but the kept objects go, then the scene is
		/// built.
		/// </summary>
		public static void LoadScene(string sceneName) {
			Engine.nextScene = sceneName;
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode) {
			LoadScene(sceneName);
		}

		public static Scene GetActiveScene() {
			return new Scene { name = Engine.activeScene };
		}
	}
}
