/*
 * Plays each job of the game end to end through Device. A test builds a command list, often
 * joining Device's ready-made sequences with With, and launches the player once or more on one
 * Device so saved progress carries between launches. It then checks the printed views, the order
 * of scenes and the saved PlayerPrefs values. Views are indexed in the order their show commands
 * run, so inserting a show shifts every later index.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// One test a job, each played through the player from the main menu, as a user would.
/// </summary>
public class JobTests {
	/// <summary>
	/// Joins command sequences end to end in argument order, so one launch can chain
	/// Device.FirstLevel, Device.Solve and a test's own commands.
	/// </summary>
	static string[] With(params IEnumerable<string>[] parts) {
		return parts.SelectMany(part => part).ToArray();
	}

	/// <summary>
	/// Gives the text between the quotes on a view's txtTime line; when the view has no such line,
	/// the failed match yields an empty string, not null.
	/// </summary>
	static string Time(string view) {
		return Regex.Match(view, "txtTime \"(.*)\"").Groups[1].Value;
	}

	[Fact]
	public void MainMenuSpeaksTheDeviceLanguageOnFirstLaunchThenTheSavedOne() {
		// The first launch has nothing saved, so the English device language decides. The second
		// launch switches the device to Turkish and still expects English, so the earlier choice
		// wins. A fresh Device with the default Turkish language gets the Turkish text.
		Device phone = new Device { language = "en_US.UTF-8" };
		Assert.Contains("Text \"Start\"", phone.Launch("show"));
		phone.language = "tr_TR.UTF-8";
		Assert.Contains("Text \"Start\"", phone.Launch("show"));
		Assert.Contains("Text \"Başla\"", new Device().Launch("show"));
	}

	[Fact]
	public void MainMenuOpensTheSavedPageAsksBeforeQuittingAndShowsTheCredits() {
		Device phone = new Device();
		// Solving levels 1 to 20 leaves level 21 as the saved level, which is why the later
		// btnStart opens Sections2 rather than Sections1.
		phone.Launch(With(Device.FirstLevel, Device.Solve(1, 20)));
		// Escape on the main menu opens the exit panel (first view), and btnNo closes it before
		// the credits open (second view). The back button closes the credits (third view).
		// btnSettings and then Escape return through Settings to MainMenuSabit, not MainMenu.
		string output = phone.Launch("key Escape", "show", "click btnNo", "click btnCopyrights", "show", "click btnKesfet", "click btnCopyrightsPanelBack", "show",
			"click btnSettings", "key Escape", "click btnStart");
		string[] views = Device.Views(output);
		Assert.Contains("txtExit \"Oyundan çıkmak istiyor musun?\"", views[0]);
		Assert.DoesNotContain("txtExit", views[1]);
		Assert.Contains("txtTelif \"Tüm hakları saklıdır.\\nİzinsiz kopyalanamaz.\"", views[1]);
		Assert.Contains("Text \"< Geri\"", views[1]);
		Assert.DoesNotContain("copyrightsPanel", views[2]);
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=", output);
		Assert.Equal(new[] { "MainMenu", "Settings", "MainMenuSabit", "Sections2" }, Device.Scenes(output));
		// btnYes quits the player, so the show after it never prints: only one view comes back,
		// and Application.Quit is the last line.
		output = phone.Launch("click btnExit", "show", "click btnYes", "show");
		Assert.Contains("txtExit", Assert.Single(Device.Views(output)));
		Assert.EndsWith("Application.Quit\n", output);
	}

	[Fact]
	public void MusicCarriesAcrossScenesAndFadesOutWhenAnUnsolvedLevelOpens() {
		Device phone = new Device();
		// Views in order: the main menu; level 1 after 1.1 seconds, with music still playing; the
		// same level 1.1 seconds later, with the music object gone; and Sections1 after btnExit
		// and btnYes, with music playing again.
		string[] views = Device.Views(phone.Launch(With(Device.FirstLevel.Prepend("show").Append("show"), new[] { "wait 1.1", "show", "click btnExit", "click btnYes", "show" })));
		Assert.Contains("ArkaPlanMuzigi playing=music", views[0]);
		Assert.Contains("ArkaPlanMuzigi playing=music", views[1]);
		Assert.DoesNotContain("ArkaPlanMuzigi", views[2]);
		Assert.Contains("ArkaPlanMuzigi playing=music", views[3]);
		// Turning sound off in Settings carries into the next launch, which lists the music object
		// with no playing clip.
		phone.Launch("click btnSettings", "click btnSoundClose");
		Assert.Contains("ArkaPlanMuzigi\n", phone.Launch("show"));
	}

	[Fact]
	public void SettingsSaveSoundAndLanguageAndShowThemAtOnce() {
		Device phone = new Device();
		// The first view must already show English texts and the language selection sprites while
		// still in Settings, with the music stopped. Escape from Settings leads to MainMenuSabit,
		// the same as btnBack.
		string output = phone.Launch("click btnSettings", "click btnSoundClose", "click btnLangEN", "show", "click btnSoundOpen", "show", "click btnBack", "show",
			"click btnSettings", "key Escape");
		string[] views = Device.Views(output);
		Assert.Contains("btnSoundClose sprite=sesKapaliSecili", views[0]);
		Assert.Contains("ArkaPlanMuzigi\n", views[0]);
		Assert.Contains("btnLangEN sprite=secili alpha=255", views[0]);
		Assert.Contains("btnLangTR sprite=none alpha=0", views[0]);
		Assert.Contains("txtSes \"Sound\"", views[0]);
		Assert.Contains("Text \"< Back\"", views[0]);
		Assert.Contains("ArkaPlanMuzigi playing=music", views[1]);
		Assert.Contains("Text \"Start\"", views[2]);
		Assert.Equal(new[] { "MainMenu", "Settings", "MainMenuSabit", "Settings", "MainMenuSabit" }, Device.Scenes(output));
		// The saved values follow the last choices: LangStatus 1 after English, and SoundStatus 0
		// after sound was turned back on.
		Assert.Equal("1", phone.Saved("LangStatus"));
		Assert.Equal("0", phone.Saved("SoundStatus"));
	}

	[Fact]
	public void LevelPagesMarkTheSavedLevelOpenOnlyReachedLevelsAndPageBetweenOneAndSix() {
		Device phone = new Device();
		// After levels 1 and 2 are solved, the saved level is 3. On page 1 this makes button 1
		// played, button 2 open and button 3 locked with no sprite.
		phone.Launch(With(Device.FirstLevel, Device.Solve(1, 2)));
		// The locked buttons[3] and btnPrevious on page 1 change no scene, and five btnNext
		// presses walk from Sections2 to Sections6. Of the four swipes only two turn a page: the
		// 40-unit one is too short, and one full swipe would go past page six. The show comes 0.9
		// seconds after level 3 is chosen, before it opens, so that view still starts with
		// Sections1; the 0.2-second wait lets Level3 load.
		string output = phone.Launch(With(new[] { "click btnStart", "show", "click buttons[3]", "wait 1.1", "click btnPrevious" },
			Enumerable.Repeat("click btnNext", 5),
			new[] { "swipe -100", "swipe 100", "swipe 40", "swipe -100", "key Escape", "click btnStart", "click buttons[2]", "wait 0.9", "show", "wait 0.2" }));
		string[] views = Device.Views(output);
		Assert.Contains("buttons[1] sprite=bolumOynanmis", views[0]);
		Assert.Contains("buttons[2] sprite=bolumAcik", views[0]);
		Assert.Contains("buttons[3] sprite=none", views[0]);
		Assert.StartsWith("Sections1", views[1]);
		Assert.Equal(new[] { "MainMenu", "Sections1", "Sections2", "Sections3", "Sections4", "Sections5", "Sections6", "Sections5", "Sections6",
			"MainMenuSabit", "Sections1", "Level3" }, Device.Scenes(output));
	}

	[Fact]
	public void LevelTakesDigitsJudgesTheAnswerAndPlaysTheLastSecondsClips() {
		Device phone = new Device();
		// Typing 4 then 2 shows 42, and two deletes leave 0. The wrong answer 7 brings the retry
		// button and no congratulation. After btnRetry, 1 (level 1's answer) is accepted.
		string[] views = Device.Views(phone.Launch(With(Device.FirstLevel, new[] {
			"show", "click btnAnswer", "click btnNumbers[4]", "click btnNumbers[2]", "show", "click btnNumberDelete", "click btnNumberDelete", "show",
			"click btnNumbers[7]", "click btnAnswerOk", "show", "click btnRetry", "click btnAnswer", "click btnNumbers[1]", "click btnAnswerOk", "show",
			"click btnNextLevel", "show" })));
		Assert.Contains("txtLevelName \"Bölüm 1\"", views[0]);
		Assert.Equal("01.30", Time(views[0]));
		Assert.Contains("txtAnswer \"42\"", views[1]);
		Assert.Contains("txtAnswer \"0\"", views[2]);
		Assert.Contains("txtBilemedin \"Bilemedin!\"", views[3]);
		Assert.Contains("Text \"Tekrar Dene >\"", views[3]);
		Assert.DoesNotContain("txtTebrik", views[3]);
		Assert.Contains("txtAnswer \"1\"", views[4]);
		Assert.Contains("txtTebrik \"Tebrikler!\"", views[4]);
		Assert.Contains("Text \"Sonraki Bölüm >\"", views[4]);
		// Level 2's clock starts at 01.34, and PlayerPrefs now holds 2 under Level and 1 under
		// Level1.
		Assert.Equal("01.34", Time(views[5]));
		Assert.Equal("2", phone.Saved("Level"));
		Assert.Equal("1", phone.Saved("Level1"));

		// A fresh device first looks at the last-seconds audio source 80 seconds into level 1. It
		// looks again 8 seconds later, after a solve; the clip names show which clip is set each
		// time.
		views = Device.Views(new Device().Launch(With(Device.FirstLevel, new[] { "wait 80", "show", "wait 8" }, Device.Solve(1, 1), new[] { "show" })));
		Assert.Contains("saniyeSound playing=saniyeSound", views[0]);
		Assert.Contains("saniyeSound playing=saniye6", views[1]);
	}

	[Fact]
	public void ClockAtZeroTakesALifeAndWithNoneLeftTheRefillCountdownRuns() {
		Device phone = new Device();
		// Each 92-second wait runs level 1's clock out once. After 92 seconds one of five lives is
		// gone, and 92 + 368 = 460 = 5 × 92 empties all five, which opens the out-of-lives panel
		// with the refill countdown just under ten minutes. Another 600 seconds brings one life
		// back and closes the panel.
		string[] views = Device.Views(phone.Launch(With(Device.FirstLevel, new[] { "wait 92", "show", "wait 368", "show", "wait 600", "show" })));
		Assert.Contains("health[4] sprite=canYok", views[0]);
		Assert.Contains("health[3] sprite=canVar", views[0]);
		Assert.Equal("01.29", Time(views[0]));
		Assert.Contains("health[0] sprite=canYok", views[1]);
		Assert.Matches("txtHealtTimeRemaining \"09.5\\d\"", views[1]);
		Assert.Contains("txtHakBitti \"Hakların bitti!\"", views[1]);
		Assert.DoesNotContain("haklarBittiPanel", views[2]);
		Assert.Contains("health[0] sprite=canVar", views[2]);
		Assert.Equal("1", phone.Saved("Life"));
		// The next launch loses the single life again. btnHealthPanelExit shows and destroys an
		// interstitial, then quits, and a new interstitial still loads after the quit line; Life
		// is saved as 0.
		string output = phone.Launch(With(Device.FirstLevel, new[] { "wait 92", "click btnHealthPanelExit", "wait 1.1" }));
		Assert.EndsWith("Ads: interstitial shown\nAds: interstitial destroyed\nApplication.Quit\nAds: interstitial interstitial-unit loaded\n", output);
		Assert.Equal("0", phone.Saved("Life"));
	}

	[Fact]
	public void SkippingCostsALifeButNeverTheLastAndAVideoSkipsOrGivesALife() {
		Device phone = new Device();
		// The first skip is refused with btnSkipNo, the second costs a life, and the third is
		// taken by watching a video, which dims btnWatchAd and reaches Level3 without a life. Four
		// paid skips then start from 4 lives: three reach Level6, and the fourth is refused
		// because the last life is never spent. Running the clock out takes that life, and the
		// video on the out-of-lives panel gives it back.
		string output = phone.Launch(With(Device.FirstLevel, new[] {
			"click btnNext", "show", "click btnSkipNo", "show", "click btnNext", "click btnSkipYes", "show",
			"click btnNext", "click btnWatchAd", "show", "wait 1.1" },
			Enumerable.Repeat(new[] { "click btnNext", "click btnSkipYes" }, 4).SelectMany(skip => skip),
			new[] { "show", "click btnSkipNo", "wait 92", "click btnWatchAdAndAddHealth", "wait 1.1", "show" }));
		string[] views = Device.Views(output);
		Assert.Contains("txtBolumuGec \"Bölümü geçersen bir hakkın gidecek.\"", views[0]);
		Assert.DoesNotContain("bolumuAtlaPanel", views[1]);
		Assert.StartsWith("Level2", views[2]);
		Assert.Contains("health[4] sprite=canYok", views[2]);
		Assert.Contains("health[3] sprite=canVar", views[2]);
		Assert.Contains("btnWatchAd sprite=none alpha=30", views[3]);
		Assert.Equal(new[] { "MainMenu", "Sections1", "Level1", "Level2", "Level3", "Level4", "Level5", "Level6" }, Device.Scenes(output));
		Assert.Contains("health[0] sprite=canVar", views[4]);
		Assert.Contains("health[1] sprite=canYok", views[4]);
		Assert.DoesNotContain("haklarBittiPanel", views[5]);
		Assert.Contains("health[0] sprite=canVar", views[5]);
		// Leaving level 1 while the skip video plays returns to Sections1 and saves no level, so
		// the skip never takes effect.
		Device left = new Device();
		output = left.Launch(With(Device.FirstLevel, new[] { "click btnNext", "click btnWatchAd", "key Escape", "click btnYes", "wait 1.1" }));
		Assert.Equal(new[] { "MainMenu", "Sections1", "Level1", "Sections1" }, Device.Scenes(output));
		Assert.Null(left.Saved("Level"));
	}

	[Fact]
	public void LeavingAsksWithTheClockPausedAndASolvedLevelShowsItsAnswer() {
		Device phone = new Device();
		// btnExit opens the exit panel, and the clock stays paused through the 2-second wait;
		// after btnNo it moves again. Once level 1 is solved, reopening it shows its answer in
		// soruIsaretiText and a clock of --.--, and btnNext goes straight to Level2 with no skip
		// panel.
		string output = phone.Launch(With(Device.FirstLevel,
			new[] { "click btnExit", "show", "wait 2", "show", "click btnNo", "wait 1", "show", "key Escape", "click btnYes", "click buttons[0]", "wait 1.1" },
			Device.Solve(1, 1),
			new[] { "click btnExit", "click btnYes", "click buttons[0]", "wait 1.1", "show", "click btnNext" }));
		string[] views = Device.Views(output);
		Assert.Contains("txtExit \"Oyundan çıkmak istiyor musun?\"", views[0]);
		Assert.Equal(Time(views[0]), Time(views[1]));
		Assert.DoesNotContain("exitPanel", views[2]);
		Assert.NotEqual(Time(views[1]), Time(views[2]));
		Assert.Contains("soruIsaretiText \"1\"", views[3]);
		Assert.Equal("--.--", Time(views[3]));
		Assert.Equal(new[] { "MainMenu", "Sections1", "Level1", "Sections1", "Level1", "Level2", "Sections1", "Level1", "Level2" }, Device.Scenes(output));
	}

	[Fact]
	public void SolvedLevelsLeadToRankScreensTheRatingPromptAndTheLastLevelPanel() {
		// Maps each level to the scene that follows it when solved; Device.Solve clears each of
		// these screens so the run goes on to the next level.
		Dictionary<int, string> after = new Dictionary<int, string> {
			{ 10, "TitleCaylak" }, { 22, "PuanVer" }, { 50, "TitleAsistan" }, { 70, "TitleUzman" }, { 90, "TitleProfesor" }, { 110, "TitleOrdinaryus" } };
		List<string> expected = new List<string> { "MainMenu", "Sections1" };
		for (int level = 1; level <= 120; level++) {
			expected.Add("Level" + level);
			if (after.ContainsKey(level)) {
				expected.Add(after[level]);
			}
		}
		// After level 120 no further level scene opens, and the single show finds the last-level
		// panel and its music instead.
		string output = new Device().Launch(With(Device.FirstLevel, Device.Solve(1, 120), new[] { "show" }));
		Assert.Equal(expected, Device.Scenes(output));
		Assert.Contains("sonBolumPanel", Device.Views(output)[0]);
		Assert.Contains("FinishMuzik playing=FinishMuzik", Device.Views(output)[0]);
	}

	[Fact]
	public void RankScreenNamesTheTitleInTheSavedLanguageAndGoesOn() {
		Device phone = new Device { language = "en_US.UTF-8" };
		// SkipLast drops the btnNext that Solve adds after level 10, so the run stops on the rank
		// screen. Escape then goes on to Level11, as btnNext would.
		string output = phone.Launch(With(Device.FirstLevel, Device.Solve(1, 10).SkipLast(1), new[] { "show", "key Escape" }));
		string view = Assert.Single(Device.Views(output));
		Assert.StartsWith("TitleCaylak", view);
		Assert.Contains("txtUnvan \"NOOB\"", view);
		Assert.Contains("txtInfo \"Congratulations, you have earned a new title!\"", view);
		Assert.Contains("Text \"Go On >\"", view);
		Assert.Equal("Level11", Device.Scenes(output).Last());
	}

	[Fact]
	public void RatingPromptOpensTheStorePageAndGoesBackToTheSavedLevel() {
		// SkipLast drops the Escape that Solve adds after level 22, leaving the rating prompt
		// open. btnLike opens the store page, and Escape then goes on to Level23, the saved level.
		string output = new Device().Launch(With(Device.FirstLevel, Device.Solve(1, 22).SkipLast(1), new[] { "show", "click btnLike", "key Escape" }));
		string view = Assert.Single(Device.Views(output));
		Assert.Contains("txtLike \"Oyunu beğendiysen bize puan verir misin?\"", view);
		Assert.Contains("Text \"Puan Ver\"", view);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", output);
		Assert.Equal("Level23", Device.Scenes(output).Last());
	}

	[Fact]
	public void LastLevelPanelSaysWellDoneAndLinksToTheOtherGames() {
		Device phone = new Device { language = "en_US.UTF-8" };
		// Runs all 120 levels in English, then clicks btnBrowse on the last-level panel, which
		// opens the developer's store page.
		string output = phone.Launch(With(Device.FirstLevel, Device.Solve(1, 120), new[] { "show", "click btnBrowse" }));
		string view = Device.Views(output)[0];
		Assert.Contains("txtTebrik \"Congratulations!\\nYou finished the last level too.\"", view);
		Assert.Contains("txtEnIyi \"You are one of the best!\"", view);
		Assert.Contains("txtYeniBolumler \"New levels are coming soon!\"", view);
		Assert.Contains("txtDigerleri \"Meanwhile, take a look at our other games.\"", view);
		Assert.Contains("Text \"Browse Games\"", view);
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=", output);
	}

	[Fact]
	public void AdsLoadAtStartHideTheBannerUnderPanelsAndFollowEveryFourthLevel() {
		// Opening and closing the answer panel once before answering shows the banner hiding under
		// a panel and coming back.
		List<string> commands = new List<string>(With(Device.FirstLevel, new[] { "click btnAnswer", "click btnBack" }));
		// Each level is answered with its own number, and btnNextLevel follows a two-second wait.
		for (int level = 1; level <= 4; level++) {
			commands.AddRange(new[] { "click btnAnswer", "click btnNumbers[" + level + "]", "click btnAnswerOk", "wait 2", "click btnNextLevel" });
		}
		string output = new Device().Launch(commands.ToArray());
		// At start the banner, the interstitial and the rewarded video each load once. In each
		// level the banner hides for the answer panel and stays hidden until the next level shows
		// it. Only after the fourth solved level does an interstitial show, get destroyed and load
		// again, all before Level5 opens.
		string[] expected = { "Scene: MainMenu", "Ads: banner at Bottom banner-unit loaded", "Ads: interstitial interstitial-unit loaded",
			"Ads: rewarded video rewarded-unit loaded", "Scene: Sections1", "Scene: Level1", "Ads: banner hidden", "Ads: banner shown", "Ads: banner hidden",
			"Scene: Level2", "Ads: banner shown", "Ads: banner hidden", "Scene: Level3", "Ads: banner shown", "Ads: banner hidden",
			"Scene: Level4", "Ads: banner shown", "Ads: banner hidden", "Ads: interstitial shown", "Ads: interstitial destroyed",
			"Ads: interstitial interstitial-unit loaded", "Scene: Level5", "Ads: banner shown", "Ads: banner hidden" };
		// Keeps only ad and scene lines, in print order, so their whole sequence is compared
		// exactly.
		Assert.Equal(expected, output.Split('\n').Where(line => line.StartsWith("Ads: ") || line.StartsWith("Scene: ")));
	}
}
