/*
 * Each test starts a fresh run with Game.Start, plays taps, waits and keys through Game.Do, then
 * checks Engine.drawn (the frame's drawn textures and labels) and Engine.log. Game.Do also fails a
 * test on any log line starting with Error. Server builds a throwaway server folder so a test
 * controls the config text and which theme bundles exist, while a null server means the shared
 * stubs/gameserver folder. Saved ints go in as key=value prefs lines and are read back through
 * PlayerPrefs or the PlayerPrefs.txt in Engine.dataPath.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// WWW answers a URL from the file of the same name in this folder, so any bundle not named
	/// here gives 404 Not Found.
	/// </summary>
	static string Server(string config, params string[] bundles)
	{
		string dir = Directory.CreateTempSubdirectory().FullName;
		File.WriteAllText(Path.Combine(dir, "Android_Config.txt"), config);
		foreach (string bundle in bundles)
			File.Copy(Path.Combine(Game.GameServer, bundle), Path.Combine(dir, bundle));
		return dir;
	}

	[Fact]
	public void MainMenuDrawsTitleAnimatedStartLinksAndVersion()
	{
		Game.Start();
		// Single also requires exactly one start-button texture per frame; after 10 waits a
		// different one must be drawn, showing the button animates.
		string start = Engine.drawn.Single(d => d.StartsWith("bttn-startN_"));
		Game.Do("wait 10");
		Assert.NotEqual(start, Engine.drawn.Single(d => d.StartsWith("bttn-startN_")));
		Assert.True(Game.Drawn("mainBg") && Game.Drawn("buttonOriginal") && Game.Drawn("buttonOption") && Game.Drawn("\"v1.0.9\""));
	}

	[Fact]
	public void NewerVersionShowsUpdatePopupThatOkAndXClose()
	{
		// 1.1.0 is above the v1.0.9 the menu draws; the popup's OK tap must open exactly this
		// MarketURL.
		string server = Server("Version=1.1.0\nMarketURL=https://market.example/app\n");
		Game.Start(server);
		Game.Do("wait 10");
		Assert.True(Game.Drawn("updatenow/UpdateBar_newversion_001"));
		Game.Do("tap 640 460", "wait 1");
		Assert.Contains("OpenURL https://market.example/app", Engine.log);
		Assert.False(Game.Drawn("updatenow/UpdateBar_newversion_001"));

		Game.Start(server);
		Game.Do("wait 10", "tap 1010 310");
		Assert.False(Game.Drawn("updatenow/UpdateBar_newversion_001"));
		Assert.DoesNotContain(Engine.log, l => l.StartsWith("OpenURL"));
	}

	[Fact]
	public void OfflineTheMenuWorksAndLinksFallBack()
	{
		// An empty string, unlike null, gets past the ?? in Game.Start, so the shared server
		// folder is not used and the config download fails; the link tap must still open a
		// fallback store URL.
		Game.Start("");
		Game.Do("wait 10", "tap 171 602");
		Assert.Contains(Engine.log, l => l.StartsWith("DownloadConfigData : error"));
		Assert.Contains("OpenURL https://store.example/apps/original-parking-game", Engine.log);
		Game.Do("tap 640 590");
		Assert.True(Game.Drawn("ThemeIcon1"));
	}

	[Fact]
	public void ThemeListShowsThreeThemesAndComingSoonAndGoesBack()
	{
		Game.Start();
		Game.Do("tap 640 590");
		Assert.True(Game.Drawn("ThemeIcon1") && Game.Drawn("ThemeIcon2") && Game.Drawn("ThemeIcon3"));
		Assert.Equal(5, Engine.drawn.Count(d => d.StartsWith("ThemeCommingSoon ")));
		Game.Do("tap 140 735");
		Assert.True(Game.Drawn("mainBg"));
	}

	[Fact]
	public void StageListShowsOpenStagesWithTimeAndAwardAndGoesBack()
	{
		Game.Start(null, "Stage.LapTime1=6543", "Stage.Award1=3");
		Game.Do("tap 640 590", "tap 278 284");
		Assert.True(Game.Drawn("StageIcon3") && Game.Drawn("StageLapTimeText") && Game.Drawn("1") && Game.Drawn("2"));
		// Substring(18, 1) takes the character after the 18 letters of StageLapTimeNumber; the
		// digits 0 1 0 5 4 3 match 6543 read as hundredths of a second, 65.43 s or 1:05.43.
		Assert.Equal(new[] { "0", "1", "0", "5", "4", "3" }, Engine.drawn.Where(d => d.StartsWith("StageLapTimeNumber")).Select(d => d.Substring(18, 1)));
		Assert.Equal(8, Engine.drawn.Count(d => d.StartsWith("stage-comingsoon-new ")));
		// The tap at 459 566 must load no stage, as the level name stays select_level.
		Game.Do("tap 459 566", "tap 140 735");
		Assert.Equal("select_level", Application.loadedLevelName);
		Assert.True(Game.Drawn("ThemeIcon1"));
	}

	[Fact]
	public void OpenStageShowsLoadingAndLoadsItsScene()
	{
		Game.Start();
		Game.Do("tap 640 590", "tap 278 284", "tap 268 348");
		Assert.True(Game.Drawn("LoadingBG"));
		Assert.Equal("stage1", Application.loadedLevelName);
	}

	[Fact]
	public void CreditAndBack()
	{
		Game.Start();
		Game.Do("tap 1130 685");
		Assert.True(Game.Drawn("CreditBG"));
		Game.Do("tap 140 735");
		Assert.True(Game.Drawn("mainBg"));
	}

	[Fact]
	public void OptionsAreToggledAndKeptAfterARestart()
	{
		Game.Start();
		// Built like a scene's effect source, AudioSource then Sound, before the taps, so that
		// after the Sound option tap it must be muted.
		AudioSource effect = Game.Make("Effect", typeof(AudioSource), typeof(Sound)).audio;
		Game.Do("tap 961 686", "tap 790 280", "tap 790 400", "tap 790 520", "tap 140 735");
		Assert.True(Game.Drawn("mainBg") && effect.mute);
		Assert.False(GameObject.Find("GameController").GetComponentsInChildren<AudioSource>().Last().isPlaying);
		string[] saved = File.ReadAllLines(Path.Combine(Engine.dataPath, "PlayerPrefs.txt"));
		Assert.Equal(new[] { "Option.BGM=2", "Option.Sound=2", "Option.Handler=2" }, saved);

		// The saved lines go back in as prefs, so Reset writes them as the new run's
		// PlayerPrefs.txt.
		Game.Start(null, saved);
		Game.Do("tap 961 686");
		Assert.Equal(2, Engine.drawn.Count(d => d.StartsWith("OptionOff ")));
		Assert.True(Game.Drawn("OptionRight"));
	}

	[Fact]
	public void LinksOpenTheirUrls()
	{
		Game.Start();
		Game.Do("wait 10", "tap 171 602", "tap 327 684", "tap 1196 486");
		Assert.Equal(new[] { "OpenURL https://store.example/apps/details?id=parking-game", "OpenURL https://store.example/apps/details?id=parking-game-light",
			"OpenURL https://social.example/parking-game" }, Engine.log.Where(l => l.StartsWith("OpenURL")));

		Game.Get<GameController>("GameController").LoadStage(-1);
		Game.Do("wait 1", "tap 140 735", "tap 140 735", "tap 327 684");
		Assert.Equal("OpenURL https://store.example/apps/details?id=parking-game-light", Engine.log.Last());
	}

	[Fact]
	public void NewerThemeIsDownloadedWithProgressOnceConfirmed()
	{
		Game.Start(null, "Theme1=1");
		Game.Do("wait 10");
		Assert.True(Game.Drawn("DownloadConfirmBG"));
		// Tapping 897 459 closes the confirm without downloading, so Theme1 stays 1.
		Game.Do("tap 897 459", "wait 1");
		Assert.False(Game.Drawn("DownloadConfirmBG"));
		Assert.Equal("1", PlayerPrefs.GetInt("Theme1").ToString());

		Game.Start(null, "Theme1=1");
		// The tap at 743 459 confirms: the progress bar draws, then Theme1 becomes 2 and the
		// bundle is saved in the data folder.
		Game.Do("wait 10", "tap 743 459", "wait 1");
		Assert.True(Game.Drawn("DownloadBar"));
		Game.Do("wait 10");
		Assert.Equal(2, PlayerPrefs.GetInt("Theme1"));
		Assert.True(File.Exists(Path.Combine(Engine.dataPath, "Android_CappuccinoTheme1.unity3d")));

		Game.Start(Server("Theme1=2\nTheme2=3\n", "Android_CappuccinoTheme1.unity3d", "Android_CappuccinoTheme2.unity3d"), "Theme1=1", "Theme2=1");
		Game.Do("wait 10", "tap 743 459", "wait 20");
		Assert.Equal(new[] { 2, 3 }, new[] { PlayerPrefs.GetInt("Theme1"), PlayerPrefs.GetInt("Theme2") });
	}

	[Fact]
	public void DownloadErrorIsHandedBackAndNothingStored()
	{
		Game.Start(Server(""));
		AssetBundleManager abm = Game.Get<AssetBundleManager>("GameController");
		string error = "none";
		// The empty server folder has no bundle, so its WWW errors with 404 Not Found, which
		// reaches the callback; nothing is stored and the ratio stays 0.
		abm.StartCoroutine(abm.DownloadScenes("Android_CappuccinoTheme2", e => error = e));
		Game.Do("wait 2");
		Assert.Equal("404 Not Found", error);
		Assert.False(abm.ExistFile("Android_CappuccinoTheme2.unity3d"));
		Assert.Equal(0, abm.GetDownloadRatio());

		// A failed theme download keeps the old version and the menu answers; the theme asks again.
		Game.Start(Server("Theme1=2\n"), "Theme1=1");
		// Theme1=2 is in the config but its bundle is absent, so the confirmed download fails and
		// Theme1 stays 1.
		Game.Do("wait 10", "tap 743 459", "wait 5", "tap 640 590", "tap 278 284");
		Assert.Equal(1, PlayerPrefs.GetInt("Theme1"));
		Assert.True(Game.Drawn("DownloadConfirmBG"));
		Game.Get<GUIMenu>("GameController").StartThemeDownload("Android_CappuccinoTheme2");
		Game.Do("wait 5", "tap 140 735");
		Assert.True(Game.Drawn("mainBg"));
	}

	[Fact]
	public void BannerOnlyInThemeAndStageListsAndScreensLogged()
	{
		Game.Start();
		Game.Do("tap 640 590", "tap 140 735", "tap 640 590", "tap 278 284", "tap 268 348");
		Assert.Equal(new[] { "GoogleAnalytics: select_level - MAIN_MENU", "AdMob: banner phone320x50 at BottomCenter", "AdMob: banner hidden",
			"GoogleAnalytics: select_level - MAIN_MENU", "AdMob: banner shown", "AdMob: banner hidden" },
			Engine.log.Where(l => l.StartsWith("AdMob: banner") || l.StartsWith("GoogleAnalytics")));
	}

	[Fact]
	public void EscapeQuits()
	{
		Game.Start();
		Game.Do("key escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ConfigKeepsValuesWithEqualsAndGivesEmptyForAbsentKeys()
	{
		ConfigDataManager cdm = new ConfigDataManager();
		// Mixes \r\n and \n, a blank line, a line with no '=', an empty key and a value holding
		// '='; the value keeps all after the first '=', and an absent or empty key gives an empty
		// string.
		cdm.SetData("Version=1.2\r\nURL=https://a.example/?id=x\n\nbroken line\n=nokey\n");
		Assert.Equal("1.2", cdm.GetData("Version"));
		Assert.Equal("https://a.example/?id=x", cdm.GetData("URL"));
		Assert.Equal("", cdm.GetData("Theme1"));
		Assert.Equal("", cdm.GetData(""));
	}
}
