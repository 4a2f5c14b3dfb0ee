/*
 * Draws an in-game heads-up display with immediate-mode GUI (timer, steering wheel, pedals, gear,
 * booster count, lives, pause menu and result screen) and turns touch and mouse input into
 * SendMessage calls such as SetDownAcc, SetAngleHandler and SetGearD on the same GameObject. Start
 * loads textures and calls UpdateRect, which fills the screen rects that both drawing and
 * hit-testing share. Finger ids saved at touch begin route later move and end events back to the
 * control they started on. Update returns the released wheel toward zero and advances the booster
 * sprite and the message timer.
 */
using UnityEngine;
using NG;
public class GUIGame : MonoBehaviour {
	private const float menuInterval = 105f;
	private const int lifeInterval = 90;
	/// <summary>
	/// Used both as the wheel's return speed in degrees per second and as the upper clamp for the
	/// wheel angle.
	/// </summary>
	private const float speedHandler = 360f;
	
	private MainGUI gui;
	public GUIStyle gs;
	Texture txTimeBG;
	Texture txSlash;
	Texture[] txTutorial;
	Texture[] txStepNumber;
	Texture[] txCountDown;
	/// <summary>
	/// True while the gear is D, false while it is R; ChangeGear keeps this and rtGearStick in
	/// step.
	/// </summary>
	private bool gearD = true;
	private bool showMenu = false;
	/// <summary>
	/// Wheel rotation in degrees, kept between -360 and 360 by TouchMoved.
	/// </summary>
	private float angleHandler = 0f;
	private bool downHandler = false;
	/// <summary>
	/// Last wheel touch position, so TouchMoved can measure the angle swept since the previous
	/// event.
	/// </summary>
	private Vector3	oldMousePos;
	private NGGTime nggTimePlay;
	private bool enable = true;
	
	private float accMoveTime;
	
	private NGGTime nggTimeResult;

	Texture[] txAward;
	Texture[] txTrophyBig;
	Texture txResultTimer;
	
	private bool showGameMessage = false;
	private float gameMessageTime;
	/// <summary>
	/// Screen height divided by 800, the scale applied to layout coordinates authored for an
	/// 800-pixel-tall screen; a 1600-pixel screen gives 2.
	/// </summary>
	private float ratioH;
	
	private float handlerLength = 300f;
	
	bool handlerLeft = true;
	
	Rect rtAcc;
	Rect rtAccCheck;
	Rect rtAccBooster;
	Rect rtBreak;
	Rect rtBreakCheck;
	Rect rtHandler;
	Rect rtBtMenuOrigin;
	
	Rect rtGearBG;
	Rect rtGearDStick;
	Rect rtGearRStick;
	Rect rtGearStick;
	Rect rtGearD;
	Rect rtGearR;
	
	Rect rtRotation;
	
	/// <summary>
	/// Finger ids that own each control; -1 means no finger holds it.
	/// </summary>
	int accID = -1;
	int breakID = -1;
	int handlerID = -1;
	int panID = -1;
	
	NGGUI.LAYOUT layoutHandler = NGGUI.LAYOUT.LayoutRB;
	NGGUI.LAYOUT layoutAcc = NGGUI.LAYOUT.LayoutLB;
	
	Texture txIconBooster;
	Texture txBoosterX;
	Texture[] txBoosterNums;
	int boosterCount = 0;

	float accStartY;
		
	Sprite spriteBooster;
	
	Texture txAcc;
	Texture txBreak;
	Texture txGearD;
	Texture txGearR;
	Texture txGearStick;
	Texture txLife;
	Texture txHandle;
	Texture txResume;
	Texture txbtMenu;
	Texture txRestart;
	Texture txGoMenu;
	Texture txOption;
	Texture txGameMessageParking;
	Texture txResultBG;
	Texture txFailedRetry;
	Texture txNewRecord;
	Texture txSuccessNext;
	
	public void ChangeBoosterCount(int count) {
		// The booster sprite is shown or hidden only when the count moves between zero and
		// positive, so changes such as 2 to 3 leave it alone.
		if(boosterCount == 0 && count > 0) {
			spriteBooster.Show(true);
		} else if(boosterCount > 0 && count <= 0) {
			spriteBooster.Show(false);
		}	
		boosterCount = count;
	}
	
