/*
 * Plays stage scenarios end to end through the command runner. It uses tap, touch down, move, up
 * and wait commands at screen coordinates, plus enter and hit commands that name two objects.
 * Tests check the GUI names drawn, the service lines logged, the PlayerPrefs saved and object
 * state. Play starts a fresh game with optional preference overrides and returns the
 * GameController once the stage is playing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests
{
	// Stage 1 picked from the stage list, its intro skipped and the countdown run.
	static GameController Play(params string[] prefs)
	{
		Game.Start(null, prefs);
		Game.Do("tap 640 590", "tap 278 284", "tap 268 348", "tap 640 400", "wait 155");
		return Game.Get<GameController>("GameController");
	}

	static Vector3 Car()
	{
		return GameObject.Find("DorvotroCar").transform.position;
	}

	[Fact]
	public void IntroEndsByItselfOrByATapThenCountsDownToPlay()
	{
		Game.Start();
		// Without a tap, nothing is drawn after 140 waits, and by 160 the countdown shows Count2.
		Game.Do("tap 640 590", "tap 278 284", "tap 268 348", "wait 140");
		Assert.Empty(Engine.drawn);
		Game.Do("wait 20");
		Assert.True(Game.Drawn("Count2"));

		Game.Start();
		Game.Do("tap 640 590", "tap 278 284", "tap 268 348", "tap 640 400");
		Assert.True(Game.Drawn("Count2"));
		// Each count lasts about 50 waits: Count1 by 52, Count0 after 50 more, play after another
		// 52.
		Game.Do("wait 52");
		Assert.True(Game.Drawn("Count1"));
		Game.Do("wait 50");
		Assert.True(Game.Drawn("Count0"));
		Game.Do("wait 52");
		Assert.Equal(MainGUI.GUIMode.PLAY, Game.Get<MainGUI>("GameController").GetMode());
		// Play shows the HUD and five life icons, and logs the PLAY event.
		Assert.True(Game.Drawn("PlayTimeBG") && Game.Drawn("PlayHandler") && Game.Drawn("PlayAcc") && Game.Drawn("PlayGearD") && Game.Drawn("PlayBtMenu"));
		Assert.Equal(5, Engine.drawn.Count(d => d.StartsWith("PlayLife ")));
		Assert.Contains("GoogleAnalytics: stage1 - PLAY", Engine.log);
	}

	[Fact]
	public void PedalsWheelAndGearDriveTheCarAndTheCameraFollowsAndPans()
	{
		Play();
		// Holding the accelerator at (1200, 650) for 50 waits moves the car past z 5.
		Game.Do("down 0 1200 650", "wait 50");
		float z = Car().z;
		Assert.True(z > 5);
		// A second touch drags the wheel, turning the car to a yaw between 5 and 90 and moving x
		// past 0.
		Game.Do("down 1 189 500", "move 1 300 607", "wait 20");
		Assert.True(GameObject.Find("DorvotroCar").transform.eulerAngles.y is > 5 and < 90);
		Assert.True(Car().x > 0);
		// Releasing both and holding (1030, 670) brings the car almost to rest, by then over 10
		// units from the camera.
		Game.Do("up 1 300 607", "up 0 1200 650", "down 0 1030 670", "wait 50");
		Assert.True((GameObject.Find("DorvotroCar").rigidbody.velocity).magnitude < 0.01f);
		Vector3 camera = GameObject.Find("Main Camera").transform.position;
		Assert.True((camera - Car()).magnitude > 10);

		// The gear tap switches to R, so the same accelerator drives the car backwards.
		Game.Do("up 0 1030 670", "tap 1165 370", "down 0 1200 650", "wait 20");
		Assert.True(Game.Drawn("PlayGearR"));
		Assert.True(Vector3.Dot(GameObject.Find("DorvotroCar").rigidbody.velocity, GameObject.Find("DorvotroCar").transform.rotation * Vector3.forward) < 0);

		float yaw = GameObject.Find("Main Camera").transform.eulerAngles.y - GameObject.Find("DorvotroCar").transform.eulerAngles.y;
		// A drag across the middle of the screen changes the camera's yaw relative to the car by
		// more than one degree.
		Game.Do("up 0 1200 650", "down 0 640 500", "move 0 740 500", "move 0 840 500");
		Assert.NotEqual(yaw, GameObject.Find("Main Camera").transform.eulerAngles.y - GameObject.Find("DorvotroCar").transform.eulerAngles.y, 1);
	}

	[Fact]
	public void ParkingShowsSuccessSavesAndNextLoadsTheNextStage()
	{
		Play();
		// Parking after 50 waits with no crash gives award 3 and a lap time of about 100.
		Game.Do("wait 50", "enter ParkingZone DorvotroCar");
		Assert.True(Game.Drawn("ResultTitle3") && Game.Drawn("ResultAward3") && Game.Drawn("ResultBestLT"));
		Assert.Contains("GoogleAnalytics: stage1 - POPUP_SUCCESS", Engine.log);
		Assert.InRange(PlayerPrefs.GetInt("Stage.LapTime1"), 96, 104);
		Assert.Equal(3, PlayerPrefs.GetInt("Stage.Award1"));
		Game.Do("tap 721 613");
		Assert.Equal("stage2", Application.loadedLevelName);
	}

	[Fact]
	public void FiveCrashesFailWithAnInterstitialAndRetry()
	{
		Play();
		// Each hit costs one of five lives. The fifth opens the fail popup, logs it and shows an
		// interstitial, and Retry returns to the countdown.
		Game.Do("hit DorvotroCar Booster");
		Assert.Equal(4, Engine.drawn.Count(d => d.StartsWith("PlayLife ")));
		Game.Do("hit DorvotroCar Booster", "hit DorvotroCar Booster", "hit DorvotroCar Booster", "hit DorvotroCar Booster");
		Assert.True(Game.Drawn("ResultRetry") && Game.Drawn("ResultTitle0"));
		Assert.Contains("GoogleAnalytics: stage1 - POPUP_FAIL", Engine.log);
		Assert.Contains("AdMob: interstitial shown", Engine.log);
		Game.Do("tap 640 617");
		Assert.True(Game.Drawn("Count2"));
	}

	[Fact]
	public void PauseMenuFreezesTimeResumesRestartsOpensOptionsAndStageList()
	{
		GameController game = Play();
		// The menu button pauses: game time stands still across 50 waits and moves on after a
		// second tap.
		Game.Do("tap 1193 71", "wait 50");
		int time = game.GetGameTime();
		Game.Do("wait 50");
		Assert.Equal(time, game.GetGameTime());
		Assert.True(Game.Drawn("PlayBtResume") && Game.Drawn("PlayBtRestart"));
		Game.Do("tap 1193 71", "wait 10");
		Assert.True(game.GetGameTime() > time);

		Game.Do("tap 1193 71", "tap 878 71");
		Assert.True(Game.Drawn("OptionBG"));
		// After these option taps, the accelerator is expected at x 223 once play resumes.
		Game.Do("tap 790 520", "tap 140 735", "tap 1193 71");
		Assert.True(Game.Drawn("PlayAcc (x:223.00,"));
		Assert.Equal(MainGUI.GUIMode.PLAY, Game.Get<MainGUI>("GameController").GetMode());
		Game.Do("tap 1193 71", "tap 983 71");
		Assert.True(Game.Drawn("Count2"));

		// The stage list button loads select_level, and the last banner line logged is a shown
		// one.
		Game.Do("wait 155", "tap 1193 71", "tap 1088 71", "wait 1");
		Assert.Equal("select_level", Application.loadedLevelName);
		Assert.True(Game.Drawn("StageBG1"));
		Assert.Equal("AdMob: banner shown", Engine.log.Last(l => l.StartsWith("AdMob: banner")));
	}

	[Fact]
	public void BoosterIsTakenOnceAndAFlickUsesIt()
	{
		Play();
		// The second entry takes nothing more. An upward flick on the accelerator uses the booster
		// and pushes velocity z past 9.
		Game.Do("enter Booster DorvotroCar", "enter Booster DorvotroCar");
		Assert.True(Game.Drawn("PlayBoosterNum1") && Game.Drawn("PlayAccBooster_00"));
		Game.Do("down 0 1200 700", "move 0 1200 600", "up 0 1200 600", "wait 1");
		Assert.True(Game.Drawn("PlayBoosterNum0"));
		Assert.True(GameObject.Find("DorvotroCar").rigidbody.velocity.z > 9);
	}

	[Fact]
	public void RetryRestartsTheStageInPlace()
	{
		GameController game = Play();
		// One wheel in the zone does not park. The restart puts the car at the origin with time 0
		// and the booster back, then after the countdown shows five lives and no booster.
		Game.Do("enter Booster DorvotroCar", "hit DorvotroCar Booster", "down 0 1200 650", "wait 20", "up 0 1200 650");
		Game.Do("enter ParkingZone Wheel0", "tap 1193 71", "tap 983 71");
		Assert.Equal(Vector3.zero.ToString(), Car().ToString());
		Assert.Equal(0, game.GetGameTime());
		Assert.True(GameObject.Find("Booster").renderer.enabled);
		Game.Do("wait 155");
		Assert.Equal(5, Engine.drawn.Count(d => d.StartsWith("PlayLife ")));
		Assert.True(Game.Drawn("PlayBoosterNum0"));
		Game.Do("enter Booster DorvotroCar", "enter ParkingZone DorvotroCar");
		Assert.True(Game.Drawn("PlayBoosterNum1") && Game.Drawn("ResultTitle3"));
	}

	[Fact]
	public void AwardFollowsLivesLeftAndOnlyAShorterTimeIsARecord()
	{
		// Each pair is crashes, then the expected award: 1 gives 2, 2 gives 2, 3 gives 1. The
		// stored lap of 1 is not beaten, so it stays and no best-time mark shows.
		foreach (int[] c in new[] { new[] { 1, 2 }, new[] { 2, 2 }, new[] { 3, 1 } })
		{
			GameController game = Play("Stage.LapTime1=1", "Stage.Award1=1");
			for (int i = 0; i < c[0]; i++)
				game.Crash();
			game.ClearLevel();
			Assert.Equal(c[1], PlayerPrefs.GetInt("Stage.Award1"));
			Assert.Equal(1, PlayerPrefs.GetInt("Stage.LapTime1"));
			Assert.False(Game.Drawn("ResultBestLT"));
		}
		// The stored 100000 is beaten, so the new time under 100 is saved and marked best.
		Play("Stage.LapTime1=100000", "Stage.Award1=3");
		Game.Do("enter ParkingZone DorvotroCar");
		Assert.True(Game.Drawn("ResultBestLT") && Game.Drawn("ResultTitle3"));
		Assert.True(PlayerPrefs.GetInt("Stage.LapTime1") < 100);
	}

	[Fact]
	public void StagesOpenInOrderUpToTen()
	{
		Game.Reset("Stage.LapTime1=5", "Stage.LapTime2=5", "Stage.LapTime4=5", "Stage.LapTime11=0");
		GameController game = Game.Make("GameController", typeof(GameController)).GetComponent<GameController>();
		// Stages 1 and 2 have times, so 3 is open; stage 4's time does not count while 3 has none.
		// For 2, a zero time on stage 11 leaves only 1 open.
		Assert.Equal(3, game.GetMaxStage(1));
		Assert.Equal(1, game.GetMaxStage(2));
		for (int stage = 11; stage <= 20; stage++)
			PlayerPrefs.SetInt("Stage.LapTime" + stage, 5);
		// With stages 11 to 20 all timed, the result stops at 10.
		Assert.Equal(10, game.GetMaxStage(2));
	}

	[Fact]
	public void NextAfterTheTenthStageGoesToTheStageList()
	{
		Game.Start(null, Enumerable.Range(1, 9).Select(s => "Stage.LapTime" + s + "=5").ToArray());
		// With stages 1 to 9 cleared, tap 1032 566 picks the tenth stage, and Next after parking
		// there returns to the stage list.
		Game.Do("tap 640 590", "tap 278 284", "tap 1032 566", "tap 640 400", "wait 155", "enter ParkingZone DorvotroCar", "tap 721 613", "wait 1");
		Assert.Equal("select_level", Application.loadedLevelName);
		Assert.True(Game.Drawn("StageBG1") && Game.Drawn("10"));
	}
}
