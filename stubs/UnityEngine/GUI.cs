// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout, GUISkin, Event): draws nothing, records what each pass shows and takes the host's input.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class GUISkin : Object { }
	public sealed class GUILayoutOption { internal GUILayoutOption() { } }
	public enum EventType { Layout, Repaint }
	/// <summary>
	/// Event.current keeps type Repaint unless game code sets it; in Unity it changes as OnGUI is
	/// called for Layout, Repaint and input events.
	/// </summary>
	public class Event { public EventType type = EventType.Repaint; public static Event current = new Event(); }

	public static class GUI
	{
		public delegate void WindowFunction(int id);
		public static GUISkin skin;
		public static Color contentColor = Color.white;
		public static Color color = Color.white;

		static List<string> pass = new List<string>();
		/// <summary>What the last finished OnGUI pass showed, one control a line.</summary>
		public static List<string> Screen = new List<string>();
		static string pendingClick;
		static int pendingOccurrence;
		static int pendingToggle;
		static readonly Dictionary<string, string> pendingText = new Dictionary<string, string>();
		static readonly Dictionary<int, float> pendingSlider = new Dictionary<int, float>();
		static string nextControlName;
		static int toggleCount, sliderCount;

		/// <summary>Host side: press the button with this text in the next pass (the first, or the Nth of that text).</summary>
		public static void Click(string text, int occurrence = 1) { pendingClick = text; pendingOccurrence = occurrence; }
		/// <summary>Host side: flip toggle number N (from 1, as the screen numbers them) in the next pass.</summary>
		public static void Toggle(int number) { pendingToggle = number; }
		/// <summary>Host side: the text that the named text field takes in the next pass.</summary>
		public static void Type(string controlName, string text) { pendingText[controlName] = text; }
		/// <summary>Host side: the value that slider number N takes in the next pass.</summary>
		public static void Slide(int number, float value) { pendingSlider[number] = value; }

		internal static void Reset() { pass = new List<string>(); Screen = new List<string>(); pendingClick = null; pendingToggle = 0; pendingText.Clear(); pendingSlider.Clear(); skin = null; contentColor = Color.white; }
		internal static void BeginPass() { pass = new List<string>(); toggleCount = 0; sliderCount = 0; nextControlName = null; }
		internal static void EndPass() { Screen = pass; pendingClick = null; pendingToggle = 0; pendingText.Clear(); pendingSlider.Clear(); }
		internal static void Record(string line) { pass.Add(line); }
		static string Tint() { return contentColor == Color.white ? string.Empty : " " + contentColor; }

		/// <summary>
		/// The window function runs at once and the rectangle comes back unchanged, so a window
		/// never moves; Unity returns the window's rectangle after any dragging.
		/// </summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Record("== " + text + " ==");
			func(id);
			return clientRect;
		}
		public static void DragWindow() { }
		public static void SetNextControlName(string name) { nextControlName = name; }
		/// <summary>
		/// FocusControl does nothing here; in Unity it gives keyboard focus to the named control.
		/// </summary>
		public static void FocusControl(string name) { }
		public static void DrawTexture(Rect position, Texture image) { }

		internal static bool Button(string text, string kind)
		{
			Record("[" + text + "]" + kind + Tint());
			if (pendingClick != null && pendingClick == text && --pendingOccurrence == 0) { pendingClick = null; return true; }
			return false;
		}
		internal static bool Toggle(bool value, string label)
		{
			toggleCount++;
			bool result = pendingToggle == toggleCount ? !value : value;
			if (pendingToggle == toggleCount) pendingToggle = 0;
			Record("toggle " + toggleCount + ": " + (result ? "[x]" : "[ ]") + label);
			return result;
		}
		/// <summary>The field's text, or what the host typed into the field of the next control name.</summary>
		static string Typed(string text, out string name)
		{
			name = nextControlName ?? "?";
			nextControlName = null;
			string typed;
			if (pendingText.TryGetValue(name, out typed)) { text = typed; pendingText.Remove(name); }
			return text;
		}
		internal static string TextField(string text, int maxLength)
		{
			string name;
			text = Typed(text, out name);
			if (maxLength >= 0 && text != null && text.Length > maxLength) text = text.Substring(0, maxLength);
			Record("field " + name + ": " + text);
			return text;
		}
		internal static string PasswordField(string password, char maskChar)
		{
			string name;
			password = Typed(password, out name);
			Record("field " + name + ": " + new string(maskChar, password == null ? 0 : password.Length));
			return password;
		}
		internal static float Slider(float value, float min, float max)
		{
			sliderCount++;
			float result;
			if (pendingSlider.TryGetValue(sliderCount, out result)) pendingSlider.Remove(sliderCount); else result = value;
			result = Mathf.Clamp(result, min, max);
			Record("slider " + sliderCount + ": " + result.ToString("0.###", CultureInfo.InvariantCulture) + " (" + min + ".." + max + ")");
			return result;
		}
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Record(text + (GUI.contentColor == Color.white ? string.Empty : " " + GUI.contentColor)); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(text, string.Empty); }
		public static bool RepeatButton(string text, params GUILayoutOption[] options) { return GUI.Button(text, " (hold)"); }
		public static bool Toggle(bool value, Texture image, params GUILayoutOption[] options) { return GUI.Toggle(value, string.Empty); }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUI.Toggle(value, " " + text); }
		public static string TextField(string text, params GUILayoutOption[] options) { return GUI.TextField(text, -1); }
		public static string TextField(string text, int maxLength, params GUILayoutOption[] options) { return GUI.TextField(text, maxLength); }
		public static string PasswordField(string password, char maskChar, params GUILayoutOption[] options) { return GUI.PasswordField(password, maskChar); }
		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return GUI.Slider(value, leftValue, rightValue); }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(string style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(string style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		/// <summary>
		/// The scroll position is returned as given, so a scroll view never scrolls; Unity returns
		/// the position moved by the user's scrolling.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void Space(float pixels) { }
	}
}
