// Stand-in for the Unity engine (UnityEngine): input, kept plain: the touches, mouse and axes are whatever the host sets, and queued touch frames are handed out one per frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	/// <summary>One finger on the screen; positions are in pixels from the bottom-left corner.</summary>
	public struct Touch
	{
		public int fingerId { get; set; }
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }

		public Touch(int fingerId, TouchPhase phase, Vector2 position)
		{
			this.fingerId = fingerId;
			this.phase = phase;
			this.position = position;
		}

		public override string ToString()
		{
			return "Touch " + fingerId + " " + phase + " at " + position;
		}
	}

	public static class Input
	{
		static Touch[] current = new Touch[0];
		static Touch[] held = new Touch[0];
		static Queue<Touch[]> queued = new Queue<Touch[]>();
		static bool[] buttons = new bool[3];
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		internal static void ResetState()
		{
			current = new Touch[0];
			held = new Touch[0];
			queued = new Queue<Touch[]>();
			buttons = new bool[3];
			axes = new Dictionary<string, float>();
		}

		/// <summary>
		/// Called by the frame loop first in each frame: the next queued frame of touches becomes
		/// current, or, when none is queued, the held touches.
		/// </summary>
		internal static void BeginFrame()
		{
			current = queued.Count > 0 ? queued.Dequeue() : held;
		}

		/// <summary>The touches of this frame (a copy).</summary>
		public static Touch[] touches
		{
			get { return (Touch[])current.Clone(); }
		}

		public static bool GetMouseButton(int button)
		{
			return button >= 0 && button < buttons.Length && buttons[button];
		}

		/// <summary>The axis value the host set; 0 for an axis it never set.</summary>
		public static float GetAxis(string axisName)
		{
			float value;
			return axisName != null && axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		internal static void QueueFrame(Touch[] frame)
		{
			queued.Enqueue(frame != null ? (Touch[])frame.Clone() : new Touch[0]);
		}

		internal static void HoldFrame(Touch[] frame)
		{
			held = frame != null ? (Touch[])frame.Clone() : new Touch[0];
		}

		internal static void ClearTouches()
		{
			queued.Clear();
			held = new Touch[0];
		}

		internal static void SetButton(int button, bool down)
		{
			if (button < 0)
				return;
			if (button >= buttons.Length)
				Array.Resize(ref buttons, button + 1);
			buttons[button] = down;
		}

		internal static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}
	}

	public static partial class Host
	{
		/// <summary>Adds one frame of touches after those already queued.</summary>
		public static void QueueTouches(params Touch[] touches)
		{
			Input.QueueFrame(touches);
		}

		/// <summary>The touches of every frame once the queued frames are used up (held fingers); none to lift them.</summary>
		public static void SetTouches(params Touch[] touches)
		{
			Input.HoldFrame(touches);
		}

		/// <summary>Drops the queued frames and the held touches.</summary>
		public static void ClearTouches()
		{
			Input.ClearTouches();
		}

		/// <summary>
		/// A tap with finger 0 at a screen point (pixels, origin bottom-left): queues one frame with
		/// the touch Began and the next with it Ended at the same point.
		/// </summary>
		public static void Tap(float x, float y)
		{
			Vector2 p = new Vector2(x, y);
			Input.QueueFrame(new Touch[] { new Touch(0, TouchPhase.Began, p) });
			Input.QueueFrame(new Touch[] { new Touch(0, TouchPhase.Ended, p) });
		}

		public static void SetMouseButton(int button, bool down)
		{
			Input.SetButton(button, down);
		}

		/// <summary>Sets what Input.GetAxis returns for the axis, e.g. "Horizontal" or "Mouse X".</summary>
		public static void SetAxis(string axisName, float value)
		{
			Input.SetAxis(axisName, value);
		}
	}
}
