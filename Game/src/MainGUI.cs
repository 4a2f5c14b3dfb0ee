/*
 * Drives the game's immediate-mode GUI from a single guiMode state. OnGUI hands drawing to
 * GUIMenu, GUIGame or GUIOption according to that mode, and Update forwards input to GUIGame
 * during play. Start wires the sibling components and loads textures. On the first run only (a
 * static flag), it starts a coroutine that loads a remote config into a shared ConfigDataManager,
 * raises the update popup when the config's Version differs from the built-in one, and then queues
 * outdated owned themes for download. SetMode shows or hides the ad banner through GameController
 * when the mode enters or leaves MENU/THEME. Loading and download overlays are drawn after the
 * mode content.
 */
using UnityEngine;

using System;
using System.Collections;
using NG;

public class MainGUI : MonoBehaviour
{
	public enum GUIMode
	{	
		MAIN_MENU,
		NORMAL,
		MENU,
		PLAY,
		POPUP_SUCCESS,
		POPUP_FAIL,
		READY,
		POPUP_TIMEOVER,
		CREDIT,
		OPTION,
		THEME,
		PURCHASE_THEME,
		QUIT,
	}
	/// <summary>
	/// Only 2 maps to false; every other value, including the 0 that PlayerPrefs returns for a
	/// missing key, maps to true. Bool2Int pairs with it by storing true as 1 and false as 2.
	/// </summary>
	public static bool Int2Bool(int i)
	{
		bool ret;
	
		if(i==2)
			ret = false;
		else
			ret = true;
		
		return ret;
	}
	
	public static int Bool2Int(bool b)
	{
		int ret;
		if (b)
			ret = 1;
		else
			ret = 2;
		
		return ret;
	}
	
	public GUIMode		guiMode = GUIMode.MENU;
	public GUIGame		guiGame;
	private GUIMenu		menu;
	public GameController	game;
	public GUIStyle 	gs;
	public GUIText		textDebug;
	
	/// <summary>
	/// Static, so it survives scene loads. The first Start that finds guiMode set to MAIN_MENU
	/// takes MAIN_MENU from here and then switches it to MENU, so later loads that begin in
	/// MAIN_MENU open the stage menu instead.
	/// </summary>
	static private GUIMode	staticMode = GUIMode.MAIN_MENU;
	
	private int 		lifeCount = 5;
	public int			remainTime;
	
	private int         countDown = 2;
	
	// Resource
	private	Texture		txLoadingBG;
	private	Texture		txTimeColon;
	Texture[]	txLoadingRing;
	Texture[]	txDownLoadTeture;
	private	Texture		txButtonUpdate;
	
	private	Texture 	txUpdateBG;
	private	Texture 	txUpdateBtClose;
	private	Texture 	txUpdateBtOK;
	private	Texture 	txUpdatePopupSystem;
	private	Texture	 	txUpdatePopupMap;
	
	private float 		ratioH;
	/// <summary>
	/// Size of txDownLoadTeture, matching the two entries in downloadFilename.
	/// </summary>
	private int 		maxIndex = 2;
	
	private Touch 		touchHandler;

	private long		startTime;
	private long		oldTime;
	private DateTime	oldDate;

	private Texture[]	txTimeList;

	const 	string		URL_RESOURCE = "http://www.gameserver.example/RP3D/RP3DCappuccino";
	const 	string		URL_CONFIG = "http://www.gameserver.example/RP3D/RP3DCappuccino/Android_Config.txt";

	string	newVersion = string.Empty;
	string 	configData = string.Empty;
	string 	version = "1.0.9";
	/// <summary>
	/// DownloadVersion takes the version as the text between this marker and the next '&lt;' in a
	/// downloaded page.
	/// </summary>
	string 	VERSION_STRING = "softwareVersion\">";

	string[]downloadFilename = {	"Android_Notice.png",
									"Android_Banner.png" 
										};

	private int award;
	private bool		bNewRecord;

