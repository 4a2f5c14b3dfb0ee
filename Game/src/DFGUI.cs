/*
 * Static helpers that map GUI laid out for a reference resolution (1424x800 until Init replaces
 * it) onto the real screen, and place a child rect inside a parent rect by one of nine anchors.
 * Init must run before ToReal, ToAbsolute or mat are used, because it fills scale from the current
 * Screen size. Until then scale is (1,1,1) and both conversions return their input unchanged. Init
 * fits one chosen axis and reuses that factor for the other, so proportions are kept; ratioScreen
 * holds the separate per-axis factors.
 */
using UnityEngine;

public class DFGUI
{
	public static Vector2 	resolution = new Vector2(1424, 800);
	public static Vector2	ratioScreen = new Vector2(1, 1);

	public enum FixedType
	{
		Vertical,
		Horizontal
	}
	
	public static Matrix4x4 mat;
	public static Vector3 posGUI = new Vector3(0, 0, 0);
	public static Vector3 scale = new Vector3(1, 1, 1);
	public static float ratio = 1;
	
	public enum LayOut
	{
		LeftTop,
		LeftCenter,
		LeftBottom,
		CenterTop,
		Center,
		CenterBottom,
		RightTop,
		RightCenter,
		RightBottom
	}

	// 부모 Rect 위치 기준
	public static Rect 	InParent(LayOut layout, Rect rect, Rect rtParent)
	{
		// rect.x and rect.y are offsets from the chosen anchor. They are added for left, top and
		// centre anchors and subtracted for right and bottom ones, so they always push inward.
		// Example with parent (0,0,100,50) and rect (10,5,20,10): RightBottom gives x = 100-20-10
		// = 70 and y = 50-10-5 = 35; Center gives x = 40+10 = 50 and y = 20+5 = 25. The size is
		// copied unchanged.
		Rect ret = new Rect(0,0,rect.width, rect.height);
		if(layout == LayOut.LeftTop)
		{
			ret.x += rtParent.x + rect.x;
			ret.y += rtParent.y + rect.y;
		}
		else if(layout == LayOut.LeftCenter)
		{
			ret.x += rtParent.x + rect.x;
			ret.y += rtParent.y + (rtParent.height - rect.height)*0.5f + rect.y;
		}
		else if(layout == LayOut.LeftBottom)
		{
			ret.x += rtParent.x + rect.x;
			ret.y += rtParent.y + (rtParent.height - rect.height) - rect.y;
		}
		else if(layout == LayOut.RightTop)
		{
			ret.x += rtParent.x + (rtParent.width - rect.width) - rect.x;
			ret.y += rtParent.y + rect.y;
		}
		else if(layout == LayOut.RightCenter)
		{
			ret.x += rtParent.x + (rtParent.width - rect.width) - rect.x;
			ret.y += rtParent.y + (rtParent.height - rect.height)*0.5f + rect.y;
		}
		else if(layout == LayOut.RightBottom)
		{
			ret.x += rtParent.x + (rtParent.width - rect.width) - rect.x;
			ret.y += rtParent.y + (rtParent.height - rect.height) - rect.y;
		}
		else if(layout == LayOut.CenterTop)
		{
			ret.x += rtParent.x + (rtParent.width - rect.width)*0.5f + rect.x;
			ret.y += rtParent.y + rect.y;
		}
		else if(layout == LayOut.Center)
		{
			ret.x += rtParent.x + (rtParent.width - rect.width)*0.5f + rect.x;
			ret.y += rtParent.y + (rtParent.height - rect.height)*0.5f + rect.y;
		}
		else if(layout == LayOut.CenterBottom)
		{
			ret.x += rtParent.x + (rtParent.width - rect.width)*0.5f + rect.x;
			ret.y += rtParent.y + (rtParent.height - rect.height) - rect.y;
		}

		return ret;
	}
	
	/// <summary>
	/// Inverse of ToReal: it divides by scale, so with scale 2 the screen rect (20,20,100,40) maps
	/// back to (10,10,50,20) in reference units.
	/// </summary>
	public static Rect	ToAbsolute(Rect rect)
	{
		return new Rect(rect.x / scale.x, rect.y / scale.y, rect.width / scale.x, rect.height / scale.y);
	}
	
	public static Rect	ToReal(Rect rect)
	{
		return new Rect(rect.x * scale.x, rect.y * scale.y, rect.width * scale.x, rect.height * scale.y);
	}
	
	/// <summary>
	/// The fixed axis picks one factor that is applied to both x and y. Example: reference 1424x800
	/// on a 2848x1800 screen gives scale 2 for Horizontal and 1800/800 = 2.25 for Vertical.
	/// </summary>
	public static void Init(Vector2 resolution, FixedType type)
	{
		DFGUI.resolution = resolution;
		
		if(type == FixedType.Horizontal)
		{
			ratio 	= Screen.width / resolution.x;
			scale.x = Screen.width / resolution.x;
			scale.y = scale.x;
			scale.z = 1;
			ratioScreen.x = Screen.width  / resolution.x;
			ratioScreen.y = Screen.height / resolution.y;
		}
		else
		{
			scale.y = Screen.height / resolution.y;
			scale.x = scale.y;
			scale.z = 1;
			ratioScreen.x = Screen.width  / resolution.x;
			ratioScreen.y = Screen.height / resolution.y;
		}

		posGUI = Vector3.zero;
		// A 0-degree rotation is the identity, so this matrix only multiplies GUI coordinates by
		// scale.
		mat = Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(0, new Vector3(1, 0, 0)), scale);
	}
}
