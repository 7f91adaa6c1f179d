// Stand-in for the Unity engine, not the engine: sound, sprites, animators, saved settings and
// the resources that the game's scripts load by name. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public sealed class Sprite : Object {
	}

	public sealed class TextAsset : Object {
		public string text { get; internal set; }
	}

	public sealed class RuntimeAnimatorController : Object {
	}

	public sealed class AudioClip : Object {
		public float length { get; private set; }

		public AudioClip(string name, float length) {
			this.name = name;
			this.length = length;
		}
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class RectTransform : Component {
		public Vector2 anchoredPosition;
	}

	/// <summary>
	/// No animation is played; the controller is only held.
	/// </summary>
	public class Animator : Component {
		public RuntimeAnimatorController runtimeAnimatorController;

		public void SetTrigger(string name) {
		}
	}

	/// <summary>
	/// Plays silently: a clip plays for its length, or on and on when the source loops.
	/// </summary>
	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool paused;
		float time;

		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = clip != null;
			paused = false;
			time = 0f;
		}

		public void Stop() {
			isPlaying = paused = false;
		}

		public void Pause() {
			paused = paused || isPlaying;
			isPlaying = false;
		}

		public void UnPause() {
			isPlaying = isPlaying || paused;
			paused = false;
		}

		internal void Advance(float seconds) {
			if (isPlaying && (time += seconds) >= clip.length) {
				isPlaying = loop;
				time = 0f;
			}
		}
	}

	public static class Resources {
		/// <summary>
		/// The file of that path, whatever its extension, in the Resources folder beside the
		/// program: xml and txt as TextAsset, wav as AudioClip, controller as
		/// RuntimeAnimatorController; null when there is none.
		/// </summary>
		public static Object Load(string path) {
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string folder = Path.GetDirectoryName(full);
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
			if (file == null) {
				return null;
			}
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file)) {
			case ".xml":
			case ".txt":
				return new TextAsset { name = name, text = File.ReadAllText(file) };
			case ".wav":
				// The data follows a 44-byte header, whose bytes 28 to 31 give the bytes a second.
				byte[] wav = File.ReadAllBytes(file);
				return new AudioClip(name, (wav.Length - 44) / (float)BitConverter.ToInt32(wav, 28));
			case ".controller":
				return new RuntimeAnimatorController { name = name };
			default:
				return null;
			}
		}
	}

	/// <summary>
	/// Kept in the file that the PLAYERPREFS setting names, PlayerPrefs.txt in the working folder
	/// by default; read at first use, and again when the setting names another file, and written
	/// on each change, one key a line.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs;
		static string file;

		static Dictionary<string, object> Prefs() {
			string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
			if (path != file) {
				file = path;
				prefs = new Dictionary<string, object>();
				foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0]) {
					// key, type, value
					string[] part = line.Split('\t');
					prefs[part[0]] = part[1] == "int" ? int.Parse(part[2], CultureInfo.InvariantCulture)
						: part[1] == "float" ? float.Parse(part[2], CultureInfo.InvariantCulture) : (object)part[2];
				}
			}
			return prefs;
		}

		static T Get<T>(string key, T defaultValue) {
			object value;
			return Prefs().TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		static void Set(string key, object value) {
			Prefs()[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string")
				+ "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}

		public static bool HasKey(string key) {
			return Prefs().ContainsKey(key);
		}

		public static int GetInt(string key) {
			return Get(key, 0);
		}

		public static int GetInt(string key, int defaultValue) {
			return Get(key, defaultValue);
		}

		public static void SetInt(string key, int value) {
			Set(key, value);
		}

		public static float GetFloat(string key, float defaultValue) {
			return Get(key, defaultValue);
		}

		public static void SetFloat(string key, float value) {
			Set(key, value);
		}

		public static string GetString(string key, string defaultValue) {
			return Get(key, defaultValue);
		}

		public static void SetString(string key, string value) {
			Set(key, value);
		}
	}
}
