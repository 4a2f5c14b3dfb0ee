/*
 * Draws the game's front-end menu screens with immediate-mode GUI calls and manages theme
 * asset-bundle downloads and purchase records. These screens are the main menu, theme picker,
 * stage grid, credits, download confirmation and progress popup. Each Show method draws one
 * screen, and its buttons switch the mode held by the MainGUI component on the same object. Start
 * must run before any Show call: it fetches components, sizes arrays from RP3D, loads textures,
 * fills stage data for the selected theme and scans which bundles exist. Stage data flows from
 * SelectedTheme through SetData into arrays read by ShowStage. Queued theme downloads run one at a
 * time through StartThemeListDownload and its DownloadedTheme callback.
 */
using UnityEngine;
using System.Collections.Generic;
using NG;

public class GUIMenu : MonoBehaviour
{
   private const int VERSION = 1;

   /// <summary>
   /// Number of theme slots drawn by ShowTheme, laid out as 2 rows of 4; slots numbered above
   /// themeSize draw as locked coming-soon entries.
   /// </summary>
   private const int themeCPP = 8;
   public GUISkin skin;
   MainGUI gui;
   private AssetBundleManager abm;

   /// <summary>
   /// Copied from RP3D.themeSize in Start; it sizes existTheme and purchaseThemes (index theme-1),
   /// and txTheme and txPurchaseBG, which get one extra entry at index 0.
   /// </summary>
   private int themeSize;
   /// <summary>
   /// txThemeTitle holds themeTitleSize+1 entries; GetThemeTitle falls back to entry 0 for higher
   /// theme numbers.
   /// </summary>
   private int themeTitleSize;

   /// <summary>
   /// Set by CheckExist so Start skips the scan when it has already run.
   /// </summary>
   bool checkExist;
   /// <summary>
   /// One flag per theme at index theme-1, set from whether the bundle file is found by CheckExist;
   /// the array is rebuilt after each finished download.
   /// </summary>
   public bool[] existTheme;
   /// <summary>
   /// 1-based theme number; being static, it outlives this component instance, so Start restores
   /// the last chosen theme's stage data.
   /// </summary>
   private static int selectedTheme = 1;
   public static int bestTheme;
   /// <summary>
   /// Screen height divided by 800, the design height, used to scale layout rects; for example, a
   /// 1080-pixel-high screen gives 1.35.
   /// </summary>
   private float ratioH;

   /// <summary>
   /// Index theme-1; Start sets entry 0 so the first theme counts as purchased, and
   /// SetPurchaseTheme sets the others.
   /// </summary>
   public bool[] purchaseThemes;
   /// <summary>
   /// Advanced by Update at 40 units per second and wrapped from past 1280 back to -50, so one pass
   /// takes 1330 / 40 ≈ 33 seconds.
   /// </summary>
   float carPosX = -50;
   bool conformPurchase;

   /// <summary>
   /// When true, DebugPrint routes text to MainGUI's own output instead of the Unity console.
   /// </summary>
   public bool showDebugDevice = true;

   // Button Image ===================================================
   Texture txDownloadConfirmBG;
   Texture txButtonOK;
   Texture txButtonCancel;

   Texture txMainBg;
   Texture txMainURL;
   Texture txMainButtonBG;
   Texture txButtonOption;
   Texture txButtonOrigin;
   Texture txButtonEspresso;
   
   Texture txBack;
   Texture txFacebook;

   Texture txStagePreviusDisable;
   Texture txStagePrevius;
   Texture txStageNextDisable;
   Texture txStageNext;
   Texture txCreditBG;
   Texture txCreditButton;
   Texture txDownloadBG;
   Texture txDownloadBar;
   Texture[] txStageBG;
   Texture[] txTheme;
   Texture[] txTrophy;
   Texture[] txStageNum;
   Texture[] txStageMode;
   Texture[] txTimeNumber;
   Texture[] txStageIcon;
   Texture[] txStageLapTimeNumber;
   Texture txButtonPurchase;
   Texture txPurchaseBtPlay;
   Texture txButtonDownload;
   Texture txStageLapTimeText;
   Texture txStageCommingSoon;
   Texture txStageCommingSoonDate;
   Texture txTimeColon;
   Texture txThemeBG;
   Texture txThemeCommingSoon;
   Texture txThemeRestore;
   Texture txThemeRestoreDisable;
   Texture txThemeBuy;
   Texture txThemeUpdateDate;
   Texture[] txThemeTitle;
   Texture[] txThemePage;
   Texture[] txPurchaseBG;
   Texture txPurchaseBest;

   // Rect =================================================

   Rect rtButtonBack = new Rect(-500, 690, 91, 91);

   Rect rtButtonStagePrevius = new Rect(-499, 408, 59, 76);
   Rect rtButtonStageNext = new Rect(499, 408, 59, 76);

