/*
 * Frame animation for immediate-mode GUI. Textures load through RP3D.LoadTextures from a format
 * string, Update advances them at fps while shown, and Draw paints the current one. Hiding resets
 * the playback clock.
 */
using UnityEngine;

public class Sprite
{
	protected int countImage;
	protected Rect rect;
	protected Texture[] txImages;
	protected float fps;
	protected int currIndex;

	protected bool show;

	protected float playTime;

	public Sprite(string format, int count, Rect rect, float fps = 20)
	{
		countImage = count;
		this.rect = rect;
		this.fps = fps;

		txImages = new Texture[count];
		RP3D.LoadTextures(txImages, format, count);
	}
	
	public void Show(bool show)
	{
		this.show = show;
		
		if (!show)
			playTime = 0;
	}
	
	public void Draw()
	{
		if (!show)
			return;
		
		GUI.DrawTexture(rect, CurrImage());
	}

	public void Draw(Rect rt)
	{
		if (!show)
			return;
		
		GUI.DrawTexture(rt, CurrImage());
	}

	public void Update(float dt)
	{
		if (!show)
			return;

		playTime += dt;
		// Frame index comes from elapsed time, wrapped by the image count. 0.33 s at 20 fps gives
		// frame 6, which is index 2 with 4 images.
		currIndex = (int)(playTime * fps) % countImage;
	}

	protected Texture CurrImage()
	{
		return txImages[currIndex];
	}
}
