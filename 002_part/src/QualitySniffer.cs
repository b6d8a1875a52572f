/*
 * Caps the screen resolution at 1100 pixels wide in fullscreen, keeping the aspect ratio, after
 * logging device details. It also passes a quality level straight to Unity.
 */
using UnityEngine;
using Boo.Lang;

public static class QualitySniffer
{
	
	public static void SetQuality()
	{
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		
		Debug.Log("SystemInfo deviceType: " + SystemInfo.deviceType);
		Debug.Log("SystemInfo deviceModel: " + SystemInfo.deviceModel);
		Debug.Log("SystemInfo Screen Width: " + screenWidth);
		Debug.Log("SystemInfo Screen Height: " + screenHeight);
		
		if (screenWidth > 1100)
		{
			// A screen of 2560 x 1440 gives a ratio of 0.4297, so the resolution becomes 1100 x
			// 619 (618.75 rounded).
			float ratio = 1100 / screenWidth;
			
			int sentWidth = Mathf.RoundToInt(screenWidth * ratio);
			int sentHeight = Mathf.RoundToInt(screenHeight * ratio);
			
			Screen.SetResolution(sentWidth, sentHeight, true);
			Debug.Log("GAME RES SET: " + sentWidth + " x " + sentHeight);
		}
	}
	
	public static void SetQualityLevel(int quality)
	{
		// Passing true also applies the costly settings changes that come with the new level.
		QualitySettings.SetQualityLevel(quality, true);
	}
}
