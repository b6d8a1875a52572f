// Stand-in for the Unity engine (UnityEngine): GUI elements and immediate-mode GUI, kept plain: GUITexture and GUIText are placed on the screen and hit-tested as in Unity, nothing is drawn.
using System;

namespace UnityEngine
{
	public enum ScaleMode
	{
		StretchToFill = 0,
		ScaleAndCrop = 1,
		ScaleToFit = 2
	}

	/// <summary>
	/// A screen element placed by its transform: position x and y are viewport fractions (0..1) of
	/// the screen; screen rects are in pixels from the bottom-left corner.
	/// </summary>
	public class GUIElement : Behaviour
	{
		public virtual Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width, p.y * Screen.height, 0f, 0f);
		}

		/// <summary>Whether a screen point (pixels, origin bottom-left) lies on the element.</summary>
		public bool HitTest(Vector3 screenPosition)
		{
			Rect r = GetScreenRect();
			float x0 = Math.Min(r.x, r.x + r.width), x1 = Math.Max(r.x, r.x + r.width);
			float y0 = Math.Min(r.y, r.y + r.height), y1 = Math.Max(r.y, r.y + r.height);
			return screenPosition.x >= x0 && screenPosition.x < x1
				&& screenPosition.y >= y0 && screenPosition.y < y1;
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }

		/// <summary>
		/// With a sized pixelInset: the inset moved to the viewport point. With an empty inset: a box
		/// centred on the viewport point, localScale.x of the screen wide and localScale.y high.
		/// </summary>
		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			float cx = p.x * Screen.width, cy = p.y * Screen.height;
			Rect inset = pixelInset;
			if (inset.width != 0f || inset.height != 0f)
				return new Rect(cx + inset.x, cy + inset.y, inset.width, inset.height);
			Vector3 s = transform.localScale;
			float w = s.x * Screen.width, h = s.y * Screen.height;
			return new Rect(cx - w * 0.5f + inset.x, cy - h * 0.5f + inset.y, w, h);
		}
	}

	/// <summary>
	/// A text label. Its rect starts at the viewport point moved by pixelOffset and grows right and
	/// up; it is measured roughly, each character half the font size wide and each line one font
	/// size high.
	/// </summary>
	public class GUIText : GUIElement
	{
		public const int DefaultFontSize = 16;

		public string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; }
		Material textMaterial;
		/// <summary>The text's own material, made on first use as the engine gives the font's.</summary>
		public Material material { get { return textMaterial ?? (textMaterial = new Material()); } set { textMaterial = value; } }
		public Vector2 pixelOffset { get; set; }
		protected internal override void OnCloned() { if (textMaterial != null) textMaterial = new Material(textMaterial); }

		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			Vector2 o = pixelOffset;
			float size = fontSize > 0 ? fontSize : DefaultFontSize;
			int lines = 1, longest = 0;
			string t = text ?? "";
			foreach (string line in t.Split('\n'))
				longest = Math.Max(longest, line.Length);
			if (t.Length > 0)
				lines = t.Split('\n').Length;
			return new Rect(p.x * Screen.width + o.x, p.y * Screen.height + o.y, longest * size * 0.5f, lines * size);
		}
	}

	/// <summary>Immediate-mode GUI calls are accepted and draw nothing; depth and matrix are kept.</summary>
	public static class GUI
	{
		public static int depth { get; set; }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		internal static void ResetState()
		{
			depth = 0;
			matrix = Matrix4x4.identity;
		}

		public static void BeginGroup(Rect position)
		{
		}

		public static void EndGroup()
		{
		}

		public static void DrawTexture(Rect position, Texture image)
		{
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
		}
	}

	public static class GUIUtility
	{
		/// <summary>Accepted; nothing is drawn, so the GUI matrix is left as it is.</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
		}
	}
}
