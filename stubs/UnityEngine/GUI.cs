// Stand-in for UnityEngine.GUI, the immediate-mode GUI scripts draw from OnGUI. Nothing is drawn
// and no button is ever pressed.
namespace UnityEngine
{
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static void DrawTexture(Rect position, Texture image) { }

		public static void Label(Rect position, string text, GUIStyle style) { }

		public static bool Button(Rect position, string text, GUIStyle style) { return false; }
	}
}
