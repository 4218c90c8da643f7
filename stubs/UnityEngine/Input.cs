// Stand-in for the Unity engine (UnityEngine.dll): Input (touches, mouse, keys) fed by the host, with Unity's touch phases.
using System;
using System.Collections.Generic;

namespace UnityEngine {

/// <summary>
/// Imitates Unity's Input from positions the host feeds. NextFrame compares them with the last
/// frame to build touches and their phases. It mirrors touch 0 onto the mouse and turns keys
/// pressed since then into this frame's key-downs, which EndFrame clears.
/// </summary>
public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
public enum KeyCode { Escape = 27 }

public struct Touch {
	internal int id;
	internal Vector2 pos, delta;
	internal TouchPhase ph;
	public int fingerId { get { return id; } }
	public Vector2 position { get { return pos; } }
	public Vector2 deltaPosition { get { return delta; } }
	public TouchPhase phase { get { return ph; } }
}

public static class Input {
	static Vector2[] fed = new Vector2[0];
	static Vector2?[] held = new Vector2?[0];
	static Touch[] touches = new Touch[0];
	static Vector3 mouse;
	static bool mouseDown, mouseHeld, mouseUp;
	static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
	static bool multi = true;
	public static bool multiTouchEnabled { get { return multi; } set { multi = value; } }
	public static int touchCount { get { return touches.Length; } }
	public static Touch GetTouch(int index) { return touches[index]; }
	public static Vector3 mousePosition { get { return mouse; } }
	/// <summary>
	/// In this stub any button but 0 always gives false, unlike Unity, which also reports the right
	/// and middle buttons.
	/// </summary>
	public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
	public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
	public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
	public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	// "Fire1" is the left mouse button (finger 0)
	public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && mouseDown; }

	internal static void Feed(Vector2[] positions) { fed = (Vector2[])positions.Clone(); }
	internal static void Press(KeyCode key) { pressed.Add(key); }
	internal static void Reset() {
		fed = new Vector2[0]; held = new Vector2?[0]; touches = new Touch[0];
		mouse = Vector3.zero; mouseDown = mouseHeld = mouseUp = false;
		pressed.Clear(); down.Clear();
	}
	// This frame's touches from what the host holds down now against the last frame.
	internal static void NextFrame() {
		Vector2[] now = multi || fed.Length <= 1 ? fed : new Vector2[] { fed[0] };
		List<Touch> list = new List<Touch>();
		int n = Math.Max(now.Length, held.Length);
		Vector2?[] next = new Vector2?[now.Length];
		for (int i = 0; i < n; i++) {
			bool was = i < held.Length && held[i].HasValue, isDown = i < now.Length;
			Touch t = new Touch { id = i };
			if (isDown) {
				t.pos = now[i];
				next[i] = now[i];
				if (!was) t.ph = TouchPhase.Began;
				else { t.delta = now[i] - held[i].Value; t.ph = Vector2.Same(t.delta, Vector2.zero) ? TouchPhase.Stationary : TouchPhase.Moved; }
			} else if (was) { t.pos = held[i].Value; t.ph = TouchPhase.Ended; }
			else continue;
			list.Add(t);
		}
		held = next;
		touches = list.ToArray();
		mouseDown = mouseHeld = mouseUp = false;
		if (touches.Length > 0 && touches[0].id == 0) {
			Touch f = touches[0];
			mouse = new Vector3(f.pos.x, f.pos.y, 0);
			mouseDown = f.ph == TouchPhase.Began;
			mouseUp = f.ph == TouchPhase.Ended;
			mouseHeld = !mouseUp;
		}
		down = pressed;
		pressed = new HashSet<KeyCode>();
	}
	internal static void EndFrame() { down.Clear(); }
}

}