   /// <summary>
   /// Lap times in centiseconds for the current theme's stages, indexed by stage-within-theme minus
   /// 1; the length of this array decides how many stage buttons ShowStage opens.
   /// </summary>
   int[] arrLapTime;
   /// <summary>
   /// Each value indexes txStageIcon, which has 4 entries, to pick a stage button image.
   /// </summary>
   int[] arrAward;
   /// <summary>
   /// Global stage number chosen in ShowStage and later sent on by Loaded.
   /// </summary>
   int selectedStage;
   /// <summary>
   /// Accumulated by Update and wrapped every 2 * delay seconds.
   /// </summary>
   float creditTime = 0;
   /// <summary>
   /// Set when a bundle download starts and cleared when it finishes or fails.
   /// </summary>
   bool isDownloading = false;
   float delay = 1;

   int tryCount = 0;


   /// <summary>
   /// Animated start button created in Start, advanced every frame by Update and drawn by
   /// ShowMainMenu, where a textureless button at the same rect takes the press.
   /// </summary>
   Sprite sbStart;


#region =======================================  SoomlaIAP  =======================================================
   public void	InventorySucceeded(){}
   
   /// <summary>
   /// Queues a theme for the next StartThemeListDownload. showTheme is one flag for the whole
   /// queue, so the last call decides whether the theme screen opens once the queue empties.
   /// </summary>
   public void	AddDownloadTheme(int theme, bool showTheme = false)
   {
      print("AddDownloadTheme : " + theme + " showTheme = " + showTheme);
      showThemeAfterDownload = showTheme;
      wantDownloadThemeList.Add(theme);
   }

   public void	ShowDownloadConfirm()
   {
      // OK hides the dialog through MainGUI and starts draining the queue. Cancel only hides it,
      // leaving the queue intact, so tapping that theme in ShowTheme asks again.
      NGG.DrawTextureRatio(NGGUI.LAYOUT.LayoutCT, new Rect(0, 290, 726, 216), txDownloadConfirmBG, false);
      if (NGG.Button(NGGUI.LAYOUT.LayoutCT, new Rect(103, 432, 154, 54), txButtonOK, ratioH))
      {
         PlayBtSound();
         gui.ShowDownloadConfirm(false);
         StartThemeListDownload();
      }
      if (NGG.Button(NGGUI.LAYOUT.LayoutCT, new Rect(257, 432, 154, 54), txButtonCancel, ratioH))
      {
         PlayBtSound();
         gui.ShowDownloadConfirm(false);
      }
   }

   /// <summary>
   /// Pending theme numbers; the entry at index 0 is the one being downloaded.
   /// </summary>
   List<int>	wantDownloadThemeList = new List<int>();
   bool	showThemeAfterDownload;
#endregion

   /// <summary>
   /// stage is 1-based within the current theme, so stage 3 writes index 2; SetData must have
   /// supplied the arrays first.
   /// </summary>
   public void	ChangeData(int stage, int time, int award)
   {
      print("ChangeData");
      arrLapTime[stage - 1] = time;
      arrAward[stage - 1] = award;
   }

   public void		SetBestTheme(int theme)
   {
      bestTheme = theme;
   }

   public void 	ConsumePurchaseFailedEvent(string error) { }

   /// <summary>
   /// Records the purchase and then returns the player to the theme screen.
   /// </summary>
   public void 	ConsumePurchaseSucceededEvent(int themeNumber)
   {
      PurchaseSuccessful(themeNumber);
      gui.SetMode(MainGUI.GUIMode.THEME);
   }

   /// <summary>
   /// A themeNumber of 0 means "the theme last tapped in ShowTheme", so a purchase callback without
   /// an argument records selectedTheme.
   /// </summary>
   public void 	PurchaseSuccessful(int themeNumber = 0)
   {
      if(themeNumber == 0)
      {
         themeNumber = selectedTheme;
      }
      print("PurchaseSuccessful : " + themeNumber);
      SetPurchaseTheme(themeNumber);
   }

   public void 	PurchaseFailed(string error) { }

   /// <summary>
   /// Keeps the passed array references rather than copies, so later writes through ChangeData
   /// change the caller's arrays too.
   /// </summary>
   public void 	SetData(int[] times, int[] awards)
   {
      arrLapTime = times;
      arrAward = awards;
   }

