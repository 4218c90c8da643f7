// Stand-in for the Unity engine (UnityEngine.dll): built-in components (camera, colliders, rigidbody, animation, audio,
// light, renderers, particles, GUI elements) and the assets they hold (clips, materials, textures, fonts).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine {

/// <summary>
/// Imitates Unity's built-in components and assets with plain fields and small computations,
/// without an engine behind them. Camera maps between world, viewport and screen from its transform
/// and the screen size. Animation and audio states are timed against Time.now, and Animation brings
/// its states up to date through Tick when it is played or queried. Renderer copies its shared
/// material on first access. Texture2D keeps a Color array that it can write out as a PNG.
/// </summary>
public sealed class Camera : Behaviour {
	public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5, depth;
	public bool orthographic;
	public Rect rect = new Rect(0, 0, 1, 1);
	public int cullingMask = -1;
	public RenderTexture targetTexture;
	// the first enabled camera on an active object tagged "MainCamera"
	public static Camera main {
		get {
			foreach (GameObject g in Host.objects) if (g.tag == "MainCamera" && g.activeInHierarchy) {
				Camera c = g.GetComponent<Camera>();
				if (c != null && c.on) return c;
			}
			return null;
		}
	}
	public static Camera mainCamera { get { return main; } }
	Rect Pixels { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
	float Aspect { get { Rect p = Pixels; return p.height == 0 ? 1 : p.width / p.height; } }
	float TanHalf { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }
	public Vector3 WorldToViewportPoint(Vector3 position) {
		Transform t = transform;
		Vector3 v = Quaternion.Inverse(t.rotation) * (position - t.position);
		if (orthographic) return new Vector3(v.x / (2 * orthographicSize * Aspect) + 0.5f, v.y / (2 * orthographicSize) + 0.5f, v.z);
		float d = v.z == 0 ? 1e-6f : v.z;
		return new Vector3(v.x / (d * TanHalf * Aspect) * 0.5f + 0.5f, v.y / (d * TanHalf) * 0.5f + 0.5f, v.z);
	}
	public Vector3 WorldToScreenPoint(Vector3 position) {
		Vector3 v = WorldToViewportPoint(position);
		Rect p = Pixels;
		return new Vector3(p.x + v.x * p.width, p.y + v.y * p.height, v.z);
	}
	// The ray starts on the near plane.
	public Ray ScreenPointToRay(Vector3 position) {
		Rect p = Pixels;
		float x = (p.width == 0 ? 0 : (position.x - p.x) / p.width) * 2 - 1, y = (p.height == 0 ? 0 : (position.y - p.y) / p.height) * 2 - 1;
		Transform t = transform;
		if (orthographic) return new Ray(t.position + t.rotation * new Vector3(x * orthographicSize * Aspect, y * orthographicSize, nearClipPlane), t.forward);
		Vector3 d = new Vector3(x * TanHalf * Aspect, y * TanHalf, 1);
		return new Ray(t.position + t.rotation * (d * nearClipPlane), t.rotation * d);
	}
}

public abstract class Collider : Component {
	public bool enabled = true, isTrigger;
	// the world box
	public Bounds bounds { get { return WorldBox(); } }
	internal abstract Bounds WorldBox();
	internal Rigidbody attachedRigidbody { get { for (Transform t = transform; t != null; t = t.par) { Rigidbody r = t.go.GetComponent<Rigidbody>(); if (r != null) return r; } return null; } }
}

public sealed class BoxCollider : Collider {
	public Vector3 center, size = Vector3.one;
	// the box that holds the collider's eight corners, turned and scaled with its transform
	internal override Bounds WorldBox() {
		Transform t = transform;
		Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
		for (int i = 0; i < 8; i++) {
			Vector3 c = t.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)));
			lo = new Vector3(Math.Min(lo.x, c.x), Math.Min(lo.y, c.y), Math.Min(lo.z, c.z));
			hi = new Vector3(Math.Max(hi.x, c.x), Math.Max(hi.y, c.y), Math.Max(hi.z, c.z));
		}
		return new Bounds((lo + hi) * 0.5f, hi - lo);
	}
}

// No dynamics in the stand-in: nothing falls or is pushed by itself, so forces move nothing.
public sealed class Rigidbody : Component {
	public bool isKinematic, useGravity = true;
	public void AddForce(Vector3 force) {}
	public void AddTorque(Vector3 torque) {}
}

public class Collision {
	internal Collider other;
	internal Collision(Collider other) { this.other = other; }
}

public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4 }
public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

public sealed class AnimationClip : Object {
	internal float len;
	internal AnimationClip() {}
	// host side: a clip of that many seconds
	public AnimationClip(string name, float length) { objName = name; len = length; }
	public float length { get { return len; } }
}

