/*
 * Runs one stage. Start takes the stage number from the loaded scene's name and, where GUIGame
 * exists, starts Intro, which after introTime calls SkipIntroCamera to begin the countdown. Only
 * after the countdown sets playing does Update advance gameTime and do the pedal and wheel
 * messages reach the car; Stop blocks both until Retry. Crash spends lives and calls Fail at zero,
 * and ClearLevel keeps each stage's best lap time and award in PlayerPrefs under keys ending in
 * the stage number. Retry resets the counters, the car and the stage objects, then counts down
 * again.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Runs a stage (intro, countdown, play, clear, fail, retry) and keeps each stage's best time and award.
/// </summary>
public class GameController : MonoBehaviour
{
	public bool driverMode;
	public float introTime = 3;
	public float messageTime = 2;

	MainGUI gui;
	GUIGame guiGame;
	Car car;

	int currStage;
	float gameTime;
	int lifeCount = 5;
	int boosterCount;
	bool playing;
	bool stop;

	public int GetThemeSize()
	{
		return RP3D.themeSize;
	}

	public int GetLapTime(int stage)
	{
		return PlayerPrefs.GetInt("Stage.LapTime" + stage);
	}

	public int GetAward(int stage)
	{
		return PlayerPrefs.GetInt("Stage.Award" + stage);
	}

	/// <summary>
	/// The theme's first stage is open, and each cleared stage opens the next, up to ten.
	/// </summary>
	public int GetMaxStage(int theme)
	{
		// For theme 2, first is 11; if stages 11 and 12 have lap times and 13 has none, the loop
		// stops with count 3, so stages 11 to 13 are open.
		int first = (theme - 1) * 10 + 1;
		int count = 1;
		while (count < 10 && 0 < GetLapTime(first + count - 1))
			count++;
		return count;
	}

	public int GetCurrStage()
	{
		return currStage;
	}

	public int GetGameTime()
	{
		return (int)gameTime;
	}

	public bool GetDriverMode()
	{
		return driverMode;
	}

	public bool GetSound()
	{
		return MainGUI.Int2Bool(PlayerPrefs.GetInt("Option.Sound"));
	}

	public bool IsGameStop()
	{
		return stop;
	}

	/// <summary>
	/// -1 loads the menu scene, which opens on the stage list.
	/// </summary>
	public void LoadStage(int stage)
	{
		ShowAdMob(stage < 0);
		if (stage < 0)
			Application.LoadLevel("select_level");
		else
			Application.LoadLevel("stage" + stage);
	}

	public void ShowAdMob(bool show)
	{
		AdMobManager.Init();
		if (show)
			AdMobManager.Show();
		else
			AdMobManager.Hide();
	}

	public void ShowFullAd()
	{
		if (AdMobManager.isInterstitialReady())
			AdMobManager.DisplayInterstitial();
	}

	public void SkipIntroCamera()
	{
		// A countdown starts only from NORMAL mode, so a skip after play has begun does not
		// restart it.
		if (gui.GetMode() == MainGUI.GUIMode.NORMAL)
			StartCoroutine(CountDown());
	}

	public void TakeBooster()
	{
		// The count stops at 9, but GUIGame is told the count even when it did not change.
		if (boosterCount < 9)
			boosterCount++;
		guiGame.ChangeBoosterCount(boosterCount);
	}

	public void UseBooster(bool use)
	{
		// Nothing happens before the countdown ends, after Stop, or when no boosters are left.
		if (!playing || stop || boosterCount <= 0)
			return;
		boosterCount--;
		guiGame.ChangeBoosterCount(boosterCount);
		car.Boost();
	}

	public void Crash()
	{
		if (!playing || stop)
			return;
		lifeCount--;
		gui.ChangeLife(lifeCount);
		if (lifeCount <= 0)
			gui.Fail();
	}

	/// <summary>
	/// Award by lives left: 5 gives 3, 3 or 4 give 2, fewer give 1.
	/// </summary>
	public void ClearLevel()
	{
		if (!playing || stop)
			return;

		int award = 1;
		if (lifeCount == 5)
			award = 3;
		else if (3 <= lifeCount)
			award = 2;

		int time = GetGameTime();
		int lapTime = GetLapTime(currStage);
		// A stored 0 means the stage was never cleared, so the first clear always records. With
		// 1234 stored, a run of 1200 replaces it and a run of 1300 does not.
		bool newRecord = lapTime == 0 || time < lapTime;
		if (newRecord)
			PlayerPrefs.SetInt("Stage.LapTime" + currStage, time);
		// The award is raised only, so a later clear with fewer lives never lowers it.
		if (GetAward(currStage) < award)
			PlayerPrefs.SetInt("Stage.Award" + currStage, award);

		gui.Success(award, newRecord);
	}

	public void Stop()
	{
		stop = true;
		if (guiGame)
			guiGame.Stop();
		if (car)
			car.Stop();
	}

	void Retry()
	{
		// A running intro or countdown is stopped first, so the old countdown cannot set playing
		// during the new one.
		StopAllCoroutines();
		playing = false;
		stop = false;
		gameTime = 0;
		lifeCount = 5;
		gui.ChangeLife(lifeCount);
		boosterCount = 0;
		guiGame.ChangeBoosterCount(boosterCount);
		car.Restart();

		foreach (ObjectBase ob in FindObjectsOfType<ObjectBase>())
			ob.Restart();
		foreach (ObjectBooster booster in FindObjectsOfType<ObjectBooster>())
			booster.Restart();
		foreach (ObjectSwingback swingback in FindObjectsOfType<ObjectSwingback>())
			swingback.Restart();
		foreach (ParkingZoneTrigger zone in FindObjectsOfType<ParkingZoneTrigger>())
			zone.Restart();
		foreach (TriggerAnimationObject trigger in FindObjectsOfType<TriggerAnimationObject>())
			trigger.Restart();

		StartCoroutine(CountDown());
	}

	void NextLevel()
	{
		// A stage number divisible by ten ends its theme's run of ten and returns to the menu;
		// stage 7 goes on to stage8.
		if (currStage % 10 == 0)
			LoadStage(-1);
		else
			LoadStage(currStage + 1);
	}

	void SetDownAcc(bool down)
	{
		if (playing && !stop)
			car.SetDownAcc(down);
	}

	void SetDownBreak(bool down)
	{
		if (playing && !stop)
			car.SetDownBreak(down);
	}

	// The wheel's angle comes with SetAngleHandler; holding the wheel changes nothing else.
	void SetDownHandler(bool down)
	{
	}

	void SetAngleHandler(float angle)
	{
		if (playing && !stop)
			car.SetAngleHandler(angle);
	}

	void SetGearD(bool gearD)
	{
		car.SetGearD(gearD);
	}

	void MsgDrag(Vector2 position)
	{
		SmoothFollow sf = GameObject.Find("Main Camera").GetComponent<SmoothFollow>();
		sf.Drag(position);
	}

	/// <summary>
	/// READY shows 2, 1 and 0 a second each, then the stage plays.
	/// </summary>
	IEnumerator CountDown()
	{
		gui.Restart();
		AdMobManager.Init();
		AdMobManager.RequestInterstitial();

		for (int count = 2; 0 <= count; count--)
		{
			gui.ChangeCountDown(count);
			yield return new WaitForSeconds(1);
		}

		playing = true;
		gui.SetMode(MainGUI.GUIMode.PLAY);
		gui.ShowGameMessage(messageTime);
		foreach (ObjectBase ob in FindObjectsOfType<ObjectBase>())
			ob.Go();
	}

	IEnumerator Intro()
	{
		yield return new WaitForSeconds(introTime);

		SkipIntroCamera();
	}

	void Start()
	{
		gui = GetComponent<MainGUI>();
		guiGame = GetComponent<GUIGame>();

		string level = Application.loadedLevelName;
		// "stage12" gives 12; any other scene name leaves currStage at 0.
		if (level.StartsWith("stage"))
			currStage = int.Parse(level.Substring(5));

		GameObject obj = GameObject.Find("DorvotroCar");
		if (obj)
			car = obj.GetComponent<Car>();

		if (guiGame)
			StartCoroutine(Intro());
	}

	void Update()
	{
		// Counts hundredths of a second: a 0.02 s frame adds 2, and GetGameTime drops the
		// fraction.
		if (playing && !stop)
			gameTime += Time.deltaTime * 100;
	}
}