   /// <summary>
   /// Draws 10 stage buttons in 2 rows of 5 for selectedTheme. Only the first arrLapTime.Length
   /// stages are open; the rest show a coming-soon image.
   /// </summary>
   public void	ShowStage()
   {
      NGG.DrawTexture(NGGUI.LAYOUT.LayoutCT, new Rect(0, 0, 1280, 800), txStageBG[selectedTheme], ratioH, false);

      int stBtWidth = 181;
      int stBtHeight = 181;
      int x_space = 10;
      int y_space = 37;

      int stBtHalfWidth = stBtWidth / 2;
      // With the values above, dx = -(2 * 191) - 90 + 100 = -372, giving columns at -372, -181,
      // 10, 201 and 392 from the centre.
      int dx = -(2 * (stBtWidth + x_space)) - stBtHalfWidth + 100;

      // dy = 181 + 37 + 40 = 258, so the two rows sit at 258 and 476.
      int dy = stBtHeight + y_space + 40;

      // Looked up by name on every GUI pass; the scene needs an object named GameController with
      // that component.
      GameController gameController = GameObject.Find("GameController").GetComponent<GameController>();
      for(int i = 0; i < 10; i++)
      {
         int n = 5;
         int col = i % n;
         int row = i / n;

         // Global stage number, for example theme 2 with i = 0 gives stage 11.
         int stage = GetStageNumber(selectedTheme, i + 1);
         int time = 0;
         int award = 0;
         int posX = dx + col * (stBtWidth + x_space);
         int posY = dy + row * (stBtHeight + y_space);

         bool openStage = i < arrLapTime.Length;
         if(openStage)
         {
            time = arrLapTime[i];
         }

         if(i < arrLapTime.Length)
         {
            award = arrAward[i];
         }
         // The button is drawn for locked stages too, because Button is evaluated before
         // openStage, but a press on one is ignored.
         if(NGG.Button(NGGUI.LAYOUT.LayoutCT, new Rect(posX, posY, stBtWidth, stBtHeight), txStageIcon[award], ratioH) && openStage)
         {
            PlayBtSound();
            selectedStage = stage;
            // Starts loading the stage, then shows MainGUI's loading overlay.
            gameController.LoadStage(stage);
            gui.ShowLoading(true);
         }
         if(openStage)
         {
            // Picks the 1..10 digit image; stage 20 gives 0, which becomes 10, while stage 13
            // gives 3.
            int stageNumber = stage % 10;
            if(stageNumber == 0)
            {
               stageNumber = 10;
            }
            NGG.DrawTexture(NGGUI.LAYOUT.LayoutCT, new Rect(posX - 45, posY + 3, 85, 37), txStageNum[stageNumber], ratioH, false);

            // A time of 0 means no recorded lap, so nothing is drawn below the button.
            if(0 < time)
            {
               NGG.DrawTexture(NGGUI.LAYOUT.LayoutCT, new Rect(posX - 54, posY + 175, 38, 25), txStageLapTimeText, ratioH, false);

               DrawStageLapTime(time, new Rect(posX + (stBtWidth + x_space) / 2 - 120, posY + 175, 21, 24), NGGUI.LAYOUT.LayoutCT);
            }
         }
         else
         {
            // Only the stage whose global number equals RP3D.commingSoonStage gets the dated
            // image.
            if(stage == RP3D.commingSoonStage)
            {
               NGG.DrawTexture(NGGUI.LAYOUT.LayoutCT, new Rect(posX - 15, posY + 3, 138, 66), txStageCommingSoonDate, ratioH, false);
            }
            else
            {
               NGG.DrawTexture(NGGUI.LAYOUT.LayoutCT, new Rect(posX - 15, posY + 3, 138, 66), txStageCommingSoon, ratioH, false);
            }
         }
      }

      if(NGG.Button(NGGUI.LAYOUT.LayoutCT, rtButtonBack, txBack, ratioH))
      {
         PlayBtSound();
         gui.SetMode(MainGUI.GUIMode.THEME);
      }
   }

   private void	DrawPagePoint(int total, int currPage)
   {
      int pageW = 40;
      // Centres the dots 40 units apart: with total = 3, startX = -40 and the dots sit at -40, 0
      // and 40; currPage is 1-based.
      int startX = -(total - 1) * pageW / 2;
      for(int i = 0; i < total; i++)
      {
         Texture tx = txThemePage[0];
         if(currPage == i + 1)
         {
            tx = txThemePage[1];
         }
         NGG.DrawTexture(NGGUI.LAYOUT.LayoutCT, new Rect(startX + pageW * i, 728, 12, 12), tx, ratioH, false);
      }
   }

