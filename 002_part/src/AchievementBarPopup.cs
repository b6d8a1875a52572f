/*
 * Adds a bottom text line to the title bar popup. Awake looks up the bottom line's GUIText and
 * HUDElementText. SetBannerText shortens and uppercases both lines, then re-initialises both HUD
 * texts.
 */
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class AchievementBarPopup : TitleBarPopup
{
	public GameObject TextBottomPath;
	
	private GUIText BottomText;
	
	private HUDElementText BottomHUDText;
	
	
	public override void Awake ()
	{
		base.Awake();
		BottomText = (GUIText)TextBottomPath.GetComponent(typeof(GUIText));
		BottomHUDText = (HUDElementText)TextBottomPath.GetComponent(typeof(HUDElementText));
	}

	
	public virtual void SetBannerText (string topText, string bottomText)
	{
		string text = topText;
		// A top text over 18 characters keeps its first 18 and gains "...", so a 25-character
		// title shows as 21 characters. The bottom text is cut the same way at 42.
		if (text.Length > 18)
		{
			text = text.Substring(0, 18);
			text += "...";
		}
		TopText.text = text.ToUpper();
		string text2 = bottomText;
		if (text2.Length > 42)
		{
			text2 = text2.Substring(0, 42);
			text2 += "...";
		}
		BottomText.text = text2.ToUpper();
		TopHUDText.Init();
		BottomHUDText.Init();
	}
}