	public void DrawReady(int index) {
		if(index > txCountDown.Length) {
			Debug.LogError("DrawReady : Not valid value. index = " + index);
		}
		NGG.DrawTexture(NGGUI.LAYOUT.LayoutCC, new Rect(0, -64,195, 210), txCountDown[index]);
	}
	
	public void ShowSuccess(int time, int award, bool bNewRecord) {
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), txResultBG);
		
		DrawAward(award, bNewRecord);
		
		NGG.DrawTexture(NGGUI.LAYOUT.LayoutCT,new Rect(-67,458,33,38), txResultTimer, ratioH, false);
		nggTimeResult.Draw(NGGUI.LAYOUT.LayoutCT, new Rect(-37,462,28,33), time);
		if(award == 0) {
			if(NGG.Button(NGGUI.LAYOUT.LayoutCT, new Rect(0,575,283,84), txFailedRetry, ratioH)) {
				SendMessage("Retry");
			}
		} else {
			NGG.DrawTexture(NGGUI.LAYOUT.LayoutCT,new Rect(0,575,324,77), txSuccessNext, ratioH, false);
			if(NGG.Button(NGGUI.LAYOUT.LayoutCT, new Rect(-82,575,165,77), null, ratioH)) {
				SendMessage("Retry");
			}
			if(NGG.Button(NGGUI.LAYOUT.LayoutCT, new Rect(81,575,159,77), null, ratioH)) {
				SendMessage("NextLevel");
			}
		}
	}
	
	public void ShowGameMessage(float time) {
		gameMessageTime = time;
		showGameMessage = true;
	}
	
	public void Enable(bool enable) {
		this.enable = enable;
	}
	/// <summary>
	/// Recomputes every control rect from ratioH and the Option.Handler preference, so it must be
	/// rerun after either changes; Start calls it before the booster sprite is built from
	/// rtAccBooster.
	/// </summary>
	public void UpdateRect() {
		
		handlerLeft = MainGUI.Int2Bool(PlayerPrefs.GetInt("Option.Handler"));
		layoutHandler = NGGUI.LAYOUT.LayoutRB;
		layoutAcc = NGGUI.LAYOUT.LayoutLB;
		
		// With the wheel on the left, the pedals and gear move to the right corner.
		if(handlerLeft) {
			layoutHandler = NGGUI.LAYOUT.LayoutLB;
			layoutAcc = NGGUI.LAYOUT.LayoutRB;
		}
		
		// The pedal area is laid out once in the chosen corner, and the accelerator, brake and
		// booster rects below are offsets from its top-left point.
		Rect btAcc = NGG.Layout(layoutAcc, NGG.RectByScale(40,10,260,244, ratioH));
		
		Rect rtAccOrigin = NGG.RectByScale(183,0,77,217,ratioH);
		// The Check rects are wider than the drawn pedals and serve as the touch targets.
		Rect rtAccCheckOrigin = NGG.RectByScale(140,0,160,217,ratioH);
		
		Rect rtBreakOrigin = NGG.RectByScale(0, 85, 105, 79, ratioH);
		Rect rtBreakCheckOrigin = NGG.RectByScale(-10, 0, 125, 217, ratioH);
		
		Rect rtAccBoosterSrc = NGG.RectByScale(200,-20,45,192,ratioH);
		{
			rtAcc = NGG.Layout(NGGUI.LAYOUT.LayoutLT, NGG.RectAdd(rtAccOrigin, new Rect(btAcc.x, btAcc.y, 0, 0)));
			rtAccCheck = NGG.Layout(NGGUI.LAYOUT.LayoutLT, NGG.RectAdd(rtAccCheckOrigin, new Rect(btAcc.x, btAcc.y, 0, 0)));
			rtAccBooster = NGG.Layout(NGGUI.LAYOUT.LayoutLT, NGG.RectAdd(rtAccBoosterSrc, new Rect(btAcc.x, btAcc.y, 0, 0)));
			
			rtBreak = NGG.Layout(NGGUI.LAYOUT.LayoutLT, NGG.RectAdd(rtBreakOrigin, new Rect(btAcc.x, btAcc.y, 0, 0)));
			rtBreakCheck = NGG.Layout(NGGUI.LAYOUT.LayoutLT, NGG.RectAdd(rtBreakCheckOrigin, new Rect(btAcc.x, btAcc.y, 0, 0)));
			
			rtHandler = NGG.Layout(layoutHandler , NGG.RectByScale(46,50,286,286, ratioH));
			rtBtMenuOrigin = new Rect(40,24,93,95);
			
			rtRotation = NGG.Layout(NGGUI.LAYOUT.LayoutCC, NGG.RectByScale(0,100,250,250, ratioH));
		}
		
		{
			Rect rtGearBGSrc = new Rect(40,324,150,214);
			Rect rtGearDSrc = NGG.RectByScale(86,110,67,75, ratioH);
			Rect rtGearRSrc = NGG.RectByScale(86,30,67,75, ratioH);
			
			
			rtGearBG = NGG.Layout(layoutAcc, NGG.RectByScale(rtGearBGSrc.x, rtGearBGSrc.y, rtGearBGSrc.width, rtGearBGSrc.height, ratioH));
			rtGearRStick = NGG.Layout(NGGUI.LAYOUT.LayoutLT, new Rect(rtGearBG.x + rtGearRSrc.x, rtGearBG.y + rtGearRSrc.y, rtGearRSrc.width, rtGearRSrc.height));
			rtGearDStick = NGG.Layout(NGGUI.LAYOUT.LayoutLT, new Rect(rtGearBG.x + rtGearDSrc.x, rtGearBG.y + rtGearDSrc.y, rtGearDSrc.width, rtGearDSrc.height));
			// The stick starts in the D position; ChangeGear swaps it afterwards.
			rtGearStick = rtGearDStick;
		}
	}
	
	public bool GetGear() {
		return gearD;
	}
	
	public void Restart() {
		showMenu = false;
		angleHandler = 0f;
		boosterCount = 0;
		ChangeGear(true);
	}
	
	/// <summary>
	/// Forgets which fingers hold the pedals and wheel, and clearing downHandler lets Update start
	/// returning the wheel to zero.
	/// </summary>
	public void Stop() {
		accID = -1;
		breakID = -1;
		handlerID = -1;
		downHandler = false;
	}
	
	
	public void ShowGame(int time, int lifeCount) {
		Rect rtTimeBGOrigin = new Rect(40, 27, 329, 88);
		
		NGG.DrawTexture(NGGUI.LAYOUT.LayoutLT, rtTimeBGOrigin, txTimeBG, ratioH, false);
		
		nggTimePlay.Draw(NGGUI.LAYOUT.LayoutLT, new Rect(114,48,37,47), time);	

		
		// The wheel is rotated about its own center and the rotation is undone right after, so
		// later draws are not rotated.
		Vector2 pivot = new Vector2(rtHandler.x + rtHandler.width/2, rtHandler.y + rtHandler.height/2);
		GUIUtility.RotateAroundPivot (angleHandler, pivot);
		GUI.DrawTexture(rtHandler, txHandle);
		GUIUtility.RotateAroundPivot (-angleHandler, pivot);
		
		Rect rtIconBooster = NGG.RectByScale(40,128, 95,97, ratioH);
		Rect rtBoosterX = NGG.RectByScale(138,158,44,43, ratioH);
		Rect rtBoosterNum = NGG.RectByScale(176,142,54,68, ratioH);
			
		GUI.DrawTexture(rtIconBooster, txIconBooster);
		GUI.DrawTexture(rtBoosterX, txBoosterX);
		// boosterCount indexes the ten digit textures, so it has to stay between 0 and 9 here.
		GUI.DrawTexture(rtBoosterNum, txBoosterNums[boosterCount]);
		
		GUI.DrawTexture(rtAcc, txAcc);
		GUI.DrawTexture(rtBreak, txBreak);	
		
		if(boosterCount > 0) {
			spriteBooster.Draw(rtAccBooster);
		}
		
		Texture gear;
		if(gearD) gear = txGearD;
		else gear = txGearR;
		
		GUI.DrawTexture(rtGearBG, gear);
		GUI.DrawTexture(rtGearStick, txGearStick);
		
		
		// Each life icon is shifted 90 unscaled units to the right of the previous one.
		for(int i=0; i<lifeCount; ++i) {
			Rect rtLifeSrc = new Rect(376, 34, 82, 78);
			NGG.DrawTexture(NGGUI.LAYOUT.LayoutLT, NGG.RectAdd(rtLifeSrc, new Rect(i*lifeInterval, 0, 0, 0)), 
				txLife, ratioH, false);
		}
		
		
		// Opening the menu sets Time.timeScale to 0, which also zeroes Time.deltaTime, so Update's
		// wheel return and message countdown stop until Resume sets it back to 1.
		if(showMenu) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), txResultBG);
			
			
			if(NGG.Button(NGGUI.LAYOUT.LayoutRT,rtBtMenuOrigin, txResume,ratioH)) {
				showMenu = false;
				Time.timeScale = 1;
			}
			
			// The four menu buttons sit 105 unscaled units apart to the right of rtBtMenuOrigin.
			if(NGG.Button(NGGUI.LAYOUT.LayoutRT,NGG.RectAdd(rtBtMenuOrigin, new Rect(menuInterval,0,0,0)), txGoMenu, ratioH)) {
				SendMessage("LoadStage", -1);
			}
			
			if(NGG.Button(NGGUI.LAYOUT.LayoutRT, NGG.RectAdd(rtBtMenuOrigin, new Rect(210,0,0,0)), txRestart, ratioH)) {
				SendMessage("Retry");
			}
			
			if(NGG.Button(NGGUI.LAYOUT.LayoutRT,NGG.RectAdd(rtBtMenuOrigin, new Rect(315,0,0,0)), txOption, ratioH)) {
				SendMessage("SetMode", MainGUI.GUIMode.OPTION);
			}
		} else if(gui.GetMode() == MainGUI.GUIMode.POPUP_SUCCESS) {
			NGG.DrawTexture(NGGUI.LAYOUT.LayoutRT,rtBtMenuOrigin, txbtMenu, ratioH, false);
		} else {
		
			if(NGG.Button(NGGUI.LAYOUT.LayoutRT, rtBtMenuOrigin, txbtMenu, ratioH)) {
				showMenu = true;
				Time.timeScale = 0;
			}
		}
		
		if(showGameMessage) {
			NGG.DrawTexture(NGGUI.LAYOUT.LayoutCC, new Rect(0,-152, 224, 235), txGameMessageParking, ratioH, false);
		}
	}
	
	/// <summary>
	/// Each touch's y is flipped because touch positions start at the bottom-left while GUI rects
	/// start at the top-left; only Began, Moved and Ended phases are dispatched.
	/// </summary>
	public void ProcessInput() {
		if(Input.touchCount <= 0) return;
		if(enable == false) return;
		
		for(int i=0; i<Input.touchCount; ++i) {
			Touch touch = Input.GetTouch(i);
			Vector2 position = new Vector2(touch.position.x, Screen.height - touch.position.y);
		    if(touch.phase==TouchPhase.Ended) {
				TouchEnded(position, touch.fingerId);
			}
			else if(touch.phase==TouchPhase.Began) {
				TouchBegan(position, touch.fingerId);
			}
			else if(touch.phase == TouchPhase.Moved) {
				TouchMoved(position, touch.fingerId);
			}
		}
	}
	
	/// <summary>
	/// Reads Event.current, which Unity sets only while GUI events are being processed. Mouse down
	/// passes id -1 while drag and up pass -2, and the -2 id makes TouchMoved and TouchEnded match
	/// controls by position rather than by a stored finger id.
	/// </summary>
	public void ProcessMouseInput() {
		if(!Event.current.isMouse) return;
		if(enable == false) return;
		
		Vector2 position = Event.current.mousePosition;
		
		if(Event.current.type == EventType.MouseDown) {
			TouchBegan(position, -1);
		} else if(Event.current.type == EventType.MouseDrag) {
			TouchMoved(position, -2);
		} else if(Event.current.type == EventType.MouseUp) {
			TouchEnded(position, -2);
		}	
	}
	
	
	/// <summary>
	/// Passes false unless a caller gives a value; the shown caller never does.
	/// </summary>
	private void UseBooster(bool use = false) {
		GameController gc = GetComponent<GameController>();
		gc.UseBooster(use);
	}
	
	/// <summary>
	/// Each award from 0 to 3 has its own title rect, and the trophy is drawn for any award in that
	/// range.
	/// </summary>
	private void DrawAward(int award, bool bNewRecord) {
		if(award == 1) {
			NGG.DrawTexture(NGGUI.LAYOUT.LayoutCT,new Rect(0,126,321,95), txAward[award], ratioH, false);
		} else if(award == 2) {
			NGG.DrawTexture(NGGUI.LAYOUT.LayoutCT,new Rect(7,144,445,97), txAward[award], ratioH, false);
		} else if(award == 3) {
			NGG.DrawTexture(NGGUI.LAYOUT.LayoutCT,new Rect(0,126,399,110), txAward[award], ratioH, false);
		} else if(award == 0) {
			NGG.DrawTexture(NGGUI.LAYOUT.LayoutCT,new Rect(0, 126, 293,84), txAward[award], ratioH, false);
		}
		
		if(0 <= award && award < 4) {
			NGG.DrawTexture(NGGUI.LAYOUT.LayoutCT,new Rect(0,214,297,353), txTrophyBig[award], ratioH, false);
		}
		
		if(bNewRecord) {
			NGG.DrawTexture(NGGUI.LAYOUT.LayoutCT,new Rect(1,500,256,64), txNewRecord, ratioH, false);
		}
		
	}
	
	void Start() {
		gui = GetComponent(typeof(MainGUI)) as MainGUI;
		
		// Computed here before UpdateRect so the rects use the current screen height.
		ratioH = Screen.height/800f;
		
		nggTimeResult = new NGGTime("ResultLTNum", 
			               new NGSize(18, 33), new NGSize(6, 23), new Rect(-6,8,14, 23), true);	
		
		nggTimePlay = new NGGTime("PlayTimeNumber", 
			               new NGSize(30, 47), new NGSize(11, 33), new Rect(-2,10,19, 33),true);	
		
		UpdateRect();
		
		
		txbtMenu = (Texture2D)Resources.Load("PlayBtMenu",typeof(Texture2D));
		
		txResume = (Texture2D)Resources.Load("PlayBtResume",typeof(Texture2D));
		
		txRestart = (Texture2D)Resources.Load("PlayBtRestart",typeof(Texture2D));
		
		txGoMenu = (Texture2D)Resources.Load("PlayBtStage",typeof(Texture2D));
		
		txOption = (Texture2D)Resources.Load("PlayBtOption",typeof(Texture2D));		
		
		txTimeBG = (Texture2D)Resources.Load("PlayTimeBG",typeof(Texture2D));	
		
		txIconBooster = (Texture2D)Resources.Load("PlayIconBooster",typeof(Texture2D));	
		
		
		txBoosterX = (Texture2D)Resources.Load("PlayBoosterX",typeof(Texture2D));	
		
		txBoosterNums = new Texture[10];
		gui.LoadTextures(txBoosterNums, 10, "PlayBoosterNum");
				
		// Needs rtAccBooster, so it must come after UpdateRect.
		spriteBooster = new Sprite("PlayAccBooster_{0:00}", 18, rtAccBooster, 20f);
		
		txAcc = (Texture2D)Resources.Load("PlayAcc",typeof(Texture2D));	
		
		txBreak = (Texture2D)Resources.Load("PlayBreak",typeof(Texture2D));	
		
		txGearD = (Texture2D)Resources.Load("PlayGearD",typeof(Texture2D));	
		
		txGearR = (Texture2D)Resources.Load("PlayGearR",typeof(Texture2D));	
		
		txGearStick = (Texture2D)Resources.Load("PlayGearStick",typeof(Texture2D));	
	
		txHandle = (Texture2D)Resources.Load("PlayHandler",typeof(Texture2D));	
		
		txLife = (Texture2D)Resources.Load("PlayLife",typeof(Texture2D));	
		
		txResultBG = (Texture2D)Resources.Load("ResultBG",typeof(Texture2D));	
		
		txFailedRetry = (Texture2D)Resources.Load("ResultRetry", typeof(Texture2D));

		txNewRecord = (Texture2D)Resources.Load("ResultBestLT", typeof(Texture2D));	

		txSuccessNext = (Texture2D)Resources.Load("ResultSuccessNext",typeof(Texture2D));	
		
		txResultTimer = (Texture2D)Resources.Load("ResultTimer",typeof(Texture2D));	
	
		txTrophyBig = new Texture[4];
		gui.LoadTextures(txTrophyBig, 4, "ResultAward");
		
		
		txAward = new Texture[4];
		gui.LoadTextures(txAward, 4, "ResultTitle");		
			
		txCountDown = new Texture[3];
		gui.LoadTextures(txCountDown, 3, "Count");		
		
		txGameMessageParking = (Texture2D)Resources.Load("warnningParking", typeof(Texture2D));
		
		txSlash = (Texture2D)Resources.Load("slash",typeof(Texture2D));
		
		txTutorial = new Texture[6];
		gui.LoadTextures(txTutorial, 6, "tutorial");
		
	}
	
	void Update () {
		// Refreshed every frame, but the control rects are only rebuilt when UpdateRect runs.
		ratioH = Screen.height/800f;
		
		if(showGameMessage) {
			gameMessageTime -= Time.deltaTime;
			if(gameMessageTime < 0) {
				showGameMessage = false;
			}
		}
		
		// When no finger holds the wheel, the angle moves toward zero at 360 degrees per second
		// and snaps to zero if the step would cross it; from 10 degrees with a 0.05 s frame, 10 -
		// 18 = -8 changes sign, so the angle becomes 0.
		if(downHandler == false && angleHandler != 0) {
			float resultAngle = angleHandler - Mathf.Sign(angleHandler) * speedHandler * Time.deltaTime;
			if(Mathf.Sign(angleHandler) != Mathf.Sign(resultAngle)) {
				angleHandler = 0;
			} else {
				angleHandler = resultAngle;	
			}
			
			SendMessage("SetAngleHandler", angleHandler);
		}
		spriteBooster.Update(Time.deltaTime);
	}
	/// <summary>
	/// Controls are tested in fixed order (accelerator area, brake area, within 300 scaled pixels
	/// of the wheel center, then the camera pan area), so where regions overlap the earlier one
	/// takes the touch. Camera panning needs a SmoothFollow component on the object named Main
	/// Camera.
	/// </summary>
	private void TouchBegan(Vector2 position, int id=-1) {
		SmoothFollow sf = (SmoothFollow)GameObject.Find("Main Camera").GetComponent(typeof(SmoothFollow));
		if(rtAccCheck.Contains(position)) {
			SendMessage("SetDownAcc", true);	
			accID = id;
			// The start height is kept so TouchEnded can tell an upward swipe off the pedal.
			accStartY = position.y;
		} else if(rtBreakCheck.Contains(position)) {
			SendMessage("SetDownBreak", true);
			breakID = id;
		} else if(CalcDistFromHandler(position) < handlerLength*ratioH) {
			oldMousePos = new Vector3(position.x, position.y, 0);
			SendMessage("SetDownHandler", true);	
			downHandler = true;
			handlerID = id;
		} else if(rtRotation.Contains(position) && sf != null) {
			sf.DragStart(position);
			panID = id;
		}
	}
	
	private void TouchMoved(Vector2 position, int id = -2) {
		SmoothFollow sf = (SmoothFollow)GameObject.Find("Main Camera").GetComponent(typeof(SmoothFollow));
		
		// The angle between the previous and current directions from the wheel center comes from
		// the arccosine of their dot product, and its sign from the cross product's z component,
		// so clockwise and counter-clockwise drags add opposite amounts.
		if(id == handlerID || (id == -2 && CalcDistFromHandler(position) < handlerLength*ratioH)) {
			
			Vector3 handlerCenter = new Vector3(rtHandler.x + rtHandler.width/2, rtHandler.y + rtHandler.height/2, 0);
			Vector3 oldDir = oldMousePos - handlerCenter;
			Vector3 newDir = new Vector3(position.x, position.y) - handlerCenter;
			
			oldDir.Normalize();
			newDir.Normalize();
			
			Vector3 cross = Vector3.Cross(newDir, oldDir);
			float dot = Vector3.Dot(oldDir, newDir);
			float angle = Mathf.Acos(dot)*Mathf.Sign(-cross.z);
			
			// Acos gives NaN when rounding pushes the dot product just past 1 or -1, which would
			// otherwise poison angleHandler.
			if(float.IsNaN(angle)) {
				angle = 0;
			}
			
			// Converts radians to degrees before adding.
			angleHandler += angle * 180.0f/3.14f;
			angleHandler = Mathf.Min(Mathf.Max(angleHandler, -360f), speedHandler);
			
			SendMessage("SetAngleHandler", angleHandler);
			
			oldMousePos = position;
			
		} else if(id == panID || (id == -2 && rtRotation.Contains(position))) {
			if(sf != null) {
				SendMessage("MsgDrag", position);
			}
		} else if(id == accID || (id == -2 && rtAcc.Contains(position))) {
			// Records when the accelerator finger last moved, for the swipe check in TouchEnded.
			accMoveTime = Time.fixedTime;
		}
	}
	
	private void TouchEnded(Vector2 position, int id = -2) {
		SmoothFollow sf = (SmoothFollow)GameObject.Find("Main Camera").GetComponent(typeof(SmoothFollow));
		// In NORMAL mode any release also skips the intro camera.
		if(gui.GetMode() == MainGUI.GUIMode.NORMAL) {
			GameController gc = GetComponent(typeof(GameController)) as GameController;
			gc.SkipIntroCamera();
		}
		
		if(id == accID || (id == -2 && rtAccCheck.Contains(position))) {
			SendMessage("SetDownAcc", false);
			accID = -1;
			
			// A booster fires when the finger lifts within 0.1 s of its last move and ends more
			// than 70 scaled pixels above where it began; with ratioH 1, a start at y 600 and
			// release at 520 passes, because 520 < 530.
			if(Time.fixedTime - accMoveTime < 0.1f && position.y < accStartY - 70 * ratioH) {
				UseBooster();
			}
		} else if(id == breakID || (id == -2 && rtBreakCheck.Contains(position))) {
			SendMessage("SetDownBreak", false);
			breakID = -1;
		} else if(id == handlerID || (id == -2 && CalcDistFromHandler(position) < handlerLength*ratioH)) {
			SendMessage("SetDownHandler", false);
			handlerID = -1;
			downHandler = false;
		} else if(id == panID || (id == -2 && rtRotation.Contains(position))){
			if(sf != null) {
				sf.DragEnd();
			}
			panID = -1;
		} else if(rtGearBG.Contains(position)) {
			if(gearD) {
				ChangeGear(false);
			} else {
				ChangeGear(true);
			}
		} 
	}
	/// <summary>
	/// Keeps the stick rect, the gearD flag and the receivers of SetGearD in agreement.
	/// </summary>
	private void ChangeGear(bool bGearD) {
		if(bGearD) {
			rtGearStick = rtGearDStick;
		} else {
			rtGearStick = rtGearRStick;
		}
		gearD = bGearD;
		SendMessage("SetGearD", bGearD);
	}
	
	private float CalcDistFromHandler(Vector2 position) {
		Vector2 handlerCenter = new Vector2(rtHandler.x + rtHandler.width/2, rtHandler.y + rtHandler.height/2);	
		Vector2 d = position - handlerCenter;
		// The magnitude is already non-negative, so this is the plain distance in GUI pixels.
		float dist = Mathf.Abs(d.magnitude);
		
		return dist;
	}
	
	/// <summary>
	/// Draws "step / totalStep" from the step number textures, with step and totalStep used as
	/// indices into txStepNumber.
	/// </summary>
	private void ShowStep(int step, int totalStep) {
		NGG.DrawTexture(NGGUI.LAYOUT.LayoutLT,new Rect(80,140,91,68), txStepNumber[step], ratioH, false);
		NGG.DrawTexture(NGGUI.LAYOUT.LayoutLT,new Rect(170,140,47,68),txSlash, ratioH, false);
		NGG.DrawTexture(NGGUI.LAYOUT.LayoutLT,new Rect(220,140,91,68), txStepNumber[totalStep], ratioH, false);
	}
			
}
