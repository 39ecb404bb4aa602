// Part of the Unity engine stand-in: immediate-mode GUI, inert (nothing is drawn). The texts of the GUI.Buttons and
// GUI.Labels drawn in the last frame are kept in Drawn (a line break as a space) and Labels for the host. Only the host
// presses and types: the next GUI.Button drawn with the text in Pressed returns true, once, and the next
// text field drawn returns Typed, once.
namespace UnityEngine
{
	public static class GUI
	{
		public static GUISkin skin { get; set; } = new GUISkin();
		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }

		public static void Label(Rect position, string text) { Labels.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
		public static void Box(Rect position, string text) { }
		public static void Box(Rect position, string text, GUIStyle style) { }
		public static readonly System.Collections.Generic.List<string> Drawn = new System.Collections.Generic.List<string>();
		public static readonly System.Collections.Generic.List<string> Labels = new System.Collections.Generic.List<string>();
		public static string Pressed, Typed;

		public static bool Button(Rect position, string text)
		{
			text = text.Replace('\n', ' ');
			Drawn.Add(text);
			if (text != Pressed) return false;
			Pressed = null;
			return true;
		}
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text); }
		public static string TextField(Rect position, string text)
		{
			string typed = Typed ?? text;
			Typed = null;
			return typed;
		}
		/// <summary>
		/// maxLength is ignored here, so Typed comes back at full length; Unity's GUI.TextField
		/// cuts the text to maxLength characters.
		/// </summary>
		public static string TextField(Rect position, string text, int maxLength) { return TextField(position, text); }
		public static string TextArea(Rect position, string text) { return TextField(position, text); }
		/// <summary>
		/// Toggle and both sliders return the value they were given, so no click or drag ever
		/// changes it as it would in Unity.
		/// </summary>
		public static bool Toggle(Rect position, bool value, string text) { return value; }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) { return value; }
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static void Box(string text, params GUILayoutOption[] options) { }
		/// <summary>
		/// GUILayout.Button always returns false and adds nothing to GUI.Drawn, so Pressed cannot
		/// press a layout button; GUILayout.TextField below likewise ignores Typed.
		/// </summary>
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return value; }
		public static string TextField(string text, params GUILayoutOption[] options) { return text; }
		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return value; }
		public static float VerticalSlider(float value, float topValue, float bottomValue, params GUILayoutOption[] options) { return value; }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void FlexibleSpace() { }
		public static void Space(float pixels) { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}

	public class GUILayoutOption { }

	public class GUISkin
	{
		public GUIStyle box = new GUIStyle(), label = new GUIStyle(), button = new GUIStyle();
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();

		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			alignment = other.alignment; fontSize = other.fontSize;
			normal.textColor = other.normal.textColor;
		}
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