	/// <summary>
	/// Static, so a flag raised by a download is still seen by the MainGUI of a later scene.
	/// </summary>
	static bool			showUpdatePopup = false;
	
	int				indexDownloadTexture = 0;

	bool			showDownloadConfirm = false;
	bool			showLoading = false;
	int				loadingCount = 0;
	int				loadingSpeed = 10;

	bool			isDownloading = false;
	
	string debugText = string.Empty;
	/// <summary>
	/// Set as soon as the download starts, whatever its result, so the config is requested once per
	/// application run.
	/// </summary>
	static bool downloadConfigData = false;

	/// <summary>
	/// Shared by all instances and created in Start; GetConfigData and the download coroutines rely
	/// on Start having run.
	/// </summary>
	static ConfigDataManager cdm;
	
	public void ConfirmDownload()
	{
		menu.StartThemeListDownload();
	}
	
	public void ShowDownloadConfirm(bool show)
	{
		showDownloadConfirm = show;
	}

	public void DebugPrint(string text)
	{
	}

	public void ChangeCountDown(int count)
	{
		countDown = count;
	}
	
	public void GUIOption_Cancel()
	{
		print("game.GetCurrStage() = " + game.GetCurrStage());
		if(game.GetCurrStage() == 0)
			guiMode = GUIMode.MAIN_MENU;
		else
			guiMode = GUIMode.PLAY;
	}

	public void ShowTheme()
	{
		menu.ShowTheme();
	}

	public void ShowGameMessage(float time)
	{
		if(guiGame)
			guiGame.ShowGameMessage(time);
	}

	public IEnumerator DownloadConfigData()
	{
		WWW www = new WWW(URL_CONFIG);
		
		debugText +=  "\nURL_CONFIG " + URL_CONFIG;
		
		// Suspends the coroutine until the request finishes, whether it succeeded or failed.
		yield return www;
		
		debugText +=  "\ndownlaoded";
		
		if (www.error != null) 
		{
			Debug.Log("DownloadConfigData : error = " + www.error);
			debugText +=  "\n error : " + www.error;
		} else {
			
			configData = www.text;
			
			cdm.SetData(configData);
			
			print("DownloadConfigData : new version = " + configData);
			print("DownloadConfigData : version = " + version);
			
			// An empty Version sets newVersion to version, which keeps the popup off. Any
			// different string, older or newer, raises the popup, because CompareTo is only tested
			// against 0.
			newVersion = cdm.GetData("Version");
			
			if(0<newVersion.Length)
			{
				if(version.CompareTo(newVersion) != 0)
				{
					showUpdatePopup = true;
				}
			}else
				newVersion = version;

			// Runs only after a successful config download, since it reads theme versions from
			// cdm.
			CheckThemeVersion();
		}
	}
	
	public string GetConfigData(string key)
	{
		return cdm.GetData(key);
	}
	
	public IEnumerator DownloadVersion(string url)
	{
		WWW www = new WWW(url);
		
		yield return www;
		
		if (www.error == null)
		{
			// Example: for page text containing softwareVersion">1.1.0</div>, the first split
			// leaves "1.1.0</div>" in split[1], and splitting that on '<' leaves "1.1.0".
			string[] split = www.text.Split(new string[] { VERSION_STRING }, StringSplitOptions.None);
			if(split.Length < 2) yield break;
			
			split = split[1].Split('<');
			newVersion = split[0];
			
			if(version.CompareTo(newVersion) != 0)
			{
				showUpdatePopup = true;
			}
			
			// Starts fetching only the first image, the notice drawn by ShowMainMenu.
			StartCoroutine(Download(0));
			print("Download : newVersion = " + newVersion + ", current version = " + version);
		}else{
			print("www.error : " + www.error);
		}
	}
	
	public IEnumerator Download(int index)
	{
		if(maxIndex <= indexDownloadTexture) yield return null;
		
		// index selects both the file name and the texture slot. On error the slot stays null, so
		// the drawing code skips it.
		WWW www = new WWW(URL_RESOURCE + "/" + downloadFilename[index]);
		yield return www;
		
		print("Download : " + downloadFilename[index]);
		
		if (www.error == null)
		{
			txDownLoadTeture[index] = www.texture;
		}else{
			print("www.error : " + www.error);
		}
	}
	
