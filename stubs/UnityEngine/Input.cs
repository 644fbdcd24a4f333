// Stand-in for Unity's input (UnityEngine): mouse and touches as the host sets them.
using System;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static bool held, down, up;
		internal static Touch[] touches = new Touch[0];

		public static Vector3 mousePosition { get; private set; }
		public static bool multiTouchEnabled { get; set; } = true;

		/// <summary>One touch at most while multi-touch is off.</summary>
		public static int touchCount { get { return multiTouchEnabled ? touches.Length : Math.Min(1, touches.Length); } }
		public static Touch GetTouch(int index) { return touches[index]; }

		/// <summary>
		/// Only button 0 is ever held here; Unity also reports the other mouse buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		internal static void BeginFrame()
		{
			mousePosition = Engine.hostMouse;
			down = Engine.hostButton && !held;
			up = !Engine.hostButton && held;
			held = Engine.hostButton;
		}

		internal static void Reset()
		{
			held = down = up = false;
			touches = new Touch[0];
			mousePosition = Vector3.zero;
			multiTouchEnabled = true;
		}
	}
}