   /// <summary>
   /// Splits centiseconds into minutes, seconds and hundredths, each drawn as two digits; for
   /// example, 7534 gives 7534/100 = 75 s, so 1 minute, 15 seconds and 34 hundredths, shown as
   /// 01:15:34.
   /// </summary>
   public void	DrawStageLapTime(int centisecond, Rect rect, NGGUI.LAYOUT layout)
   {
      int timeMinute = centisecond / 100 / 60;
      int timeSecond = centisecond / 100 % 60;
      int timeCentisecond = centisecond % 100;

      // Each digit sits gap units right of the previous one, and each colon adds colPadding before
      // the next pair.
      int colW = 12;
      int colH = 16;
      int colPadding = 8;
      int gap = 12;

      // For a centred layout, rect.x acts as a centre, so each colon is shifted by half a digit
      // width less half a colon width; a width of 21 gives -10.5 + 6 = -4.5.
      float colOffsetX = -4;
      if(layout == NGGUI.LAYOUT.LayoutCC)
      {
         colOffsetX = -rect.width / 2 + colW / 2;
      }

      NGG.DrawTexture(layout, new Rect(rect.x, rect.y, rect.width, rect.height), GetStageLapTimeTexture(timeMinute / 10), ratioH, false);
      NGG.DrawTexture(layout, new Rect(rect.x + gap * 1, rect.y, rect.width, rect.height), GetStageLapTimeTexture(timeMinute % 10), ratioH, false);
      NGG.DrawTexture(layout, new Rect(rect.x + gap * 2 + colOffsetX, rect.y + 6, colW, colH), txTimeColon, ratioH, false);

      NGG.DrawTexture(layout, new Rect(rect.x + gap * 2 + colPadding, rect.y, rect.width, rect.height), GetStageLapTimeTexture(timeSecond / 10), ratioH, false);
      NGG.DrawTexture(layout, new Rect(rect.x + gap * 3 + colPadding, rect.y, rect.width, rect.height), GetStageLapTimeTexture(timeSecond % 10), ratioH, false);
      NGG.DrawTexture(layout, new Rect(rect.x + gap * 4 + colPadding + colOffsetX, rect.y + 6, colW, colH), txTimeColon, ratioH, false);

      NGG.DrawTexture(layout, new Rect(rect.x + gap * 4 + colPadding * 2, rect.y, rect.width, rect.height), GetStageLapTimeTexture(timeCentisecond / 10), ratioH, false);
      NGG.DrawTexture(layout, new Rect(rect.x + gap * 5 + colPadding * 2, rect.y, rect.width, rect.height), GetStageLapTimeTexture(timeCentisecond % 10), ratioH, false);
   }

   /// <summary>
   /// Logs and returns null for a digit outside its accepted range, so that digit is drawn without
   /// a texture.
   /// </summary>
   private Texture	GetStageLapTimeTexture(int t)
   {
      Texture tx = null;
      if(0 <= t && t <= 10)
      {
         tx = txStageLapTimeNumber[t];
      }
      else
      {
         Debug.Log("t = " + t);
      }
      return tx;
   }

   /// <summary>
   /// Draws the credits screen; the result is false on every call.
   /// </summary>
   public bool ShowCredit()
   {
      NGG.DrawTexture(NGGUI.LAYOUT.LayoutCT, new Rect(0, 0, 1280, 800), txCreditBG, ratioH, false);

      if(NGG.Button(NGGUI.LAYOUT.LayoutCT, rtButtonBack, txBack, ratioH))
      {
         PlayBtSound();
         gui.SetMode(MainGUI.GUIMode.MAIN_MENU);
      }

      return false;
   }

   private int Theme2IAPIndex(int themeNumber)
   {
      if(themeNumber <= 0 || themeSize < themeNumber)
      {
         Debug.LogError("Theme2IAPIndex : Not valid value. themeNumber = " + themeNumber);
         return 0;
      }
      return themeNumber - 2;
   }

   /// <summary>
   /// Draws the theme picker. Slots up to themeSize are buttons that either open the stage menu,
   /// ask to download or go to the purchase screen; the others show the locked icon with a
   /// coming-soon overlay.
   /// </summary>
   public void	ShowTheme()
   {
      NGG.DrawTexture(NGGUI.LAYOUT.LayoutCT, new Rect(0, 0, 1280, 800), txThemeBG, ratioH, false);

      int stBtWidth = 211;
      int stBtHeight = 212;
      int columnSize = 2;
      int rowSize = 4;
      int x_space = 30;
      int y_space = 45;

      // dx = -(241 * 4) / 2 + 241 / 2 = -482 + 120 = -362, so the columns sit at -362, -121, 120
      // and 361.
      int dx = -(stBtWidth + x_space) * rowSize / 2 + (stBtWidth + x_space) / 2;
      int dy = 178;

      for(int i = 0; i < themeCPP; i++)
      {
         if(columnSize * rowSize < i)
         {
            break;
         }

         int theme = i + 1;
         int row = i / rowSize;
         int col = i % rowSize;
         int posX = dx + col * (stBtWidth + x_space);
         int posY = dy + row * (stBtHeight + y_space);
         if(i < themeSize)
         {
            bool unlock = ExistTheme(theme);

            // Theme 1 always shows its unlocked image, whatever ExistTheme reports.
            if(theme == 1)
            {
               unlock = true;
            }

            if(NGG.Button(NGGUI.LAYOUT.LayoutCT, new Rect(posX, posY, stBtWidth, stBtHeight), GetThemeImage(theme, unlock), ratioH))
            {
               PlayBtSound();
               selectedTheme = theme;

               if(IsPurchaseTheme(theme))
               {
                  // A theme still queued for download opens the confirm dialog instead, so the
                  // stage menu stays closed until its bundle has arrived.
                  if(ContainsWantDownloadTheme(selectedTheme))
                  {
                     gui.ShowDownloadConfirm(true);
                  }
                  else
                  {
                     // Loads the theme's lap times and awards before the mode switch, so ShowStage
                     // reads data for the newly chosen theme.
                     SelectedTheme(selectedTheme);
                     gui.SetMode(MainGUI.GUIMode.MENU);
                  }
               }
               else
               {
                  gui.SetMode(MainGUI.GUIMode.PURCHASE_THEME);
               }
            }
            if(!IsPurchaseTheme(theme))
            {
               NGG.DrawTexture(NGGUI.LAYOUT.LayoutCT, new Rect(posX + 52, posY + 160, 73, 34), txThemeBuy, ratioH, false);
            }
         }
         else
         {
            NGG.DrawTexture(NGGUI.LAYOUT.LayoutCT, new Rect(posX, posY, stBtWidth, stBtHeight), txTheme[0], ratioH, false);
            if(theme == RP3D.commingSoonTheme)
            {
               NGG.DrawTexture(NGGUI.LAYOUT.LayoutCT, new Rect(posX - 26, posY, 161, 74), txThemeUpdateDate, ratioH, false);
            }
            else
            {
               NGG.DrawTexture(NGGUI.LAYOUT.LayoutCT, new Rect(posX - 16, posY , 179, 43), txThemeCommingSoon, ratioH, false);
            }
         }

         // Every slot gets a title, locked ones included.
         NGG.DrawTexture(NGGUI.LAYOUT.LayoutCT, new Rect(posX, posY + 205, stBtWidth, 25), GetThemeTitle(theme), ratioH, false);
      }

      // A single highlighted page dot at the horizontal centre.
      NGG.DrawTexture(NGGUI.LAYOUT.LayoutCT, new Rect(0, 728, 12, 12), txThemePage[1], ratioH, false);

      if(NGG.Button(NGGUI.LAYOUT.LayoutCT, rtButtonBack, txBack, ratioH))
      {
         PlayBtSound();
         gui.SetMode(MainGUI.GUIMode.MAIN_MENU);
      }
   }

