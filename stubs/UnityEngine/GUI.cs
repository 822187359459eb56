// Stand-in for UnityEngine.GUI, the immediate-mode GUI scripts draw from OnGUI. Nothing is drawn:
// each frame's labels, pictures and buttons are recorded for the host, and a button reports the
// host's tap inside its rect.
// GUI space, like Engine.Tap positions, is in screen pixels with y from the TOP of the screen;
// GUI.matrix maps GUI space to the screen.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;

		internal static Vector2? tap;      // set by Engine.Tap, taken by the next frame
		static Vector2? frameTap;          // this frame's tap, until a button takes it
		static readonly List<string> drawn = new List<string>();

		// What OnGUI showed in the last frame, one line per call, rects in screen pixels.
		public static IReadOnlyList<string> Drawn { get { return drawn; } }

		internal static void BeginFrame()
		{
			frameTap = tap;
			tap = null;
			drawn.Clear();
			matrix = Matrix4x4.identity;
		}

		internal static void Reset()
		{
			tap = frameTap = null;
			drawn.Clear();
			matrix = Matrix4x4.identity;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			drawn.Add("texture: " + (image ? image.name : "none") + " at " + OnScreen(position));
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			drawn.Add("label: " + text);
		}

		// True in the frame of a tap inside the rect; the first button hit takes the tap, as a used event.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			string label = text != "" || style == null || style.name == "" ? text : "[" + style.name + "]";
			drawn.Add("button: " + label + " at " + OnScreen(position));
			if (frameTap == null || !position.Contains(ToGui(frameTap.Value))) return false;
			frameTap = null;
			return true;
		}

		// A screen point through the inverse of matrix (its 2D part: scale, rotation about z, offset).
		static Vector2 ToGui(Vector2 p)
		{
			Matrix4x4 m = matrix;
			float det = m.m00 * m.m11 - m.m01 * m.m10;
			float x = p.x - m.m03, y = p.y - m.m13;
			return new Vector2((m.m11 * x - m.m01 * y) / det, (m.m00 * y - m.m10 * x) / det);
		}

		static string OnScreen(Rect r)
		{
			Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.x, r.y, 0));
			Vector3 b = matrix.MultiplyPoint3x4(new Vector3(r.x + r.width, r.y + r.height, 0));
			return string.Format(CultureInfo.InvariantCulture, "({0:0},{1:0},{2:0},{3:0})", a.x, a.y, b.x - a.x, b.y - a.y);
		}
	}
}
