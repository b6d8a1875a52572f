/*
 * Holds one world's name, its intro and loop music paths, and the scene numbers of its levels, all
 * set by the constructor.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class Planet
{
	public string WorldName;
	public string WorldMusicIntroPath;
	public string WorldMusicLoopPath;
	public int[] LevelSceneNumbers;
	
	public Planet(string name, string intro, string loop, int[] scenes)
	{
		WorldName = "null";
		
		WorldName = name;
		WorldMusicIntroPath = intro;
		WorldMusicLoopPath = loop;
		LevelSceneNumbers = scenes;
	}
}