	public void SetMode(GUIMode mode)
	{
		GUIMode preMode = guiMode;
		guiMode = mode;
		
		// The banner call is made only when crossing between the MENU/THEME group and the other
		// modes. For example, MENU to THEME makes no call, while THEME to PLAY hides the banner.
		if(!IsShowAdMobMode(preMode) && IsShowAdMobMode(mode)) {
			game.ShowAdMob(true);
		} else if(IsShowAdMobMode(preMode) && !IsShowAdMobMode(mode)) {
			game.ShowAdMob(false);
		}

		if(mode == GUIMode.MAIN_MENU || mode == GUIMode.PLAY || mode == GUIMode.POPUP_SUCCESS || mode == GUIMode.POPUP_FAIL) {
			GoogleAnalytics.instance.LogScreen("" + Application.loadedLevelName + " - " + mode);
		}
	}

	private bool IsShowAdMobMode(GUIMode mode) {
		return mode == GUIMode.MENU || mode == GUIMode.THEME;
	}
	
	public void	Restart()
	{
		guiMode = GUIMode.READY;
		Time.timeScale = 1;
		if(guiGame)
			guiGame.Restart();
	}
	
	public void ShowLoading(bool show)
	{
		// loadingCount resets only on an off-to-on change, so the ring animation restarts from
		// frame 0 and repeated ShowLoading(true) calls keep it running.
		if(showLoading == false && show == true)
			loadingCount = 0;
		showLoading = show;
	}
	
	public GUIMode	GetMode()
	{
		return guiMode;
	}
	
	public bool GetGear()
	{
		if(guiGame == null)
		{
			Debug.LogError("guiGame is null.");
			return false;
		}
		
		return guiGame.GetGear();
	}
	
	public void BeganDownload()
	{
		isDownloading = true;
	}
	
	public void EndedDownload()
	{
		isDownloading = false;
	}
	
	public void DrawTime(int centisecond, Rect rect, NGG.LAYOUT layout)
	{
		// Example: 12345 centiseconds gives min = 123/60 = 2, sec = 123%60 = 3 and cen = 45, drawn
		// as digits 0 2 : 0 3 : 4 5.
		long min = centisecond / 100 / 60;
		long sec = centisecond / 100 % 60;
		long cen = centisecond % 100;
		// Colons are 30% of a digit's width, and each piece is separated by 2 units. In LayoutCC
		// the colons are shifted left by half the width difference, e.g. width 40 gives texSizeX
		// 12 and adjust_x = -20+6 = -14.
		int texSizeX = (int)(rect.width*0.3f);
		float adjust_x = 0;
		
		if(layout == NGG.LAYOUT.LayoutCC)
		{
			adjust_x = -rect.width/2+texSizeX/2;
		}
		int spacing = 2;
		NGG.DrawTexture(layout, new Rect(rect.x, 					 		rect.y, rect.width, rect.height), GetTimeTexture(min/10), ratioH);
		NGG.DrawTexture(layout, new Rect(rect.x+rect.width+spacing, 		rect.y, rect.width, rect.height), GetTimeTexture(min%10), ratioH);
		NGG.DrawTexture(layout, new Rect(rect.x+rect.width*2+spacing*2+adjust_x, 	rect.y, texSizeX,	rect.height), txTimeColon,		  ratioH);
		NGG.DrawTexture(layout, new Rect(rect.x+rect.width*2+texSizeX+spacing*3,			rect.y, rect.width, rect.height), GetTimeTexture(sec/10), ratioH);
		NGG.DrawTexture(layout, new Rect(rect.x+rect.width*3+texSizeX+spacing*4,		rect.y, rect.width, rect.height), GetTimeTexture(sec%10), ratioH);
		NGG.DrawTexture(layout, new Rect(rect.x+rect.width*4+texSizeX+spacing*5+adjust_x, rect.y, texSizeX,	rect.height), txTimeColon,		  ratioH);
		NGG.DrawTexture(layout, new Rect(rect.x+rect.width*4+texSizeX*2+spacing*6,			rect.y, rect.width, rect.height), GetTimeTexture(cen/10), ratioH);
		NGG.DrawTexture(layout, new Rect(rect.x+rect.width*5+texSizeX*2+spacing*7,			rect.y, rect.width, rect.height), GetTimeTexture(cen%10), ratioH);
	}