   /// <summary>
   /// Downloads the head of the queue after deleting any stored copy, so the new bundle replaces
   /// it. DownloadedTheme calls back into this method for the next entry, so the queue drains one
   /// bundle at a time.
   /// </summary>
   public void StartThemeListDownload()
   {
      isDownloading = true;
      gui.BeganDownload();

      if(wantDownloadThemeList.Count <= 0)
      {
         return;
      }

      string assetBundleName = GetThemeName(wantDownloadThemeList[0]);
      // The callback receives only an error string, so this field records which theme it refers
      // to.
      downloadTheme = wantDownloadThemeList[0];
      print("StartThemeListDownload : " + assetBundleName);
      abm.Delete(assetBundleName);
      StartCoroutine(abm.DownloadScenes(assetBundleName, DownloadedTheme));
   }

   public void	StartThemeDownload(string name)
   {
      isDownloading = true;
      gui.BeganDownload();
      // Single-bundle download whose callback, Downloaded, marks selectedTheme as present.
      StartCoroutine(abm.DownloadScenes(name, Downloaded));
   }

   /// <summary>
   /// On error it stops and leaves the failed theme at the head of the queue, so the next
   /// StartThemeListDownload tries it again. On success it removes the theme and either starts the
   /// next one or finishes.
   /// </summary>
   private void	DownloadedTheme(string error)
   {
      print("DownloadedTheme : " + error);
      print("showThemeAfterDownload : " + showThemeAfterDownload);

      if(!string.IsNullOrEmpty(error))
      {
         isDownloading = false;
         gui.EndedDownload();
         return;
      }

      // The key is built before StartThemeListDownload can overwrite downloadTheme with the next
      // queued theme.
      string versionKey = "Theme" + downloadTheme;
      wantDownloadThemeList.Remove(downloadTheme);

      if(0 < wantDownloadThemeList.Count)
      {
         StartThemeListDownload();
      }
      else
      {
         isDownloading = false;
         gui.EndedDownload();
         // Rescans bundle files so existTheme reflects the finished downloads.
         CheckExist();
         if(showThemeAfterDownload)
         {
            gui.SetMode(MainGUI.GUIMode.THEME);
         }
      }

      // Stores MainGUI's config value for "Theme<n>" as that theme's version; int.Parse throws
      // FormatException if the value is not an integer.
      string serverData = gui.GetConfigData(versionKey);
      if(serverData != null)
      {
         int serverVersion = int.Parse(serverData);
         PlayerPrefs.SetInt(versionKey, serverVersion);
      }
   }

   private int downloadTheme;

   public void PlayBtSound()
   {
      // Plays the AudioSource on this object through the legacy audio shortcut property.
      audio.Play();
   }

