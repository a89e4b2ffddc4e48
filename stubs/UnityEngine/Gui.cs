// Stand-in for the game engine's immediate-mode GUI: each draw adds a line to the frame's screen
// (Host.screen) with its rect, its text or texture and GUI.color's alpha; nothing is drawn.
namespace UnityEngine
{
	public enum TextAnchor { UpperCenter, MiddleCenter, LowerCenter }

	public enum ScaleMode { ScaleToFit }

	public class GUIStyle
	{
		public TextAnchor alignment;
	}

	public static class GUI
	{
		public static Color color = Color.white;

		public static void Box(Rect position, string text, GUIStyle style)
		{
			Host.Draw("Box", position, "\"" + text + "\"");
		}

		public static void Box(Rect position, Texture image, GUIStyle style)
		{
			Host.Draw("Box", position, image.name);
		}

		public static void Label(Rect position, string text)
		{
			Host.Draw("Label", position, "\"" + text + "\"");
		}

		/// <summary>True when the pass's click falls inside the button.</summary>
		public static bool Button(Rect position, string text)
		{
			Host.Draw("Button", position, "\"" + text + "\"");
			return Clicked(position);
		}

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			Host.Draw("Button", position, image.name);
			return Clicked(position);
		}

		static bool Clicked(Rect position)
		{
			return Event.current.type == EventType.MouseUp && position.Contains(Event.current.mousePosition);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			Host.Draw("DrawTexture", position, image.name);
		}
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture)
		{
			Host.Draw("DrawTexture", screenRect, texture.name);
		}
	}
}
