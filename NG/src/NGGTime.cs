using UnityEngine;
using NG;

// Draws a time as mm:ss:cc from the textures name0..name9 and the colon nameCol.
public class NGGTime
{
	Texture[] txNumber = new Texture[10];
	Texture txColon;
	NGSize digitSize;
	NGSize colonSize;
	Rect colonRect;
	bool useRatio;

	public NGGTime(string textureName, NGSize digitSize, NGSize colonSize, Rect colonRect, bool useRatio)
	{
		RP3D.LoadTextures(txNumber, 10, textureName);
		txColon = (Texture2D)Resources.Load(textureName + "Col", typeof(Texture2D));
		this.digitSize = digitSize;
		this.colonSize = colonSize;
		this.colonRect = colonRect;
		this.useRatio = useRatio;
	}

	// The rect places the first digit; its width is the step from one digit to the next, and
	// colonRect gives the colon's offset and step.
	public void Draw(NGGUI.LAYOUT layout, Rect rect, int centisecond)
	{
		int[] parts = { centisecond / 100 / 60, centisecond / 100 % 60, centisecond % 100 };
		float x = rect.x;
		for (int i = 0; i < 3; i++)
		{
			if (0 < i)
			{
				DrawPart(layout, new Rect(x + colonRect.x, rect.y + colonRect.y, colonSize.width, colonSize.height), txColon);
				x += colonRect.width;
			}
			DrawPart(layout, new Rect(x, rect.y, digitSize.width, digitSize.height), txNumber[parts[i] / 10 % 10]);
			DrawPart(layout, new Rect(x + rect.width, rect.y, digitSize.width, digitSize.height), txNumber[parts[i] % 10]);
			x += rect.width * 2;
		}
	}

	void DrawPart(NGGUI.LAYOUT layout, Rect rect, Texture texture)
	{
		if (useRatio)
			NGG.DrawTextureRatio(layout, rect, texture);
		else
			NGG.DrawTexture(layout, rect, texture);
	}
}
