using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each test starts on a clean engine, a new prefs file, and the game's static classes as at launch.
/// </summary>
public abstract class GameTest : IDisposable
{
	// The static fields of the game's static classes as they were at launch, put back before each test.
	static readonly Dictionary<FieldInfo, object> launch = new[] { typeof(GameData), typeof(GoalTracker), typeof(AchievementTracker) }
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsInitOnly && !f.IsLiteral).ToDictionary(f => f, f => f.GetValue(null));

	protected GameTest()
	{
		Host.Reset();
		Host.Quiet = true;
		Host.PrefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		foreach (var field in launch) field.Key.SetValue(null, field.Value);
		GoalTracker.Reset();
	}

	public virtual void Dispose() { File.Delete(Host.PrefsPath); }

	/// <summary>Boots the game as the start program does and runs it to the main menu.</summary>
	protected static GameMaster BootToMenu()
	{
		Boot.RegisterScenes();
		Host.LoadFirstScene("Start");
		Xunit.Assert.True(Host.RunUntil(() => Application.loadedLevelName == "MainMenu", 30));
		return GameObject.FindWithTag("Game Master").GetComponent<GameMaster>();
	}

	/// <summary>Taps the middle of a GUITexture through the stand-in's touches, and runs the two frames.</summary>
	protected static void Tap(Component button)
	{
		Rect r = button.guiTexture.GetScreenRect();
		Host.Tap(r.x + r.width / 2, r.y + r.height / 2);
		Host.Frame();
		Host.Frame();
	}
}
