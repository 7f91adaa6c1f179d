// Stand-in for the Unity engine, not the engine: time, input, the application and the plain value
// types that the game's scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Screen {
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Ended }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>
	/// Host side: the player feeds a key or touches for the next frame only.
	/// </summary>
	public static class Input {
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		public static Touch[] touches { get; private set; } = new Touch[0];

		public static int touchCount {
			get { return touches.Length; }
		}

		public static bool GetKeyDown(KeyCode key) {
			return pressed.Contains(key);
		}

		public static void Press(KeyCode key) {
			pressed.Add(key);
		}

		public static void SetTouches(params Touch[] now) {
			touches = now;
		}

		internal static void Clear() {
			pressed.Clear();
			touches = new Touch[0];
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {
		public static float Floor(float f) {
			return (float)Math.Floor(f);
		}
	}

	public enum SystemLanguage {
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch,
		English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic,
		Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese,
		Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, Unknown
	}

	public static class Application {
		/// <summary>
		/// The language of the current culture by its English name, e.g. tr-TR gives Turkish; one
		/// the enum lacks gives Unknown.
		/// </summary>
		public static SystemLanguage systemLanguage {
			get {
				SystemLanguage language;
				string name = new CultureInfo(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName).EnglishName;
				return Enum.TryParse(name, out language) ? language : SystemLanguage.Unknown;
			}
		}

		public static void OpenURL(string url) {
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit() {
			Console.WriteLine("Application.Quit");
			Engine.quitting = true;
		}
	}

	/// <summary>
	/// Logs go to standard output, warnings and errors to standard error.
	/// </summary>
	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogWarning(object message) {
			Console.Error.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.Error.WriteLine(message);
		}
	}
}
