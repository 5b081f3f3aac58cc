// Stand-in for the Unity engine (UnityEngine 4.x API): Input (set by the host), Event, GUI records.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly bool[] held = new bool[3], was = new bool[3], down = new bool[3], up = new bool[3];
		static Touch[] list = new Touch[0];

		public static Vector3 mousePosition;
		public static Touch[] touches { get => (Touch[])list.Clone(); set => list = value ?? new Touch[0]; }
		public static int touchCount => list.Length;
		public static Touch GetTouch(int index) => list[index];
		public static bool GetMouseButton(int button) => held[button];
		public static bool GetMouseButtonDown(int button) => down[button];
		public static bool GetMouseButtonUp(int button) => up[button];

		// Host side; the down/up edges show from the next Step.
		public static void SetMouseButton(int button, bool pressed) => held[button] = pressed;

		internal static void BeginFrame()
		{
			for (int i = 0; i < 3; i++)
			{
				down[i] = held[i] && !was[i];
				up[i] = !held[i] && was[i];
				was[i] = held[i];
			}
		}

		internal static void Reset()
		{
			for (int i = 0; i < 3; i++)
				held[i] = was[i] = down[i] = up[i] = false;
			list = new Touch[0];
			mousePosition = Vector3.zero;
		}
	}

	public enum EventType { MouseDown, MouseUp, MouseMove, MouseDrag, KeyDown, KeyUp, ScrollWheel, Repaint, Layout, DragUpdated, DragPerform, Ignore, Used }

	// One per frame: MouseDown when a button went down or a touch began, else Repaint.
	public sealed class Event
	{
		public static Event current = new Event();
		public EventType type = EventType.Repaint;
		public EventType rawType = EventType.Repaint;
		public Vector2 mousePosition;

		internal static void BeginFrame()
		{
			var t = Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2) ? EventType.MouseDown : EventType.Repaint;
			Vector2 at = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			for (int i = 0; i < Input.touchCount && t != EventType.MouseDown; i++)
				if (Input.GetTouch(i).phase == TouchPhase.Began)
				{
					t = EventType.MouseDown;
					at = Input.GetTouch(i).position;
				}
			// Only MouseDown or Repaint comes out, one event per frame; Unity also raises Layout,
			// MouseUp and other events, calling OnGUI once for each.
			current = new Event { type = t, rawType = t, mousePosition = new Vector2(at.x, Screen.height - at.y) };
		}
	}

	public class GUISkin : ScriptableObject { }

	public static class GUI
	{
		public static GUISkin skin;
		public static void Label(Rect position, string text) => GUILayout.drawn.Add("Label:" + text);
	}

	// Keeps what the last frame drew ("Label:text", "Button:text").
	public static class GUILayout
	{
		public static readonly List<string> drawn = new List<string>();

		public static void Label(string text) => drawn.Add("Label:" + text);
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void Space(float pixels) { }

		public static bool Button(string text)
		{
			drawn.Add("Button:" + text);
			// Every button reports a click on any frame that has a MouseDown, wherever the press
			// was; Unity's Button returns true only on release over that button.
			return Event.current.type == EventType.MouseDown;
		}
	}
}