// A clip's playing state; time runs in game time from where it was started.
[Serializable]
public sealed class AnimationState {
	internal Animation owner;
	internal AnimationClip clipRef;
	internal string stateName;
	internal bool playing;
	internal double since;
	internal float at, spd = 1;
	internal WrapMode wrap;
	public string name { get { return stateName; } }
	public AnimationClip clip { get { return clipRef; } }
	public float length { get { return clipRef != null ? clipRef.len : 0; } }
	public float speed { get { return spd; } set { owner.Tick(); at = time; since = Time.now; spd = value; } }
	public float time { get { return playing ? at + (float)(Time.now - since) * spd : at; } set { at = value; since = Time.now; } }
	public WrapMode wrapMode { get { return wrap; } set { wrap = value; } }
	internal bool Endless {
		get {
			WrapMode w = wrap != WrapMode.Default ? wrap : owner.wrap;
			return w == WrapMode.Loop || w == WrapMode.PingPong || spd == 0;
		}
	}
	// game time when it runs out
	internal double End { get { return since + ((spd > 0 ? length : 0) - at) / spd; } }
	internal void Start(double now) { playing = true; since = now; }
	internal void Halt() { playing = false; at = 0; }
}

public sealed class Animation : Behaviour, IEnumerable {
	internal List<AnimationState> states = new List<AnimationState>();
	internal List<AnimationState> queue = new List<AnimationState>();
	internal WrapMode wrap;
	public AnimationClip clip;
	public bool playAutomatically = true;
	public WrapMode wrapMode { get { return wrap; } set { wrap = value; } }
	internal override void OnAwake() { if (playAutomatically && clip != null) Play(); }
	// brings the states up to the game time: finished ones stop, queued ones follow them
	internal void Tick() {
		double now = Time.now;
		for (;;) {
			double last = double.MinValue;
			foreach (AnimationState s in states) if (s.playing && !s.Endless && s.End <= now + 1e-6) { last = Math.Max(last, s.End); s.Halt(); }
			if (queue.Count == 0 || states.Exists(s => s.playing)) return;
			AnimationState q = queue[0];
			queue.RemoveAt(0);
			q.at = 0;
			q.Start(last == double.MinValue ? now : last);
		}
	}
	AnimationState State(string name) { return states.Find(s => s.stateName == name); }
	public AnimationState this[string name] { get { Tick(); return State(name); } }
	public void AddClip(AnimationClip clip, string newName) {
		AnimationState s = State(newName);
		if (s == null) states.Add(s = new AnimationState { owner = this, stateName = newName });
		s.clipRef = clip;
	}
	public void RemoveClip(AnimationClip clip) { states.RemoveAll(s => s.clipRef == clip); queue.RemoveAll(s => s.clipRef == clip); }
	public AnimationClip GetClip(string name) { AnimationState s = State(name); return s != null ? s.clipRef : null; }
	public bool Play() {
		if (clip != null && State(clip.name) == null) AddClip(clip, clip.name);
		string n = clip != null ? clip.name : states.Count > 0 ? states[0].stateName : null;
		return n != null && Play(n);
	}
	// stops the others; a state already playing goes on from where it is
	public bool Play(string animation) {
		Tick();
		AnimationState s = State(animation);
		if (s == null) return false;
		queue.Clear();
		foreach (AnimationState o in states) if (o != s && o.playing) o.Halt();
		if (!s.playing) s.Start(Time.now);
		Tick();
		return true;
	}
	public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }
	internal AnimationState PlayQueued(string animation, QueueMode queue) {
		Tick();
		AnimationState s = State(animation);
		if (s == null) return null;
		if (queue == QueueMode.PlayNow || !states.Exists(o => o.playing)) { if (!s.playing) { s.at = 0; s.Start(Time.now); } }
		else if (!this.queue.Contains(s)) this.queue.Add(s);
		Tick();
		return s;
	}
	/// <summary>
	/// fadeLength is ignored in this stub, so the clip starts or is queued with no blend, unlike
	/// Unity, which cross-fades over that many seconds.
	/// </summary>
	public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return PlayQueued(animation, queue); }
	public void Stop() { queue.Clear(); foreach (AnimationState s in states) s.Halt(); }
	public bool IsPlaying(string name) { Tick(); AnimationState s = State(name); return s != null && s.playing; }
	public bool isPlaying { get { Tick(); return states.Exists(s => s.playing); } }
	public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
}

public sealed class AudioClip : Object {
	internal float len;
	internal AudioClip() {}
	// host side: a clip of that many seconds
	public AudioClip(string name, float length) { objName = name; len = length; }
	public float length { get { return len; } }
}

public sealed class AudioSource : Behaviour {
	public AudioClip clip;
	public bool loop, playOnAwake = true;
	internal bool playing;
	internal double since;
	internal override void OnAwake() { if (playOnAwake && clip != null) Play(); }
	public void Play() { playing = true; since = Time.now; }
	/// <summary>
	/// The body is empty in this stub: no sound plays and the source's state does not change,
	/// unlike Unity, which plays the clip once on this source.
	/// </summary>
	public void PlayOneShot(AudioClip clip) {}
	public bool isPlaying { get { return playing && clip != null && (loop || Time.now < since + clip.len); } }
}

