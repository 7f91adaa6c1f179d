/*
 * Tests the game's classes directly in this process by driving Engine by hand, plus two
 * life-timing cases run through Device with PlayerPrefs lines written before launch. The
 * constructor gives every test a fresh prefs file and the en-US culture. Run advances time in
 * 0.1-second steps. The Advert test swaps out the console to count printed lines and restores it
 * in finally so later output still reaches it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on: the game's own classes in this process, each test with a fresh
/// PlayerPrefs file; and the lives' timing, through the player with a stamped time.
/// </summary>
public class RuleTests {
	/// <summary>
	/// A fixed culture for reading and writing stamped dates, so the saved times parse the same way
	/// everywhere.
	/// </summary>
	static readonly CultureInfo us = new CultureInfo("en-US");

	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts with an empty temp
	/// PlayerPrefs file. The en-US culture set here is also what makes the auto language resolve to
	/// en.
	/// </summary>
	public RuleTests() {
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
		CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = us;
	}

	/// <summary>
	/// Advances the engine in 0.1-second steps and updates the timer after each one; seconds become
	/// a rounded step count, so 2.5 seconds is 25 steps.
	/// </summary>
	static void Run(Timer timer, float seconds) {
		for (int i = 0; i < Math.Round(seconds * 10); i++) {
			Engine.Step(0.1f);
			timer.updateTime();
		}
	}

	[Fact]
	public void StringsComeInTheChosenLanguageAndFallBackToTheDefault() {
		// fr has no strings of its own, so the reader falls back to default, whose texts are
		// Turkish; auto follows the en-US culture. The two-argument GetString reads from a named
		// language without switching, and an unknown key gives null.
		XMLStringsReader.LoadLocalization("fr");
		Assert.Equal("default", XMLStringsReader.GetLangCode());
		Assert.Equal("Evet", XMLStringsReader.GetString("btn_yes"));
		XMLStringsReader.LoadLocalization("auto");
		Assert.Equal("en", XMLStringsReader.GetLangCode());
		Assert.Equal("Yes", XMLStringsReader.GetString("btn_yes"));
		Assert.Equal("Evet", XMLStringsReader.GetString("default", "btn_yes"));
		Assert.Null(XMLStringsReader.GetString("no_such_string"));
		// Each listed key must resolve in both default and en.
		string keys = "btn_answer btn_back btn_browse btn_close btn_delete btn_exit btn_kesfet btn_like btn_next btn_next_level btn_no btn_previous "
			+ "btn_progress btn_retry btn_settings btn_start btn_tekrar_dusun btn_yes txt_baglanti_kontrol txt_baslik1 txt_bilemedin txt_bolum_adi "
			+ "txt_diger_oyunlar txt_diger_telif txt_digerleri txt_dil txt_en_iyi txt_exit txt_hak_bitti txt_hak_gidecek txt_hak_kalan_sure txt_info "
			+ "txt_izle txt_like txt_ozellik txt_saniye_kazandin txt_ses txt_sure txt_telif txt_tebrik txt_tebrik_son_bolum txt_versiyon txt_yada "
			+ "txt_yayin_tarihi txt_yeni_bolumler";
		foreach (string code in new[] { "default", "en" }) {
			XMLStringsReader.LoadLocalization(code);
			Assert.All(keys.Split(' '), key => Assert.NotNull(XMLStringsReader.GetString(key)));
		}
		// Resources must also hold the clips saniye1 to saniye9 and the two animator controllers.
		Assert.All(Enumerable.Range(1, 9), n => Assert.IsType<AudioClip>(Resources.Load("saniye" + n)));
		Assert.IsType<RuntimeAnimatorController>(Resources.Load("NextSectionsController"));
		Assert.IsType<RuntimeAnimatorController>(Resources.Load("PreviousSectionController"));
	}

	[Fact]
	public void StringsTurnEscapedBreaksIntoLinesAndRealBreaksIntoSpaces() {
		// An escaped \n in a string becomes a line break, while a real line break in the file
		// becomes a space.
		XMLStringsReader.LoadLocalization("default");
		Assert.Equal("Tüm hakları saklıdır.\nİzinsiz kopyalanamaz.", XMLStringsReader.GetString("txt_telif"));
		Assert.Equal("Yeni bölümler çok yakında!", XMLStringsReader.GetString("txt_yeni_bolumler"));
	}

	[Fact]
	public void CountdownsLoopOrStopAtZeroOrAtTheirInterval() {
		// The asserts expect whole seconds from getTime. A looping 2-second countdown run for 2.5
		// seconds shows one loop with 1 left, and a one-shot stops at 0. A countdown with interval
		// 4 stops there even though 10 - 7 would be 3. A rising looping timer with target 3 shows
		// one loop and 1 after 4.5 seconds.
		Timer looping = new Timer(2f, true, true, false, Timer.Counting.DECREASE, "looping");
		Run(looping, 2.5f);
		Assert.Equal(1, looping.getLoopCount());
		Assert.Equal(1f, looping.getTime());
		Timer once = new Timer(2f, false, true, false, Timer.Counting.DECREASE, "once");
		Run(once, 2.5f);
		Assert.True(once.IsOver());
		Assert.Equal(0f, once.getTime());
		Timer interval = new Timer(10f, false, true, false, Timer.Counting.DECREASE, 4f, "interval");
		Run(interval, 7f);
		Assert.True(interval.IsOver());
		Assert.Equal(4f, interval.getTime());
		Timer rising = new Timer(0f, true, true, false, Timer.Counting.INCREASE, 3f, "rising");
		Run(rising, 4.5f);
		Assert.Equal(1, rising.getLoopCount());
		Assert.Equal(1f, rising.getTime());
	}

	[Fact]
	public void TimerCountsUpToItsTargetStopsOnRequestAndKeepsItsSavedTime() {
		// After 1.5 seconds counting up it reads 01, and once stopped it keeps 1 through a further
		// second. Restarted, 2 more seconds pass its target of 3, and it reports over with 0.
		Timer up = new Timer(3f, false, true, false, Timer.Counting.INCREASE, "up");
		Run(up, 1.5f);
		Assert.Equal("01", up.getSeconds());
		up.stop();
		Run(up, 1f);
		Assert.Equal(1f, up.getTime());
		up.start();
		Run(up, 2f);
		Assert.True(up.IsOver());
		Assert.Equal(0f, up.getTime());
		// The key "Timer" ties saved time across instances: 91 - 10.5 = 80.5 seconds is saved and
		// read back as 80 by a new timer, and resetTimer writes 91 back.
		Timer clock = new Timer(91f, true, true, true, Timer.Counting.DECREASE, "Timer");
		Run(clock, 10.5f);
		clock.saveTime();
		Assert.Equal(80f, new Timer(91f, true, true, true, Timer.Counting.DECREASE, "Timer").getTime());
		clock.resetTimer();
		Assert.Equal(91f, PlayerPrefs.GetFloat("Timer", -1));
		// A rising saved timer resumes at 2 and is over after 3.5 more seconds (past its target of
		// 5); after resetTimer it counts from 0 again.
		Timer saved = new Timer(5f, false, true, true, Timer.Counting.INCREASE, "saved");
		Run(saved, 2f);
		saved.saveTime();
		saved = new Timer(5f, false, true, true, Timer.Counting.INCREASE, "saved");
		Assert.Equal(2f, saved.getTime());
		Run(saved, 3.5f);
		Assert.True(saved.IsOver());
		saved.resetTimer();
		Run(saved, 1f);
		Assert.Equal(1f, saved.getTime());
	}

	[Fact]
	public void LivesStayWithinTheirBoundsAndTheSavedCountWins() {
		// addLife on a full count stays at 5, and six losses from 5 stop at 0. With nothing saved,
		// a new system gives 5 even with (3, 0, 5), while a saved 0 overrides a new system's
		// start.
		LifeSystem lives = new LifeSystem(5, 0, 5);
		lives.addLife();
		Assert.Equal(5, lives.getLife());
		for (int i = 0; i < 6; i++) {
			lives.lessLife();
		}
		Assert.Equal(0, lives.getLife());
		Assert.Equal(5, new LifeSystem(3, 0, 5).getLife());
		lives.saveLife();
		Assert.Equal(0, new LifeSystem(5, 0, 5).getLife());
	}

	[Fact]
	public void TimeDifferenceCountsWholeUnitsFromTheSavedTime() {
		// Without a SavedTime key every difference is 0. A stamp 95 minutes back gives 95 minutes,
		// 1 whole hour, 0 days and 95 × 60 = 5700 seconds, or 5701 if a second ticks over;
		// SaveCurrentTime restamps to now.
		Assert.Equal(0, new TimeDifference().getSecondDiff());
		PlayerPrefs.SetString("SavedTime", DateTime.Now.AddMinutes(-95).ToString());
		TimeDifference away = new TimeDifference();
		Assert.Equal(95, away.getMinuteDiff());
		Assert.Equal(1, away.getHourDiff());
		Assert.Equal(0, away.getDayDiff());
		Assert.InRange(away.getSecondDiff(), 5700, 5701);
		away.SaveCurrentTime();
		Assert.Equal(0, away.getMinuteDiff());
	}

	[Fact]
	public void AdvertRetriesAFailingAdUnitUpToTryAdRequestCount() {
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try {
			// Empty ad unit ids make every request fail. TryAdRequestCount 3 means one first try
			// plus three retries, so four failures per ad type, and each failed banner is
			// destroyed.
			Engine.AddScene("FailingAds", () => Scenes.Add<Advert>("Advert", ("BannerAndroidID", ""), ("InterstitialAndroidID", ""), ("RewardAndroidID", ""),
				("ShowBannerAd", true), ("TryAdRequestCount", 3), ("BannerPosition", "TOP")));
			Engine.Start("FailingAds");
			Engine.Step(0.02f);
			Engine.Shutdown();
		}
		finally {
			Console.SetOut(console);
		}
		string[] lines = printed.ToString().Split('\n');
		Assert.Equal(4, lines.Count(line => line == "Ads: banner at Top failed to load: no ad unit id"));
		Assert.Equal(4, lines.Count(line => line == "Ads: banner destroyed"));
		Assert.Equal(4, lines.Count(line => line == "Ads: interstitial failed to load: no ad unit id"));
		Assert.Equal(4, lines.Count(line => line == "Ads: rewarded video failed to load: no ad unit id"));
	}

	[Fact]
	public void LivesOverPanelCountsDownFromTheStampedWaitTime() {
		// Stamps an out-of-lives state before launch. With HealthWaitTime 200 seconds back, the
		// 600-second refill wait has 400 s = 6 min 40 s left, shown as 06.3x once launch time has
		// passed.
		Device phone = new Device { language = "en_US.UTF-8" };
		phone.Save("LangStatus", "int", 1);
		phone.Save("Life", "int", 0);
		phone.Save("Timer", "float", 0);
		phone.Save("CanDoldurmaDurumu", "int", 1);
		phone.Save("SavedTime", "string", DateTime.Now.ToString(us));
		phone.Save("HealthWaitTime", "string", DateTime.Now.AddSeconds(-200).ToString(us));
		string view = Device.Views(phone.Launch(Device.FirstLevel.Append("show").ToArray()))[0];
		Assert.Contains("haklarBittiPanel", view);
		Assert.Matches("txtHealtTimeRemaining \"06.3\\d\"", view);
	}

	[Fact]
	public void LivesComeBackForTimeAwayOnePerTenMinutesUpToFive() {
		// 35 minutes away is three whole tens, so 1 life becomes 4, and 4 would become 7 but is
		// held to 5; the check comes after the focus command.
		foreach ((int life, int full) in new[] { (1, 4), (4, 5) }) {
			Device phone = new Device { language = "en_US.UTF-8" };
			phone.Save("LangStatus", "int", 1);
			phone.Save("Life", "int", life);
			phone.Save("SavedTime", "string", DateTime.Now.AddMinutes(-35).ToString(us));
			string view = Device.Views(phone.Launch(Device.FirstLevel.Append("focus").Append("show").ToArray()))[0];
			Assert.All(Enumerable.Range(0, 5), i => Assert.Contains("health[" + i + "] sprite=" + (i < full ? "canVar" : "canYok"), view));
		}
	}
}
