// Stand-in for the Flurry analytics plugin for Android: sessions and events are written to the log and recorded.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

public class FlurryAndroid
{
	static readonly List<string> events = new List<string>();

	/// <summary>For tests: the API key of the last session started; null before any.</summary>
	public static string SessionApiKey { get; private set; }

	/// <summary>For tests: every logged event's name, in order.</summary>
	public static readonly ReadOnlyCollection<string> LoggedEvents = events.AsReadOnly();

	internal static void ResetState()
	{
		SessionApiKey = null;
		events.Clear();
	}

	public static void onStartSession(string apiKey, bool initializeInAppPurchaseTracking, bool enableTestAds, bool enableErrorReporting)
	{
		SessionApiKey = apiKey;
		Debug.Log("Flurry: session started");
	}

	public static void logEvent(string eventName, bool isTimed)
	{
		events.Add(eventName);
		Debug.Log("Flurry: " + eventName);
	}
}
