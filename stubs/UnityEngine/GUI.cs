// Stand-in for Unity's engine: immediate-mode GUI that records what each OnGUI draws and answers the host's clicks and typing.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, MiddleLeft, MiddleCenter, MiddleRight }

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
	}

	// One thing drawn in the last frame: kind is "button", "cell", "field", "label" or "texture"; rect is in screen pixels.
	public class GUIControl
	{
		public string kind;
		public string text;
		public Rect rect;
		public bool clickable { get { return kind == "button" || kind == "cell"; } }
	}

	public static class GUI
	{
		public static List<GUIControl> shown = new List<GUIControl>();
		private static List<GUIControl> drawing = new List<GUIControl>();
		private static Vector2? click;
		private static string typed;
		private static Vector2 offset;
		private static Rect? clip;

		internal static void Reset() { shown = new List<GUIControl>(); click = null; typed = null; }

		// A click at a point of the screen (pixels from the top left), taken by the control under it in the next frame.
		public static void Click(Vector2 point) { click = point; }

		// Text typed by the player, taken by the next text field.
		public static void Type(string text) { typed = text; }

		internal static void BeginFrame() { drawing = new List<GUIControl>(); offset = Vector2.zero; clip = null; }

		internal static void EndFrame() { shown = drawing; click = null; }

		private static bool Draw(string kind, Rect r, string text)
		{
			r.x += offset.x;
			r.y += offset.y;
			if (clip.HasValue && (r.x >= clip.Value.x + clip.Value.width || r.x + r.width <= clip.Value.x || r.y >= clip.Value.y + clip.Value.height || r.y + r.height <= clip.Value.y))
				return false;
			drawing.Add(new GUIControl { kind = kind, text = text, rect = r });
			if (kind != "button" && kind != "cell" || !click.HasValue || !r.Contains(click.Value) || clip.HasValue && !clip.Value.Contains(click.Value))
				return false;
			click = null;
			return true;
		}

		private static string Name(Texture t) { return t ? t.name : "-"; }

		public static void DrawTexture(Rect position, Texture image) { Draw("texture", position, Name(image)); }

		/// <summary>
		/// Scale mode, blending and aspect are ignored, unlike Unity.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			DrawTexture(position, image);
		}

		public static void Label(Rect position, string text) { Draw("label", position, text); }
		/// <summary>
		/// The style is ignored here; Unity draws and sizes the text by it.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Draw("label", position, text); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Draw("button", position, text); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Draw("button", position, Name(image)); }

		public static string TextField(Rect position, string text, int maxLength)
		{
			// Typed text replaces the whole field here; in Unity keystrokes edit the text at the
			// cursor.
			if (typed != null) text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
			typed = null;
			Draw("field", position, text);
			return text;
		}

		public static int SelectionGrid(Rect position, int selected, Texture[] images, int xCount, GUIStyle style)
		{
			int rows = (images.Length + xCount - 1) / xCount;
			float w = position.width / xCount, h = position.height / rows;
			for (int i = 0; i < images.Length; i++)
				if (Draw("cell", new Rect(position.x + i % xCount * w, position.y + i / xCount * h, w, h), Name(images[i])))
					selected = i;
			return selected;
		}

		/// <summary>
		/// No scrollbars are drawn and no input moves the view here, unlike Unity; the position
		/// changes only as the caller passes it.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0, System.Math.Max(0, viewRect.width - position.width));
			scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0, System.Math.Max(0, viewRect.height - position.height));
			clip = position;
			offset = new Vector2(position.x + viewRect.x - scrollPosition.x, position.y + viewRect.y - scrollPosition.y);
			return scrollPosition;
		}

		public static void EndScrollView() { offset = Vector2.zero; clip = null; }
	}
}
