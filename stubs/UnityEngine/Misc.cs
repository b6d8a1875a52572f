// Stand-in for the Unity engine (UnityEngine): attributes, enums, Screen, SystemInfo, QualitySettings, Handheld and Gizmos, kept plain: settings are stored, movies are logged and listed, gizmos draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Asks for a component of the given type on the same object; the core adds it.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type requiredComponent;

		public RequireComponent(Type requiredComponent)
		{
			this.requiredComponent = requiredComponent;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	public enum Space
	{
		World = 0,
		Self = 1
	}

	public enum FullScreenMovieControlMode
	{
		Full = 0,
		Minimal = 1,
		CancelOnInput = 2,
		Hidden = 3
	}

	public enum DeviceType
	{
		Unknown = 0,
		Handheld = 1,
		Console = 2,
		Desktop = 3
	}

	/// <summary>The screen size in pixels, as the host set it (1280x800 unless set).</summary>
	public static class Screen
	{
		public const int DefaultWidth = 1280;
		public const int DefaultHeight = 800;

		public static int width { get; private set; } = DefaultWidth;
		public static int height { get; private set; } = DefaultHeight;
		public static bool fullScreen { get; set; } = true;
		public static bool lockCursor { get; set; }

		internal static void ResetState()
		{
			width = DefaultWidth;
			height = DefaultHeight;
			fullScreen = true;
			lockCursor = false;
		}

		/// <summary>Takes effect at once.</summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			Screen.fullScreen = fullscreen;
		}
	}

	public static class SystemInfo
	{
		public const string DefaultDeviceModel = "Stand-in device";

		public static string deviceModel { get; internal set; } = DefaultDeviceModel;
		public static DeviceType deviceType { get; internal set; } = DeviceType.Handheld;

		internal static void ResetState()
		{
			deviceModel = DefaultDeviceModel;
			deviceType = DeviceType.Handheld;
		}
	}

	public static class QualitySettings
	{
		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
		}
	}

	public static class Handheld
	{
		/// <summary>The paths of the movies played, in order.</summary>
		public static readonly List<string> PlayedMovies = new List<string>();

		internal static void ResetState()
		{
			PlayedMovies.Clear();
		}

		/// <summary>Logs the movie and lists it in PlayedMovies; it counts as played at once.</summary>
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			PlayedMovies.Add(path);
			Debug.Log("PlayFullScreenMovie: " + path + " (" + controlMode + ")");
			return true;
		}
	}

	/// <summary>Gizmo calls are accepted and draw nothing; color and matrix are kept.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		internal static void ResetState()
		{
			color = Color.white;
			matrix = Matrix4x4.identity;
		}

		public static void DrawIcon(Vector3 center, string name)
		{
		}

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}
	}

	public static partial class Host
	{
		/// <summary>Runs as in the editor (Application.isEditor), where the game takes keyboard and mouse for the touch sticks.</summary>
		public static void SetEditor(bool on) { Application.isEditor = on; }

		/// <summary>Sets Application.internetReachability (reachable over the local network until set).</summary>
		public static void SetInternetReachability(NetworkReachability value) { Application.internetReachability = value; }

		/// <summary>Sets Screen.width and Screen.height.</summary>
		public static void SetScreen(int width, int height)
		{
			Screen.SetResolution(width, height, Screen.fullScreen);
		}
	}
}
