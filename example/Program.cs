// The player: does the engine's part for the game's scripts. It builds each scene (Scenes), runs
// the frames, and takes typed commands, one a line, in place of taps.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
	// 50 frames a second.
	const float FrameTime = 0.02f;

	public static void Main() {
		Scenes.Register();
		Engine.Start("MainMenu");
		Console.WriteLine("Scene: MainMenu");
		// The first frame runs before the first tap.
		Engine.Step(FrameTime);
		string line;
		while (!Engine.quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit") {
			string[] words = line.Trim().Split(' ', 2);
			string argument = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0]) {
			case "click":
				Click(argument);
				break;
			case "key":
				Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), argument));
				Frame();
				break;
			case "swipe":
				Swipe(float.Parse(argument, CultureInfo.InvariantCulture));
				break;
			case "wait":
				for (int i = (int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) / FrameTime); i > 0 && !Engine.quitting; i--) {
					Frame();
				}
				break;
			case "focus":
				Engine.Broadcast("OnApplicationFocus", true);
				Frame();
				break;
			case "pause":
				Engine.Broadcast("OnApplicationPause", true);
				Frame();
				break;
			case "show":
				Show();
				break;
			case "":
				break;
			default:
				Console.WriteLine("Commands: click NAME, key Escape, swipe DX, wait SECONDS, focus, pause, show, quit");
				break;
			}
		}
		Engine.Shutdown();
	}

	/// <summary>
	/// One frame. A scene change prints the new scene's name, and runs the new scene's first
	/// frame, as its scripts start before it shows.
	/// </summary>
	static void Frame() {
		string scene = SceneManager.GetActiveScene().name;
		Engine.Step(FrameTime);
		if (SceneManager.GetActiveScene().name != scene) {
			Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
			Frame();
		}
	}

	/// <summary>
	/// A tap on the button of that name, if it is on the screen.
	/// </summary>
	static void Click(string name) {
		Button button = Engine.Objects().Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null);
		if (button == null) {
			Console.WriteLine("No button on the screen: " + name);
			return;
		}
		try {
			button.onClick.Invoke();
		}
		catch (Exception e) {
			Debug.LogError(e);
		}
		Frame();
	}

	/// <summary>
	/// A touch that begins, then ends dx pixels to the side on the next frame.
	/// </summary>
	static void Swipe(float dx) {
		Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(200f, 400f) });
		Frame();
		Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = new Vector2(200f + dx, 400f) });
		Frame();
	}

	/// <summary>
	/// The active scene's name, then each active object, indented under its parent, with its text,
	/// sprite, colour alpha and playing clip.
	/// </summary>
	static void Show() {
		Console.WriteLine("--- " + SceneManager.GetActiveScene().name);
		foreach (GameObject g in Engine.Roots()) {
			Show(g, "  ");
		}
	}

	static void Show(GameObject g, string indent) {
		if (!g.activeInHierarchy) {
			return;
		}
		string line = indent + g.name;
		Text text = g.GetComponent<Text>();
		Image image = g.GetComponent<Image>();
		SpriteRenderer renderer = g.GetComponent<SpriteRenderer>();
		AudioSource source = g.GetComponent<AudioSource>();
		if (text != null) {
			line += " \"" + (text.text ?? "").Replace("\n", "\\n") + "\"";
		}
		if (image != null) {
			line += " sprite=" + (image.sprite == null ? "none" : image.sprite.name) + " alpha=" + image.color.a;
		}
		if (renderer != null) {
			line += " sprite=" + (renderer.sprite == null ? "none" : renderer.sprite.name);
		}
		if (source != null && source.isPlaying) {
			line += " playing=" + source.clip.name;
		}
		Console.WriteLine(line);
		foreach (GameObject child in g.children.ToList()) {
			Show(child, indent + "  ");
		}
	}
}