	public void Success(int award, bool bNewRecord)
	{
		// Stored for ShowGame, which passes them to the success popup on later OnGUI calls.
		this.award = award;
		this.bNewRecord = bNewRecord;
		SetMode(GUIMode.POPUP_SUCCESS);
		
		game.Stop();
	}
	
	public void ChangeLife(int life)
	{
		lifeCount = life;
	}

	public void Fail()
	{
		SetMode(GUIMode.POPUP_FAIL);
		game.Stop();
		// Unlike Success, a failure also requests the full-screen ad.
		game.ShowFullAd();
	}
	
	public void LoadTextures(Texture[] textures, int count, string name)
	{
		RP3D.LoadTextures(textures, count, name);
	}

	void CheckThemeVersion()
	{
		int size = game.GetThemeSize();
		
		bool isNeedDownload = false;
		
		for(int i=0; i<size; i++)
		{
			// Theme keys are 1-based ("Theme1", "Theme2", ...), while the loop index starts at 0.
			int theme = i + 1;
			string stringTheme = "Theme" + theme;
			string serverData = cdm.GetData(stringTheme);
			int localData = PlayerPrefs.GetInt(stringTheme);
			int serverVersion = 0;
			
			if(0 < serverData.Length)serverVersion = int.Parse(cdm.GetData(stringTheme));
			
			print("theme : " + theme + " serverVersion = " + serverVersion + " localVersion = "+ localData);

			// localData 0 means the theme was never downloaded, so only owned themes with an older
			// local version are queued. Example: local 2 and server 3 is queued; local 0 and
			// server 3 is skipped.
			if(0 < localData && localData < serverVersion)	// if own download theme
			{
				menu.AddDownloadTheme(theme, false);
				isNeedDownload = true;
			}
		}
		
		if(isNeedDownload)	ShowDownloadConfirm(true);
	}
	
	void	Start()
	{
		game 	= GetComponent("GameController") as GameController;
		guiGame	= GetComponent("GUIGame") as GUIGame;
		menu	= GetComponent("GUIMenu") as GUIMenu;

		print("Divice ID = " + SystemInfo.deviceUniqueIdentifier);

		Time.timeScale = 1;
		LoadResource();
		// Heights are scaled against an 800-pixel reference, e.g. a 1600-pixel screen gives 2.0.
		// Update recomputes it every frame.
		ratioH = Screen.height / 800f;
		NGG.SetRatio(ratioH);

		if(guiMode == GUIMode.MAIN_MENU)
		{
			guiMode = staticMode;
			staticMode = GUIMode.MENU;
		}
		
		debugText += "\n Start";

		// Must exist before the coroutine below calls SetData and GetData on it.
		if(cdm == null)
			cdm = new ConfigDataManager();

		if(menu != null && downloadConfigData == false)
		{
			debugText += "\nstart downloadConfigData";
			StartCoroutine(DownloadConfigData());
			downloadConfigData = true;
		}
		
		SetMode(guiMode);
	}
	
