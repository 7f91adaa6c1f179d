using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

// The game keeps static state for a whole launch: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A phone with the game on it: its own PlayerPrefs file and language. Each launch runs the player
/// as a user does, types the commands, and gives back what it printed.
/// </summary>
public sealed class Device {
	readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
	public string language = "tr_TR.UTF-8";

	public string Launch(params string[] commands) {
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "example.dll") + "\"") {
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
		};
		start.Environment["PLAYERPREFS"] = prefs;
		start.Environment["LANG"] = language;
		start.Environment.Remove("LC_ALL");
		using (Process player = Process.Start(start)) {
			var errors = player.StandardError.ReadToEndAsync();
			var output = player.StandardOutput.ReadToEndAsync();
			player.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
			player.StandardInput.Close();
			player.WaitForExit();
			// A script's exception, or a string the scripts ask for and miss, shows here.
			Assert.Equal("", errors.Result);
			return output.Result;
		}
	}

	public string Saved(string key) {
		return File.ReadLines(prefs).Select(line => line.Split('\t')).Where(p => p[0] == key).Select(p => p[2]).FirstOrDefault();
	}

	public void Save(string key, string type, object value) {
		File.AppendAllText(prefs, key + "\t" + type + "\t" + value + "\n");
	}

	/// <summary>
	/// What each show printed, in order.
	/// </summary>
	public static string[] Views(string output) {
		return output.Split("\n--- ").Skip(1).ToArray();
	}

	public static string[] Scenes(string output) {
		return output.Split('\n').Where(line => line.StartsWith("Scene: ")).Select(line => line.Substring(7)).ToArray();
	}

	/// <summary>
	/// From the main menu of a new game to level 1, past the click sound.
	/// </summary>
	public static readonly string[] FirstLevel = { "click btnStart", "click buttons[0]", "wait 1.1" };

	/// <summary>
	/// Answers the levels in turn (level N's answer is N) and goes on past the rank screens and the
	/// rating prompt.
	/// </summary>
	public static string[] Solve(int from, int to) {
		List<string> commands = new List<string>();
		for (int level = from; level <= to; level++) {
			commands.Add("click btnAnswer");
			commands.AddRange(level.ToString().Select(digit => "click btnNumbers[" + digit + "]"));
			commands.Add("click btnAnswerOk");
			commands.Add("click btnNextLevel");
			if (level == 22) {
				commands.Add("key Escape");
			}
			else if (new[] { 10, 50, 70, 90, 110 }.Contains(level)) {
				commands.Add("click btnNext");
			}
		}
		return commands.ToArray();
	}
}
