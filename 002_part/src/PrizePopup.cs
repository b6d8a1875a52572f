/*
 * SetPrizeNum shows a prize icon by storing the index and setting the texture to iconArray at that
 * index. The index must be valid for the array.
 */
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class PrizePopup : MonoBehaviour
{
	public GUITexture iconPath;
	
	public Texture[] iconArray;
	
	private int prizeNum;
	
	
	public virtual void SetPrizeNum (int num)
	{
		prizeNum = num;
		iconPath.texture = iconArray[prizeNum];
	}
}