	void LoadResource()
	{
		
		txLoadingBG  	= (Texture2D)Resources.Load("LoadingBG",   typeof(Texture2D));
		txTimeColon  	= (Texture2D)Resources.Load("col",   typeof(Texture2D));
		txButtonUpdate  	= (Texture2D)Resources.Load("buttonUpdate",   typeof(Texture2D));
		
		txUpdateBG  	= (Texture2D)Resources.Load("updatenow/Update_blackback_001",   typeof(Texture2D));
		txUpdateBtClose  	= (Texture2D)Resources.Load("updatenow/UpdateBttn_X_001",   typeof(Texture2D));
		txUpdateBtOK  	= (Texture2D)Resources.Load("updatenow/UpdateBttn_OK_001",   typeof(Texture2D));
		txUpdatePopupSystem  	= (Texture2D)Resources.Load("updatenow/UpdateBar_newversion_001",   typeof(Texture2D));
		txUpdatePopupMap  	= (Texture2D)Resources.Load("updatenow/UpdateBar_newstage_001",   typeof(Texture2D));
		
		txLoadingRing = new Texture[8];
		LoadTextures(txLoadingRing, 8, "LoadingIcon");
		
		txTimeList = new Texture[11];
		// Eleven digit textures, so valid time indices are 0 to 10.
		LoadTextures(txTimeList, 11, "num");
				
		txDownLoadTeture = new Texture[maxIndex];
		for(int i=0; i<maxIndex; ++i) txDownLoadTeture[i] = null;
	}
	
	Texture	GetTimeTexture(long t)
	{
		Texture ret = null;
		
		// Any value outside 0..10, for example min/10 when min is 110 or more, returns null and is
		// printed.
		if(0<=t && t<= 10)
		{
			ret = txTimeList[t];
		}
		else
		 	print("t = " + t);
		
		return ret;
	}
	
	void	Update()
	{		
		ratioH = Screen.height / 800f;
		if(game == null) return;
		
		// && binds tighter than ||, so NORMAL mode processes input even while the game is stopped,
		// whereas PLAY needs the game to be running.
		if(!game.IsGameStop() && guiMode == GUIMode.PLAY || guiMode == GUIMode.NORMAL)
		{
			if(guiGame)
				guiGame.ProcessInput();
		}
	}

	void	OnGUI()
	{
		// Checked on every OnGUI event while the key is held; QUIT mode then skips all drawing.
		if(Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
			guiMode = GUIMode.QUIT;
			return;
		}
		else if(guiMode == GUIMode.QUIT)
		{
			return;
		}
		
		if(isDownloading || showLoading)
		NGG.Button(NGG.LAYOUT.LayoutLT, new Rect(0,0,Screen.width,Screen.height),null);
		
		// Menu
		if (guiMode == GUIMode.MAIN_MENU)
		{
			ShowMainMenu();
		}
		else if (guiMode == GUIMode.NORMAL)
		{
		}
		else if (guiMode == GUIMode.MENU)
		{
			menu.ShowStage();
		}
		else if (guiMode == GUIMode.READY)
		{
			if(guiGame == null)
			{
				Debug.LogError("guiGame is null");
			}
			else
			{
				guiGame.DrawReady(countDown);
				
				ShowBanner();
			}
		}
		else if (guiMode == GUIMode.CREDIT)
		{
			if(menu.ShowCredit())
				guiMode = GUIMode.MAIN_MENU;
		}
		else if (guiMode == GUIMode.OPTION)
		{
			GUIOption gui = (GUIOption)GetComponent(typeof(GUIOption));
			if(gui)	gui.Draw();
		}
		else if (guiMode == GUIMode.THEME)
		{
			ShowTheme();
		}
		else	// game
		{
			ShowGame();
		}
		
		if(isDownloading)
			menu.ShowDownloadPopup();
		
		if(showLoading)
		{
			// Eight frames, each held for loadingSpeed (10) OnGUI calls, so count cycles through
			// 0..79 and index through 0..7. Example: loadingCount 85 gives 85 % 80 = 5, which is
			// index 0.
			int count = loadingCount % (loadingSpeed * 8);
			int index = count / loadingSpeed;
			
			Rect rt = NGG.Layout(NGG.LAYOUT.LayoutCC, NGG.RectByScale(0,0,451,102, ratioH));
			Rect rt2 = NGG.Layout(NGG.LAYOUT.LayoutLT, NGG.RectByScale(52,23,56,56, ratioH));
			
			NGG.DrawTexture(NGG.LAYOUT.LayoutLT, rt, txLoadingBG);
			NGG.DrawTexture(NGG.LAYOUT.LayoutLT, NGG.RectAdd(rt2, new Rect(rt.x, rt.y, 0,0)), txLoadingRing[index]);
			loadingCount ++;
		}
		else if(showDownloadConfirm && menu != null)
		{
			menu.ShowDownloadConfirm();
		}
	}
	