   public void ShowMainMenu()
   {
      NGG.DrawTexture(NGGUI.LAYOUT.LayoutCT, new Rect(0, 0, 1280, 800), txMainBg, ratioH, false);
      NGG.DrawTexture(NGGUI.LAYOUT.LayoutRT, new Rect(50, 50, 191, 24), txMainURL, ratioH, false);

      // The sprite is drawn first; the textureless button over the same rect only catches the
      // press.
      sbStart.Draw();
      if(NGG.Button(NGGUI.LAYOUT.LayoutCT, new Rect(0, 480, 208, 226), null, ratioH))
      {
         gui.SetMode(MainGUI.GUIMode.THEME);
         PlayBtSound();
      }


      int bannerPosX = 50;
      if(NGG.Button(NGGUI.LAYOUT.LayoutLT, new Rect(bannerPosX, 560, 242, 85), txButtonOrigin, ratioH))
      {
         // The link comes from MainGUI's config data, with a built-in fallback.
         string url = gui.GetConfigData("URLOriginal");
         if(url.Length == 0)
         {
            url = "https://store.example/apps/original-parking-game";
         }
         if(url != string.Empty)
         {
            print("url = " + url);
            Application.OpenURL(url);
         }
         PlayBtSound();
      }
      if(NGG.Button(NGGUI.LAYOUT.LayoutLT, new Rect(bannerPosX + 156, 642, 242, 85), txButtonEspresso, ratioH))
      {
         string url = gui.GetConfigData("URLLight");
         Application.OpenURL(url);
         PlayBtSound();
      }

      NGG.DrawTextureRatio(NGGUI.LAYOUT.LayoutRT, new Rect(0, 640, 454, 103), txMainButtonBG, false);

      if(NGG.Button(NGGUI.LAYOUT.LayoutRT, new Rect(198, 642, 242, 88), txButtonOption, ratioH))
      {
         gui.SetMode(MainGUI.GUIMode.OPTION);
         PlayBtSound();
      }

      NGG.DrawTextureRatio(NGGUI.LAYOUT.LayoutRT, new Rect(100, 660, 73, 25), txCreditButton, false);
      // A textureless button slightly larger than the credit image makes the tap area bigger.
      if(NGG.Button(NGGUI.LAYOUT.LayoutRT, new Rect(100, 660, 100, 50), null, ratioH))
      {
         gui.SetMode(MainGUI.GUIMode.CREDIT);
      }

      if(NGG.Button(NGGUI.LAYOUT.LayoutRT, new Rect(50, 453, 67, 67), txFacebook, ratioH))
      {
         Application.OpenURL("https://social.example/parking-game");
      }
   }

   public void	ShowDownloadPopup()
   {
      // The popup shows only while the ratio is strictly between 0 and 1. The bar is 395 * ratio
      // design units wide, so 0.5 gives 197.5, and it is placed relative to the popup's top-left
      // corner by adding that corner's position.
      float ratio = abm.GetDownloadRatio();

      if(0 < ratio && ratio < 1)
      {
         Rect commonRect = NGG.Layout(NGGUI.LAYOUT.LayoutCC, NGG.RectByScale(0, 0, 451, 127, ratioH));
         Rect barRect = NGG.Layout(NGGUI.LAYOUT.LayoutLT, NGG.RectByScale(28, 82, 395 * ratio, 19, ratioH));

         NGG.DrawTexture(NGGUI.LAYOUT.LayoutLT, commonRect, txDownloadBG);
         NGG.DrawTexture(NGGUI.LAYOUT.LayoutLT, NGG.RectAdd(barRect, new Rect(commonRect.x, commonRect.y, 0, 0)), txDownloadBar);
      }
   }

   /// <summary>
   /// Builds a bundle name such as "Android_CappuccinoTheme3" for theme 3 on Android; any platform
   /// other than the three checked gets the "PC_" prefix. CheckExist appends ".unity3d" to this
   /// name.
   /// </summary>
   public string	GetThemeName(int themeNumber)
   {
      string platformName = "PC_";
      if(Application.platform == RuntimePlatform.Android)
      {
         platformName = "Android_";
      }
      else if(Application.platform == RuntimePlatform.IPhonePlayer)
      {
         platformName = "iPhone_";
      }
      else if(Application.platform == RuntimePlatform.OSXEditor)
      {
         platformName = "OSX_";
      }

      string name = platformName + "CappuccinoTheme" + themeNumber;

      return name;
   }

   public void Loaded(bool load)
   {
      print("Loaded load = " + load);

      // Forwards selectedStage to any LoadStage method on this object's components; the load flag
      // is only logged.
      SendMessage("LoadStage", selectedStage);
   }

   public void Downloaded(string error)
   {
      if(!string.IsNullOrEmpty(error))
      {
         Debug.Log("Downloaded down = " + error);
         isDownloading = false;
         gui.EndedDownload();
         return;
      }
      // Records the download under selectedTheme, not under a queued theme number.
      PlayerPrefs.SetInt("Theme" + selectedTheme, 1);
      isDownloading = false;
      gui.EndedDownload();

      CheckExist();

      // Only leaves the purchase screen; any other mode is left as it is.
      if(gui.GetMode() == MainGUI.GUIMode.PURCHASE_THEME)
      {
         gui.SetMode(MainGUI.GUIMode.THEME);
      }
   }


   private bool ContainsWantDownloadTheme(int item)
   {
      return wantDownloadThemeList.Contains(item);
   }

   /// <summary>
   /// The title index equals the theme number; themes above themeTitleSize use entry 0.
   /// </summary>
   private Texture	GetThemeTitle(int theme)
   {
      if(theme <= themeTitleSize)
      {
         return txThemeTitle[theme];
      }
      return txThemeTitle[0];
   }

