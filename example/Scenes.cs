// The player's scenes, in place of the scene files that the engine would load: each scene's
// objects built in code, each script's inspector fields filled with objects named after them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	// The length of each array field.
	static readonly Dictionary<string, int> lengths = new Dictionary<string, int> { { "health", 5 }, { "btnNumbers", 10 }, { "buttons", 20 } };

	// A panel, then the fields that stand on it, for the scripts that have that panel.
	static readonly string[] panels = {
		"panel: txtExit btnYes btnNo",
		"copyrightsPanel: txtTelif txtYayinTarihi txtVersiyon txtDigerOyunlar txtDigerTelif btnKesfet btnCopyrightsPanelBack",
		"exitPanel: txtExit btnYes btnNo",
		"answerPanel: txtAnswer btnNumbers btnNumberDelete btnAnswerOk btnBack",
		"bolumuAtlaPanel: txtBolumuGec btnSkipYes btnSkipNo txtYada txtIzle btnWatchAd",
		"bildinPanel: txtTebrik txtSaniyeKazandin saniyeKazandin btnNextLevel",
		"bilemedinPanel: txtBilemedin btnRetry",
		"haklarBittiPanel: txtHakBitti txtHakIcinKalanSure txtHealtTimeRemaining btnHealthPanelExit txtHakYada txtHakIzle btnWatchAdAndAddHealth",
		"internetYokPanel: txtOzellik txtNetKontrol btnInternetPanelExit",
	};

	/// <summary>
	/// Every scene that the scripts load by name, MainMenu first.
	/// </summary>
	public static void Register() {
		Engine.AddScene("MainMenu", () => {
			Music();
			Add<Advert>("Advert", ("BannerAndroidID", "banner-unit"), ("InterstitialAndroidID", "interstitial-unit"), ("RewardAndroidID", "rewarded-unit"),
				("ShowBannerAd", true), ("TryAdRequestCount", 3), ("BannerPosition", "BOTTOM"));
			Add<MainMenu>("MainMenu");
		});
		Engine.AddScene("MainMenuSabit", () => {
			Music();
			Add<MainMenu>("MainMenu");
		});
		for (int page = 1; page <= 6; page++) {
			string label = page.ToString();
			Engine.AddScene("Sections" + label, () => {
				Music();
				Add<Sections>("Sections").txtbolumNo.text = label;
			});
		}
		Engine.AddScene("Settings", () => {
			Music();
			Add<Settings>("Settings");
		});
		for (int level = 1; level <= 120; level++) {
			// A placeholder for the answer that each real scene holds: level N's answer is N.
			int answer = level;
			Engine.AddScene("Level" + level, () => {
				Fill(Add<CreateLevels>("CreateLevels", ("cevap", answer)).sonBolumPanel.AddComponent<LastLevel>());
				Sound(new GameObject("FinishMuzik"), "FinishMuzik");
			});
		}
		string[] titles = { "TitleCaylak", "ÇAYLAK", "TitleAsistan", "ASİSTAN", "TitleUzman", "UZMAN", "TitleProfesor", "PROFESÖR", "TitleOrdinaryus", "ORDİNARYUS" };
		for (int i = 0; i < titles.Length; i += 2) {
			string title = titles[i + 1];
			Engine.AddScene(titles[i], () => {
				Music();
				Add<Titles>("Titles").txtUnvan.text = title;
			});
		}
		Engine.AddScene("PuanVer", () => {
			Music();
			Add<LikeIt>("LikeIt");
		});
	}

	static void Music() {
		GameObject music = new GameObject("ArkaPlanMuzigi");
		Sound(music, "music").loop = true;
		music.AddComponent<ArkaPlanMuzigi>();
	}

	static AudioSource Sound(GameObject g, string clip) {
		AudioSource source = g.AddComponent<AudioSource>();
		source.clip = new AudioClip(clip, 1f);
		return source;
	}

	public static T Add<T>(string name, params (string field, object value)[] values) where T : Component {
		return Fill(new GameObject(name).AddComponent<T>(), values);
	}

	/// <summary>
	/// Gives each inspector field of the script (public, or marked SerializeField) an object named
	/// after it, under the script's object or the field's panel; then sets the given values.
	/// </summary>
	public static T Fill<T>(T script, params (string field, object value)[] values) where T : Component {
		Dictionary<string, string> panelOf = new Dictionary<string, string>();
		foreach (string[] names in panels.Select(line => line.Split(' '))) {
			string panel = names[0].TrimEnd(':');
			if (typeof(T).GetField(panel, Any) == null) {
				continue;
			}
			foreach (string name in names.Skip(1)) {
				panelOf[name] = panel;
			}
		}
		Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
		// Panels first, so that what stands on them has its parent.
		foreach (FieldInfo field in typeof(T).GetFields(Any).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))).OrderBy(f => panelOf.ContainsValue(f.Name) ? 0 : 1)) {
			Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
			if (!typeof(UnityEngine.Object).IsAssignableFrom(type)) {
				continue;
			}
			string panel;
			GameObject parent = panelOf.TryGetValue(field.Name, out panel) ? made[panel] : script.gameObject;
			if (field.FieldType.IsArray) {
				Array items = Array.CreateInstance(type, lengths[field.Name]);
				for (int i = 0; i < items.Length; i++) {
					items.SetValue(Make(type, field.Name + "[" + i + "]", parent), i);
				}
				field.SetValue(script, items);
			}
			else {
				UnityEngine.Object obj = Make(type, field.Name, parent);
				field.SetValue(script, obj);
				made[field.Name] = obj as GameObject;
			}
		}
		foreach ((string field, object value) in values) {
			FieldInfo info = typeof(T).GetField(field, Any);
			info.SetValue(script, info.FieldType.IsEnum ? Enum.Parse(info.FieldType, (string)value) : value);
		}
		return script;
	}

	/// <summary>
	/// Panels start hidden; other plain objects get a SpriteRenderer and an Animator; buttons an
	/// Image and a child Text; audio sources a clip named after them.
	/// </summary>
	static UnityEngine.Object Make(Type type, string name, GameObject parent) {
		if (type == typeof(Sprite)) {
			return new Sprite { name = name };
		}
		GameObject g = new GameObject(name, parent);
		if (type == typeof(GameObject)) {
			if (name.EndsWith("anel")) {
				g.SetActive(false);
			}
			else {
				g.AddComponent<SpriteRenderer>();
				g.AddComponent<Animator>();
			}
			return g;
		}
		if (type == typeof(AudioSource)) {
			return Sound(g, name);
		}
		if (type == typeof(Button)) {
			g.AddComponent<Image>();
			g.AddComponent<RectTransform>();
			new GameObject("Text", g).AddComponent<Text>();
		}
		return g.AddComponent(type);
	}
}