	private void ShowMainMenu()
	{
		menu.ShowMainMenu();
   
		// Set only after the first image downloaded successfully.
		if(txDownLoadTeture[0])
		{
			NGG.DrawTexture(NGG.LAYOUT.LayoutLB, new Rect(30, 30, 600, 300), txDownLoadTeture[0], ratioH);
		}
		
		// Needs both a version mismatch and the flag; either popup button clears the flag, so the
		// popup stays closed for the rest of the run.
		if(version.CompareTo(newVersion) != 0 && showUpdatePopup)
			ShowUpdatePopup();
		
		GUI.Label(new Rect(10, Screen.height - 20, Screen.width, Screen.height),"v" + version);
	}

	private void ShowGame()
	{
		if(guiGame == null) return;

		int gameTime = game.GetGameTime();
		guiGame.ShowGame(gameTime, lifeCount);

		if(guiMode == GUIMode.POPUP_SUCCESS)
		{
			guiGame.ShowSuccess(gameTime, award, bNewRecord);
		}	
		else if(guiMode == GUIMode.POPUP_FAIL || guiMode == GUIMode.POPUP_TIMEOVER)
		{
			// Failure and time-over reuse the success popup with no award and no new record.
			guiGame.ShowSuccess(gameTime, 0, false);
		}	
	} 

	private void ShowUpdatePopup()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), txUpdateBG, ScaleMode.StretchToFill);
		
		Texture txPopup;
		
		txPopup = txUpdatePopupSystem;
		
		NGG.DrawTextureRatio(NGG.LAYOUT.LayoutCC, new Rect(0,0,815,254), txPopup);
		
		NGG.DrawTextureRatio(NGG.LAYOUT.LayoutCC, new Rect(0, 70, 202, 68), txUpdateBtOK);
		// The OK texture is drawn first, then an untextured button over the same rect catches the
		// click and opens the config's MarketURL.
		if(NGG.ButtonRatio(NGG.LAYOUT.LayoutCC, new Rect(0, 70, 202, 68), null))
		{
			showUpdatePopup = false;
			Application.OpenURL(GetConfigData("MarketURL"));
		}
		
		if(NGG.ButtonRatio(NGG.LAYOUT.LayoutCC, new Rect(370, -90, 46, 47), txUpdateBtClose))
		{
			showUpdatePopup = false;
			SetMode(GUIMode.MAIN_MENU);
		}
	}

	private void ShowBanner()
	{
		// Drawn only if the second slot holds a texture; the shown code starts no download for
		// that slot.
		if(txDownLoadTeture[1])
		if(NGG.Button(NGG.LAYOUT.LayoutCB, new Rect(0, 0, 1000, 150), txDownLoadTeture[1], ratioH))
		{
			Application.OpenURL(GetConfigData("URL_BANNER"));
		}
	}
	
	private void ChangeCamera()
	{
		camera.enabled = true;
	}
	
	Rect Layout(NGG.LAYOUT layoutType, Rect rect)
	{
		// Lays the rect out against the full screen size and converts the NGRect result back to a
		// Unity Rect.
		NGRect ret = NGG.Layout(layoutType, new NGRect(rect.x, rect.y, rect.width, rect.height), new NGSize(Screen.width, Screen.height));
		
		return new Rect(ret.x, ret.y, ret.width, ret.height);
	}
	
	IEnumerator GoMenu()
	{
		yield return Application.LoadLevelAsync("select_level");
	}
	

	private IEnumerator WaitAndStart(float waitTime)
	{
		yield return null;
	}
}
