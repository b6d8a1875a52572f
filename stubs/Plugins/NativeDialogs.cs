// Stand-in for the native Android dialogs plugin (NativeDialogs): message boxes that stay open until the host answers them, and a progress dialog's shown state.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lives on a GameObject named "NativeDialogs", made on first use of Instance (and made again after
/// that object was destroyed). A message box stays open until the host answers it with Answer; a
/// box shown while another is open goes on top of it and is answered first.
/// </summary>
public class NativeDialogs : MonoBehaviour
{
	static NativeDialogs instance;

	sealed class Box
	{
		public string Title;
		public string Message;
		public string[] Buttons;
		public Action<string> Callback;
	}

	readonly List<Box> boxes = new List<Box>();	// open boxes, the top one last
	bool progressShowing;

	internal static void ResetState()
	{
		instance = null;
	}

	public static NativeDialogs Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("NativeDialogs");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<NativeDialogs>();
			}
			return instance;
		}
	}

	public void ShowMessageBox(string title, string message, string[] buttons, bool cancelable, Action<string> callback)
	{
		Box box = new Box();
		box.Title = title;
		box.Message = message;
		box.Buttons = buttons == null ? new string[0] : (string[])buttons.Clone();
		box.Callback = callback;
		boxes.Add(box);
		Debug.Log("NativeDialogs: message box \"" + title + "\": " + message + " [" + string.Join(" | ", box.Buttons) + "]");
	}

	public void ShowProgressDialog(string title, string message, bool cancelable, bool indeterminate)
	{
		progressShowing = true;
		Debug.Log("NativeDialogs: progress dialog \"" + title + "\": " + message);
	}

	public void HideProgressDialog()
	{
		progressShowing = false;
	}

	/// <summary>For tests: whether a message box is open.</summary>
	public bool IsMessageBoxOpen
	{
		get { return boxes.Count > 0; }
	}

	/// <summary>For tests: the top open box's title; null when none is open.</summary>
	public string MessageBoxTitle
	{
		get { return boxes.Count > 0 ? Top.Title : null; }
	}

	/// <summary>For tests: the top open box's message; null when none is open.</summary>
	public string MessageBoxMessage
	{
		get { return boxes.Count > 0 ? Top.Message : null; }
	}

	/// <summary>For tests: whether the progress dialog shows.</summary>
	public bool IsProgressDialogShowing
	{
		get { return progressShowing; }
	}

	/// <summary>
	/// For the host: presses a button of the top open box. The box closes first, then its callback
	/// gets the button's text. Throws when no box is open or the box has no such button.
	/// </summary>
	public void Answer(string button)
	{
		if (boxes.Count == 0) throw new InvalidOperationException("No message box is open.");
		Box box = Top;
		if (Array.IndexOf(box.Buttons, button) < 0)
			throw new ArgumentException("The message box \"" + box.Title + "\" has no button \"" + button + "\".");
		boxes.RemoveAt(boxes.Count - 1);
		Debug.Log("NativeDialogs: \"" + box.Title + "\" answered " + button);
		if (box.Callback != null) box.Callback(button);
	}

	Box Top
	{
		get { return boxes[boxes.Count - 1]; }
	}
}
