// Stand-in for Unity's immediate-mode GUI (UnityEngine IMGUI): draws textures into the screen buffer and records what each OnGUI pass shows.
using System;

namespace UnityEngine
{
	public class GUIStyle
	{
		public string name { get; set; }
	}

	public class GUISkin : Object
	{
		public GUIStyle GetStyle(string styleName) { return new GUIStyle { name = styleName }; }
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static GUISkin skin { get; } = new GUISkin();

		/// <summary>True when the host pressed this caption for this pass; the first button with it takes the press.</summary>
		public static bool Button(Rect position, string text)
		{
			Engine.GuiDrawn.Add(text);
			if (Engine.pressedButton != text) return false;
			Engine.pressedButton = null;
			return true;
		}

		/// <summary>
		/// An empty body: no window moves, whereas Unity's DragWindow lets the mouse drag the
		/// window.
		/// </summary>
		public static void DragWindow() { }

		/// <summary>Blends the texture over the screen in GUI coordinates (top left origin); a negative width or height mirrors it.</summary>
		public static void DrawTexture(Rect position, Texture image)
		{
			if (image == null) return;
			Engine.GuiTextures.Add(image);
			Texture screen = Screen.texture;
			Color[] src = image.Pixels();
			int tw = image.width, th = image.height;
			float x0 = Math.Min(position.x, position.x + position.width), y0 = Math.Min(position.y, position.y + position.height);
			float rw = Math.Abs(position.width), rh = Math.Abs(position.height);
			if (tw == 0 || th == 0 || src.Length < tw * th || rw < 1 || rh < 1) return;
			// GUI.matrix is not applied, so rotations and scales set through GUIUtility do not
			// move what is drawn, unlike Unity, where it transforms all GUI drawing.
			for (int gy = Math.Max(0, (int)y0); gy < Math.Min(screen.h, (int)(y0 + rh)); gy++)
				for (int gx = Math.Max(0, (int)x0); gx < Math.Min(screen.w, (int)(x0 + rw)); gx++)
				{
					float u = (gx + 0.5f - x0) / rw, v = 1 - (gy + 0.5f - y0) / rh;
					if (position.width < 0) u = 1 - u;
					if (position.height < 0) v = 1 - v;
					Color c = src[Math.Min(th - 1, (int)(v * th)) * tw + Math.Min(tw - 1, (int)(u * tw))];
					int i = (screen.h - 1 - gy) * screen.w + gx;
					Color d = screen.pixels[i];
					screen.pixels[i] = new Color(c.r * c.a + d.r * (1 - c.a), c.g * c.a + d.g * (1 - c.a), c.b * c.a + d.b * (1 - c.a), 1);
				}
		}
	}

	public static class GUILayout
	{
		/// <summary>Draws the window's contents at once and keeps its rect.</summary>
		public static Rect Window(int id, Rect clientRect, GUI.WindowFunction func, string text, GUIStyle style)
		{
			Engine.GuiDrawn.Add(text);
			func(id);
			return clientRect;
		}

		public static void Label(string text) { Engine.GuiDrawn.Add(text); }
		public static void Label(Texture image) { if (image != null) Engine.GuiTextures.Add(image); }
		public static bool Button(string text) { return GUI.Button(new Rect(), text); }
		/// <summary>
		/// Only clamps the given value; no slider is drawn or dragged, unlike Unity.
		/// </summary>
		public static float HorizontalSlider(float value, float leftValue, float rightValue) { return Mathf.Clamp(value, leftValue, rightValue); }
		public static void Space(float pixels) { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			AroundPivot(Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0, 0, angle), Vector3.one), pivotPoint);
		}

		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
		{
			AroundPivot(Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scale.x, scale.y, 1)), pivotPoint);
		}

		static void AroundPivot(Matrix4x4 m, Vector2 pivot)
		{
			Vector3 p = new Vector3(pivot.x, pivot.y, 0);
			GUI.matrix = Matrix4x4.TRS(p, Quaternion.identity, Vector3.one) * m * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}
}
