/*
 * Draws the current sprite frame with GUI.DrawTexture, at its own rect or a given one, unless show
 * is false.
 */
using UnityEngine;

public class SpriteButton : Sprite {
	
	public SpriteButton(string format,int count,Rect rect,float fps=20):
	base(format,count,rect,fps)
	{
	}
	
	public void Draw()
	{
		if(!show)
			return;
		GUI.DrawTexture(rect,CurrImage());	
		Debug.Log("rect = "+rect);
	}
	
	public void Draw(Rect rt)
	{
		if(!show)
			return;
		GUI.DrawTexture(rt,CurrImage());	
	}
}
