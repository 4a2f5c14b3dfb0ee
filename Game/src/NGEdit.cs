/*
 * A text element built on NGElement. It draws an optional background texture that acts as a button
 * firing function, then draws its text with the font scaled by NGG's ratio. When pw is set, it
 * shows one asterisk per character. Text changes only through ChangeText.
 */
using UnityEngine;

public class NGEdit : NGElement {

	public delegate void delegateResult(NGElement element);
	public delegateResult 	function;

	private string text;
	private GUIStyle gs;
	private bool pw;

	public NGEdit(NGG.LAYOUT layout, Rect rect, string textureName, string text, GUIStyle gs, delegateResult function=null, bool pw = false,
					bool debug=false) : base(layout, rect, textureName, debug)
	{
		this.function 	= function;
		this.text = text;
		this.gs = gs;
		this.pw = pw;
	}

	public void ChangeText(string text)
	{
		this.text = text;
	}

	public string GetText()
	{
		return this.text;
	}
	
	public override void DrawMe(bool showLog = false)
	{
		if(!show) return;
		
		if(texture != null)
		{
			NGG.DrawTextureRatio(NGG.LAYOUT.LayoutLT, GetPosition(), texture);
			if(NGG.ButtonRatio(NGG.LAYOUT.LayoutLT, GetPosition(), null))
			{
				if(function != null)
						function(this);
			}
		}

		// Copies the style so that scaling the font size does not alter the shared gs, e.g.
		// fontSize 20 at ratio 1.5 becomes 30 only in the copy.
		GUIStyle gsTemp = new GUIStyle(gs);
		float ratio = NGG.GetRatio();
		gsTemp.fontSize = (int)(gs.fontSize*ratio);

		string disText = text;
		if(pw)
		{
			disText = string.Empty;
			for(int i=0; i<text.Length; i++)
			{
				disText += "*";
			}
		}
		// The text is inset 20 by 14 reference units from the element's top-left, scaled by the
		// same ratio as the font.
		NGG.LabelRatio(NGG.LAYOUT.LayoutLT, new Rect(GetPosition().x+20*ratio, GetPosition().y+14*ratio, GetPosition().width, GetPosition().height), disText, gsTemp);
	}
}
