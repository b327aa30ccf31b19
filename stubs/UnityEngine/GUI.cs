// Stands in for the Unity engine's immediate-mode GUI: nothing is drawn; each element is kept for the frame, and a click is taken by the first button or slider that holds it.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class GUI {
		public static GUISkin skin = new GUISkin();
		public static List<(string kind, Rect rect, string content)> drawn = new List<(string, Rect, string)>();

		static bool Take(Rect rect) {
			if (Input.click is not Vector2 point || !rect.Contains(point))
				return false;
			Input.click = null;
			return true;
		}

		public static void Label(Rect position, string text, GUIStyle style) => drawn.Add(("label", position, text));

		public static void DrawTexture(Rect position, Texture2D image) => drawn.Add(("texture", position, image.name));

		public static bool Button(Rect position, Texture2D image) => Button(position, image.name);

		public static bool Button(Rect position, string text, GUIStyle style = null) {
			drawn.Add(("button", position, text));
			return Take(position);
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) {
			float x = Input.click?.x ?? 0;
			if (Take(position))
				value = leftValue + (x - position.x) / position.width * (rightValue - leftValue);
			value = Math.Clamp(value, leftValue, rightValue);
			drawn.Add(("slider", position, value.ToString()));
			return value;
		}
	}

	public class GUISkin {
		public GUIStyle horizontalSliderThumb;
	}

	public class GUIStyle {
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
		public static GUIStyle none => new GUIStyle();
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public static class Screen {
		/// <summary>
		/// The screen is fixed at 480 by 800 in this stub, unlike Unity, where these report the
		/// actual display size.
		/// </summary>
		public static int width => 480;
		public static int height => 800;
	}
}
