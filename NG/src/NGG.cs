/*
 * Wraps NGGUI's layout for Unity's GUI. A rect given in design units is scaled, placed against the
 * screen's pixel size by a LAYOUT anchor, then drawn or used as a borderless button. The Ratio
 * variants use one static ratio shared by every caller, which is 1 until SetRatio changes it.
 */
using UnityEngine;
using NG;

public class NGG : NGGUI
{
	static float ratio = 1;

	public static void SetRatio(float r)
	{
		ratio = r;
	}

	// Lays the rect out against the screen's size.
	public static Rect Layout(LAYOUT layout, Rect rect)
	{
		NGRect r = Layout(layout, new NGRect(rect.x, rect.y, rect.width, rect.height), new NGSize(Screen.width, Screen.height));
		return new Rect(r.x, r.y, r.width, r.height);
	}

	/// <summary>
	/// Every field is multiplied, so (10, 20, 30, 40) at ratio 2 becomes (20, 40, 60, 80).
	/// </summary>
	public static Rect RectByScale(float x, float y, float width, float height, float ratio)
	{
		return new Rect(x * ratio, y * ratio, width * ratio, height * ratio);
	}

	public static Rect RectAdd(Rect a, Rect b)
	{
		return new Rect(a.x + b.x, a.y + b.y, a.width + b.width, a.height + b.height);
	}

	public static void DrawTexture(LAYOUT layout, Rect rect, Texture texture, float ratio = 1, bool debug = false)
	{
		Rect rt = Layout(layout, RectByScale(rect.x, rect.y, rect.width, rect.height, ratio));
		if (debug)
			Debug.Log("rect = " + rt);
		if (texture)
			GUI.DrawTexture(rt, texture);
	}

	public static void DrawTextureRatio(LAYOUT layout, Rect rect, Texture texture, bool debug = false)
	{
		DrawTexture(layout, rect, texture, ratio, debug);
	}

	// A null texture is an invisible hit area.
	public static bool Button(LAYOUT layout, Rect rect, Texture texture, float ratio = 1)
	{
		Rect rt = Layout(layout, RectByScale(rect.x, rect.y, rect.width, rect.height, ratio));
		if (texture)
			GUI.DrawTexture(rt, texture);
		return GUI.Button(rt, GUIContent.none, GUIStyle.none);
	}

	public static bool ButtonRatio(LAYOUT layout, Rect rect, Texture texture)
	{
		return Button(layout, rect, texture, ratio);
	}
}
