/*
 * A clickable element built on NGElement. While show is set, it draws its texture, or
 * textureDisable when disabled, at its position and calls the function delegate with itself when
 * its hit area is clicked. The hit area rtArea can differ from the drawn rect: two constructors
 * copy the base-computed rect into it, and the third takes it separately. Only the second
 * constructor loads a disabled texture.
 */
using UnityEngine;

public class NGButton : NGElement
{
	public delegate void delegateResult(NGElement element);
	public delegateResult 	function;
	
	public Rect				rtArea;
	
	protected Texture		textureDisable;
	
	protected bool			enable = true;
	
	public NGButton()
	{
	}
	
	public NGButton(NGG.LAYOUT layout, Rect rect, string textureName, delegateResult function, bool debug=false) : base(layout, rect, textureName, debug)
	{
		this.function 	= function;
		this.rtArea		= this.rect;
	}
	
	public NGButton(NGG.LAYOUT layout, Rect rect, string textureName, string textureDisableName, delegateResult function, bool debug=false) : base(layout, rect, textureName, debug)
	{
		this.function 	= function;
		this.rtArea		= this.rect;
		this.textureDisable  = (Texture2D)Resources.Load(textureDisableName,   typeof(Texture2D));
	}
	
	public NGButton(NGG.LAYOUT layout, Rect rect, Rect rtArea, string textureName, 
		delegateResult function) : base(layout, rect, textureName)
	{
		this.function 	= function;
		this.rtArea		= rtArea;
	}

	public void Enable(bool enable)
	{
		this.enable = enable;
	}
	
	public override void DrawMe(bool showLog = false)
	{
		if(!show) return;
		
		if(showLog)
		{
			Debug.Log("rect = " + rect.ToString());
			Debug.Log("rtArea = " + rtArea.ToString());
		}
		
		// Both branches place an invisible button over rtArea, but the callback also requires
		// enable. A disabled button therefore shows textureDisable and never calls function, even
		// when clicked.
		if(enable)
		{
			NGG.DrawTextureRatio(NGG.LAYOUT.LayoutLT, GetPosition(), texture);
			if(NGG.ButtonRatio(NGG.LAYOUT.LayoutLT, GetPosition(rtArea), null))
			{
				if(function != null && enable)
					function(this);
			}
		}
		else
		{
			NGG.DrawTextureRatio(NGG.LAYOUT.LayoutLT, GetPosition(), textureDisable);
			if(NGG.ButtonRatio(NGG.LAYOUT.LayoutLT, GetPosition(rtArea), null))
			{
				if(function != null && enable)
					function(this);
			}
		}
	}
}