public sealed class Light : Behaviour {
	public Color color = Color.white;
	public float intensity = 1, spotAngle = 30;
	public int cullingMask = -1;
}

public class Renderer : Component {
	public bool enabled = true;
	internal Material shared, own;
	public Material sharedMaterial { get { return shared; } set { shared = value; own = null; } }
	// the renderer's own copy of its material, made on first use
	public Material material {
		get { if (own == null) { own = shared != null ? (Material)shared.CloneAsset() : new Material(); shared = own; } return own; }
		set { shared = own = value; }
	}
}

public sealed class SkinnedMeshRenderer : Renderer {
	public Transform[] bones = new Transform[0];
}

public sealed class LineRenderer : Renderer {
	internal Color start = Color.white, end = Color.white;
	public void SetColors(Color start, Color end) { this.start = start; this.end = end; }
}

// Legacy particles: a count of live particles, nothing drawn.
public sealed class ParticleEmitter : Component {
	public bool emit = true;
	internal int particles;
	public void Emit() { Emit(1); }
	public void Emit(int count) { particles += count; }
	public void ClearParticles() { particles = 0; }
}

public sealed class GUIText : Behaviour {
	public string text = "";
	public Font font;
	public Vector2 pixelOffset;
	Material mat;
	public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
}

public sealed class GUITexture : Behaviour {
	public Texture texture;
	public Rect pixelInset;
}

public sealed class Material : Object {
	public Color color = Color.white;
	public Texture mainTexture;
	/// <summary>
	/// Unity has no public parameterless Material constructor; it needs a shader or another
	/// material, while this stub builds a white material with no texture.
	/// </summary>
	public Material() {}
}

public class Texture : Object {}

public sealed class RenderTexture : Texture {}

public enum TextureFormat { RGB24 = 3 }

public sealed class Texture2D : Texture {
	internal int w, h;
	internal Color[] pixels = new Color[0];
	internal Texture2D() {}
	/// <summary>
	/// format and mipmap are ignored in this stub, unlike Unity, where they set the pixel format
	/// and whether mip levels are kept; the pixels start as a zeroed Color array.
	/// </summary>
	public Texture2D(int width, int height, TextureFormat format, bool mipmap) { w = width; h = height; pixels = new Color[w * h]; }
	// Copies from the screen; nothing is drawn on the stand-in's screen, so what it reads is black. As in Unity, the
	// screen is there to read only once the frame is drawn (after WaitForEndOfFrame); else nothing is read.
	public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) {
		if (!Host.drawing) {
			Debug.LogError("ReadPixels was called to read pixels from system frame buffer, while not inside drawing frame.");
			return;
		}
		for (int y = 0; y < (int)source.height; y++) for (int x = 0; x < (int)source.width; x++) {
			int tx = destX + x, ty = destY + y;
			if (tx >= 0 && ty >= 0 && tx < w && ty < h) pixels[ty * w + tx] = new Color(0, 0, 0, 1);
		}
	}
	// A real PNG of the pixels (RGB, 8 bits).
	public byte[] EncodeToPNG() {
		MemoryStream raw = new MemoryStream();
		using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			for (int y = h - 1; y >= 0; y--) {
				z.WriteByte(0);
				for (int x = 0; x < w; x++) { Color c = pixels[y * w + x]; z.WriteByte(Byte(c.r)); z.WriteByte(Byte(c.g)); z.WriteByte(Byte(c.b)); }
			}
		MemoryStream png = new MemoryStream();
		png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
		Chunk(png, "IHDR", new byte[] { (byte)(w >> 24), (byte)(w >> 16), (byte)(w >> 8), (byte)w, (byte)(h >> 24), (byte)(h >> 16), (byte)(h >> 8), (byte)h, 8, 2, 0, 0, 0 });
		Chunk(png, "IDAT", raw.ToArray());
		Chunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}
	static byte Byte(float f) { return (byte)Math.Round(Mathf.Clamp01(f) * 255); }
	static void Chunk(Stream s, string type, byte[] data) {
		byte[] body = new byte[4 + data.Length];
		for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
		Array.Copy(data, 0, body, 4, data.Length);
		uint crc = 0xffffffff;
		foreach (byte b in body) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1; }
		crc ^= 0xffffffff;
		s.Write(new byte[] { (byte)(data.Length >> 24), (byte)(data.Length >> 16), (byte)(data.Length >> 8), (byte)data.Length }, 0, 4);
		s.Write(body, 0, body.Length);
		s.Write(new byte[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc }, 0, 4);
	}
}

public sealed class Font : Object {}

}