   /// <summary>
   /// Builds arrays of GetMaxStage(theme) entries from global stage numbers, so theme 2 reads
   /// stages 11, 12 and so on, then hands them to SetData.
   /// </summary>
   private void SelectedTheme(int theme)
   {
      GameController gc = GameObject.Find("GameController").GetComponent<GameController>();
      int[] times = new int[gc.GetMaxStage(theme)];
      int[] awards = new int[gc.GetMaxStage(theme)];
      for(int i = 0; i < gc.GetMaxStage(theme); i++)
      {
         // Same formula as GetStageNumber: 10 stage numbers per theme.
         int stageNumber = (theme - 1) * 10 + i + 1;
         times[i] = gc.GetLapTime(stageNumber);
         awards[i] = gc.GetAward(stageNumber);
      }
      SetData(times, awards);
   }

   // 인앱 구매
   private void	SetPurchaseTheme(int themeNumber)
   {
      // The value is saved in PlayerPrefs before the in-memory flag at index themeNumber-1 is set.
      PlayerPrefs.SetInt("PurchaseTheme" + themeNumber, 1);
      purchaseThemes[themeNumber - 1] = true;
   }

   private bool	ExistTheme(int themeNumber)
   {
      if(themeNumber - 1 < 0 || existTheme.Length < themeNumber - 1)
      {
         Debug.LogError("ExistTheme : Not valied value. themeNumber = " + themeNumber);
         return false;
      }

      return true;
   }

   /// <summary>
   /// Ten stages per theme: theme 3, stage 4 gives 24.
   /// </summary>
   private int GetStageNumber(int theme, int stage)
   {
      return (theme - 1) * 10 + stage;
   }

   /// <summary>
   /// Rebuilds existTheme from the AssetBundleManager fetched in Start, so Start must already have
   /// run.
   /// </summary>
   private void CheckExist()
   {
      existTheme = new bool[themeSize];
      for(int i = 0; i < themeSize; i++)
      {
         string name = GetThemeName(i + 1);
         existTheme[i] = abm.ExistFile(name + ".unity3d");
      }
      checkExist = true;
   }

   private bool IsPurchaseTheme(int themeNumber)
   {
      return true;
   }

