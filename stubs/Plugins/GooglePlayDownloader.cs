// Stand-in for the Google Play expansion-file (OBB) downloader plugin: the expansion folder is a host setting, and "downloading" writes the main OBB file there and makes the game content loadable.
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The game content comes in the main OBB file of the expansion folder. While that file is there,
/// its content is loadable: Resources.Load("Android") finds it once the file was found
/// (GetMainOBBPath) or fetched (FetchOBB).
/// </summary>
public static class GooglePlayDownloader
{
	/// <summary>The name of the main OBB file in the expansion folder.</summary>
	public const string MainOBBFileName = "main.obb";

	/// <summary>The resource path under which the content of the main OBB file is loadable.</summary>
	public const string ContentResourcePath = "Android";

	/// <summary>For the host: the expansion storage folder; null means no storage is available.</summary>
	public static string ExpansionFilePath { get; set; }

	internal static void ResetState()
	{
		ExpansionFilePath = null;
	}

	public static string GetExpansionFilePath()
	{
		return ExpansionFilePath;
	}

	/// <summary>The main OBB file's path in that folder when the file exists (its content is then loadable), else null.</summary>
	public static string GetMainOBBPath(string expansionFilePath)
	{
		if (expansionFilePath == null) return null;
		string path = Path.Combine(expansionFilePath, MainOBBFileName);
		if (!File.Exists(path)) return null;
		MountContent();
		return path;
	}

	/// <summary>Downloads the main OBB file into the expansion folder, then makes its content loadable.</summary>
	public static void FetchOBB()
	{
		string folder = ExpansionFilePath;
		if (folder == null)
		{
			Debug.Log("GooglePlayDownloader: no storage to download to");
			return;
		}
		Directory.CreateDirectory(folder);
		string path = Path.Combine(folder, MainOBBFileName);
		File.WriteAllText(path, "Game content (stand-in main expansion file)\n");
		Debug.Log("GooglePlayDownloader: downloaded " + path);
		MountContent();
	}

	static void MountContent()
	{
		UnityEngine.Object content = new UnityEngine.Object();
		content.name = ContentResourcePath;
		Host.Resource(ContentResourcePath, content);
	}
}
