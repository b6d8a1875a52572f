/*
 * Simple key/value record holding an int, a string or a float; each constructor sets the key and
 * one value and leaves the others at their defaults.
 */
using UnityEngine;

[System.Serializable]
public class PlayerPrefObject  {
	
	public string key;
	public int valInt;
	public string valString;
	public float valFloat;
	
	public PlayerPrefObject(string newKey, int newInt)
	{
		key = newKey;
		valInt = newInt;
	}
	
	public PlayerPrefObject(string newKey, string newString)
	{
		key = newKey;
		valString = newString;
	}
	
	public PlayerPrefObject(string newKey, float newFloat)
	{
		key = newKey;
		valFloat = newFloat;
	}

}
