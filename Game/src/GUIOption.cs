/*
 * Draws the option screen and, when a value button is pressed, flips that setting in PlayerPrefs.
 * Each call reads every value again, so the screen always shows what is stored. Each flip also
 * takes effect at once: music through SoundController, sound effects on each Sound object, and the
 * wheel's side by asking GUIGame, where present, to update its rects. Start loads the textures and
 * finds MainGUI, and the Back button hands control to MainGUI.
 */
using UnityEngine;

/// <summary>
/// The option screen: music, sound effects and the wheel's side, kept in PlayerPrefs.
/// </summary>
public class GUIOption : MonoBehaviour
{
	MainGUI gui;

	Texture txBG;
	Texture txBGM;
	Texture txSound;
	Texture txHandler;
	Texture txOn;
	Texture txOff;
	Texture txLeft;
	Texture txRight;
	Texture txBack;

	public void Draw()
	{
		NGG.DrawTextureRatio(NGG.LAYOUT.LayoutCC, new Rect(0, 0, 800, 500), txBG);

		bool bgm = MainGUI.Int2Bool(PlayerPrefs.GetInt("Option.BGM"));
		if (DrawOption(-120, txBGM, bgm ? txOn : txOff))
		{
			PlayerPrefs.SetInt("Option.BGM", MainGUI.Bool2Int(!bgm));
			GetComponent<SoundController>().PlayBGM(!bgm);
		}

		bool sound = MainGUI.Int2Bool(PlayerPrefs.GetInt("Option.Sound"));
		if (DrawOption(0, txSound, sound ? txOn : txOff))
		{
			PlayerPrefs.SetInt("Option.Sound", MainGUI.Bool2Int(!sound));
			foreach (Sound s in FindObjectsOfType<Sound>())
				s.Enable(!sound);
		}

		bool left = MainGUI.Int2Bool(PlayerPrefs.GetInt("Option.Handler"));
		if (DrawOption(120, txHandler, left ? txLeft : txRight))
		{
			PlayerPrefs.SetInt("Option.Handler", MainGUI.Bool2Int(!left));
			GUIGame guiGame = GetComponent<GUIGame>();
			if (guiGame)
				guiGame.UpdateRect();
		}

		if (NGG.ButtonRatio(NGG.LAYOUT.LayoutCT, new Rect(-500, 690, 91, 91), txBack))
			gui.GUIOption_Cancel();
	}

	/// <summary>
	/// The name and its value button sit on row y around the screen's centre, with the name at x
	/// -150 and the button at 150, scaled by NGG's shared ratio; a true result means the value was
	/// clicked.
	/// </summary>
	bool DrawOption(float y, Texture txName, Texture txValue)
	{
		NGG.DrawTextureRatio(NGG.LAYOUT.LayoutCC, new Rect(-150, y, 300, 80), txName);
		return NGG.ButtonRatio(NGG.LAYOUT.LayoutCC, new Rect(150, y, 200, 80), txValue);
	}

	void Start()
	{
		gui = GetComponent<MainGUI>();

		txBG = (Texture2D)Resources.Load("OptionBG", typeof(Texture2D));
		txBGM = (Texture2D)Resources.Load("OptionBGM", typeof(Texture2D));
		txSound = (Texture2D)Resources.Load("OptionSound", typeof(Texture2D));
		txHandler = (Texture2D)Resources.Load("OptionHandler", typeof(Texture2D));
		txOn = (Texture2D)Resources.Load("OptionOn", typeof(Texture2D));
		txOff = (Texture2D)Resources.Load("OptionOff", typeof(Texture2D));
		txLeft = (Texture2D)Resources.Load("OptionLeft", typeof(Texture2D));
		txRight = (Texture2D)Resources.Load("OptionRight", typeof(Texture2D));
		txBack = (Texture2D)Resources.Load("back", typeof(Texture2D));
	}
}
