// The start's commands: tap, swipe, pinch, key, wait, move, show, list and seed (quit is in Program).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

static class Commands {
	public static bool Run(string[] w) {
		switch (w[0]) {
		case "tap": return Tap(w[1]);
		case "swipe": Drag(new[] { Center() }, new[] { new Vector2(w[1] == "left" ? -200 : 200, 0) }); return true;
		case "pinch":
			float d = w[1] == "in" ? -60 : 60;
			Vector2 c = Center();
			Drag(new[] { c - new Vector2(100, 0), c + new Vector2(100, 0) }, new[] { new Vector2(-d, 0), new Vector2(d, 0) });
			return true;
		case "key": if (w[1] != "escape") return false; Host.PressKey(KeyCode.Escape); Host.Frame(); return true;
		case "wait": Host.Run(Num(w[1])); return true;
		case "move": {
			GameObject g = Active(w[1]);
			if (g == null) return Missing(w[1]);
			g.transform.position = new Vector3(Num(w[2]), Num(w[3]), Num(w[4]));
			Host.Frame();
			return true;
		}
		case "show": Show(); return true;
		case "list": List(w[1]); return true;
		case "seed": UnityEngine.Random.seed = (int)Num(w[1]); return true;
		}
		return false;
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static Vector2 Center() { return new Vector2(Screen.width / 2, Screen.height / 2); }
	static bool Missing(string name) { Console.WriteLine("no active object " + name); return true; }

	// the last made active object of that name (a clone or a list item over its prefab's place); on screen first
	static GameObject Active(string name, bool onScreen = false) {
		GameObject found = null, seen = null;
		Camera[] cams = Cameras();
		foreach (GameObject g in Host.AllObjects) if (g.name == name && g.activeInHierarchy) {
			found = g;
			if (onScreen && Array.Exists(cams, c => Sees(c, g))) seen = g;
		}
		return seen ?? found;
	}

	// touch the object where the camera that sees its layer shows it, hold 0.2 s, release
	static bool Tap(string name) {
		GameObject g = Active(name, true);
		if (g == null) return Missing(name);
		Collider col = g.collider;
		Vector3 at = col != null ? col.bounds.center : g.transform.position;
		Camera cam = null;
		foreach (Camera c in Cameras())
			if ((c.cullingMask & (1 << g.layer)) != 0 && (cam == null || c.depth > cam.depth)) cam = c;
		if (cam == null) return Missing(name);
		Vector3 p = cam.WorldToScreenPoint(at);
		Host.SetTouches(new Vector2(p.x, p.y));
		Host.Run(0.2f);
		Host.SetTouches();
		Host.Frame();
		Host.Frame();
		return true;
	}

	// fingers put down, moved by the given offsets over a third of a second, lifted
	static void Drag(Vector2[] from, Vector2[] by) {
		Host.SetTouches(from);
		Host.Frame();
		for (int i = 1; i <= 10; i++) {
			Vector2[] at = new Vector2[from.Length];
			for (int f = 0; f < from.Length; f++) at[f] = from[f] + by[f] * (i / 10f);
			Host.SetTouches(at);
			Host.Frame();
		}
		Host.SetTouches();
		Host.Frame();
		Host.Frame();
	}

	// one line per active text that a camera shows: path/of/object: text
	static void Show() {
		Camera[] cams = Cameras();
		foreach (GameObject g in Host.AllObjects) {
			if (!g.activeInHierarchy || !Array.Exists(cams, c => Sees(c, g))) continue;
			foreach (Component c in g.GetComponents<Component>()) {
				string text = c is exSpriteFont ? ((exSpriteFont)c).text : c is SpriteText ? ((SpriteText)c).Text
					: c is GUIText ? ((GUIText)c).text : c is UIButton ? ((UIButton)c).Text : null;
				if (!string.IsNullOrEmpty(text)) Console.WriteLine(Path(g.transform) + ": " + text.Replace("\n", "\\n"));
			}
		}
	}
	static Camera[] Cameras() { return Array.ConvertAll(UnityEngine.Object.FindObjectsOfType(typeof(Camera)), o => (Camera)o); }
	static bool Sees(Camera c, GameObject g) {
		Vector3 v = c.WorldToViewportPoint(g.transform.position), s = g.transform.lossyScale;
		if (s.x == 0 || s.y == 0) return false;	// scaled away
		return (c.cullingMask & (1 << g.layer)) != 0 && v.z > 0 && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
	}
	static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

	// `list NAME`: each active object whose name starts with NAME: path, position, rotation, scale, "off" for a hidden
	// renderer, the clips playing, a sprite's width
	static void List(string name) {
		foreach (GameObject g in Host.AllObjects) {
			if (!g.activeInHierarchy || !g.name.StartsWith(name)) continue;
			Transform t = g.transform;
			string line = Path(t) + " " + V(t.position) + " rot " + V(t.eulerAngles) + " scale " + V(t.localScale);
			if (g.GetComponent<Renderer>() != null && !g.GetComponent<Renderer>().enabled) line += " off";
			Animation a = g.GetComponent<Animation>();
			if (a != null) foreach (AnimationState s in a) if (a.IsPlaying(s.name)) line += " playing " + s.name;
			exPlane p = g.GetComponent<exPlane>();
			if (p != null) line += " width " + F(p.width);
			Console.WriteLine(line);
		}
	}
	static string F(float f) { f = (float)Math.Round(f, 2); return (f == 0 ? 0 : f).ToString("0.##", CultureInfo.InvariantCulture); }
	static string V(Vector3 v) { return "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")"; }
}