   /// <summary>
   /// The order matters: gui must be set before LoadTextures, themeSize before the arrays, ratioH
   /// before the sprite rect, and SelectedTheme before any ShowStage call reads the lap data.
   /// </summary>
   void Start()
   {

      gui = GetComponent(typeof(MainGUI)) as MainGUI;
      abm = GetComponent(typeof(AssetBundleManager)) as AssetBundleManager;

      themeSize = RP3D.themeSize;
      themeTitleSize = RP3D.themeTitleSize;
      purchaseThemes = new bool[themeSize];
      purchaseThemes[0] = true;

      ratioH = Screen.height / 800.0f;

      txMainBg = (Texture2D)Resources.Load("mainBg", typeof(Texture2D));
      txMainURL = (Texture2D)Resources.Load("mainURL", typeof(Texture2D));
      txMainButtonBG = (Texture2D)Resources.Load("mainButtonBG", typeof(Texture2D));

      txButtonOption = (Texture2D)Resources.Load("buttonOption", typeof(Texture2D));
      txButtonOrigin = (Texture2D)Resources.Load("buttonOriginal", typeof(Texture2D));
      txButtonEspresso = (Texture2D)Resources.Load("buttonLight", typeof(Texture2D));
      txCreditBG = (Texture2D)Resources.Load("CreditBG", typeof(Texture2D));
      txCreditButton = (Texture2D)Resources.Load("creditButton", typeof(Texture2D));
      txFacebook = (Texture2D)Resources.Load("facebook", typeof(Texture2D));
      txBack = (Texture2D)Resources.Load("back", typeof(Texture2D));

      txStagePreviusDisable = (Texture2D)Resources.Load("stage-pageturn-LeftGrey", typeof(Texture2D));
      txStagePrevius = (Texture2D)Resources.Load("stage-pageturn-Left", typeof(Texture2D));
      txStageNextDisable = (Texture2D)Resources.Load("stage-pageturn-RightGrey", typeof(Texture2D));
      txStageNext = (Texture2D)Resources.Load("stage-pageturn-Right", typeof(Texture2D));
      txDownloadConfirmBG = (Texture2D)Resources.Load("DownloadConfirmBG", typeof(Texture2D));
      txButtonOK = (Texture2D)Resources.Load("ButtonOK", typeof(Texture2D));
      txButtonCancel = (Texture2D)Resources.Load("ButtonCancel", typeof(Texture2D));
      txDownloadBG = (Texture2D)Resources.Load("DownloadPopup", typeof(Texture2D));
      txDownloadBar = (Texture2D)Resources.Load("DownloadBar", typeof(Texture2D));
      txButtonPurchase = (Texture2D)Resources.Load("buttonPurchase", typeof(Texture2D));
      txPurchaseBtPlay = (Texture2D)Resources.Load("PurchaseBtPlay", typeof(Texture2D));
      txButtonDownload = (Texture2D)Resources.Load("buttonDownload", typeof(Texture2D));
      txPurchaseBest = (Texture2D)Resources.Load("PurchaseBest", typeof(Texture2D));
      txStageLapTimeText = (Texture2D)Resources.Load("StageLapTimeText", typeof(Texture2D));
      txStageCommingSoon  = (Texture2D)Resources.Load("stage-comingsoon-new", typeof(Texture2D));
      txStageCommingSoonDate = (Texture2D)Resources.Load("stage-612open", typeof(Texture2D));
      txTimeColon = (Texture2D)Resources.Load("StageLapTimeCol", typeof(Texture2D));
      txThemeBG = (Texture2D)Resources.Load("ThemeBG", typeof(Texture2D));
      txThemeCommingSoon = (Texture2D)Resources.Load("ThemeCommingSoon", typeof(Texture2D));
      txThemeRestore = (Texture2D)Resources.Load("ThemeBtRestore", typeof(Texture2D));
      txThemeRestoreDisable = (Texture2D)Resources.Load("ThemeBtRestoreDisable", typeof(Texture2D));
      txThemeBuy = (Texture2D)Resources.Load("ThemeBtBuy", typeof(Texture2D));
      txThemeUpdateDate = (Texture2D)Resources.Load("ThemeUpdateDate_a", typeof(Texture2D));

      txTrophy = new Texture[4];
      gui.LoadTextures(txTrophy, 4, "trophy_");

      txStageLapTimeNumber = new Texture[10];
      gui.LoadTextures(txStageLapTimeNumber, 10, "StageLapTimeNumber");

      txStageIcon = new Texture[4];
      gui.LoadTextures(txStageIcon, 4, "StageIcon");

      // Eleven entries, so stage digits 1 to 10 index directly.
      txStageNum = new Texture[(10 + 1)];
      gui.LoadTextures(txStageNum, (10 + 1), "");

      txStageMode = new Texture[2];
      gui.LoadTextures(txStageMode, 2, "stagemode");

      txTimeNumber = new Texture[10];
      gui.LoadTextures(txTimeNumber, 10, "num");

      // Indexed by selectedTheme in ShowStage.
      txStageBG = new Texture[(10+1)];
      gui.LoadTextures(txStageBG, 11, "StageBG");

      // The theme number is the index; GetThemeImage returns entry 0 for locked themes.
      txTheme = new Texture[themeSize + 1];// + 0 : theme locked image
      gui.LoadTextures(txTheme, themeSize + 1, "ThemeIcon");

      txPurchaseBG = new Texture[themeSize + 1];// + 0 : theme locked image
      gui.LoadTextures(txPurchaseBG, themeSize + 1, "PurchaseBG");

      txThemeTitle = new Texture[themeTitleSize + 1];
      gui.LoadTextures(txThemeTitle, themeTitleSize + 1, "ThemeTitle");

      txThemePage = new Texture[2];
      gui.LoadTextures(txThemePage, 2, "ThemePage");

      // Computed once with ratioH, so it lines up with the start button rect used in ShowMainMenu.
      Rect rect = NGG.Layout(NGGUI.LAYOUT.LayoutCT, NGG.RectByScale(0, 480, 208, 226, ratioH));
      sbStart = new Sprite("bttn-startN_{0:00000}", 44, rect, 30);
      sbStart.Show(true);

      // Uses the static selectedTheme, so the last chosen theme's stage data is loaded again here.
      SelectedTheme(selectedTheme);

      if(!checkExist)
      {
         CheckExist();
      }
   }


   void Update()
   {
      const float speed = 40;
      carPosX += Time.deltaTime * speed;
      if(1280 < carPosX)
      {
         carPosX = -50;
      }

      creditTime += Time.deltaTime;
      // Subtracting keeps the remainder: with delay = 1, a value of 2.03 wraps to 0.03.
      if(delay * 2 < creditTime)
      {
         creditTime = creditTime - delay * 2;
      }

      sbStart.Update(Time.deltaTime);
   }

   /// <summary>
   /// Entry 0 is the locked image. An index outside the array logs an error and returns null, so
   /// the button is drawn without a texture.
   /// </summary>
   Texture	GetThemeImage(int themeNumber, bool unlock)
   {
      int index = themeNumber;
      if(index < 0 || txTheme.Length <= index)
      {
         Debug.LogError("Not valid value. index = " + index + " (0-" + (txTheme.Length - 1) + ")");
         return null;
      }
      if(unlock)
      {
         return txTheme[index];
      }
      return txTheme[0];
   }

   /// <summary>
   /// Routes debug text according to showDebugDevice.
   /// </summary>
   public void DebugPrint(string text)
   {
      if(showDebugDevice)
      {
         gui.DebugPrint(text);
      }
      else
      {
         print(text);
      }
   }
}
