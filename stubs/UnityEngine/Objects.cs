// Stand-in for the Unity engine (UnityEngine.dll): Object, GameObject, Component, Transform, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

/// <summary>
/// Scene objects live here as plain C# objects. A GameObject owns its Transform, which is first in
/// its component list, plus the components attached to it. Parentage lives in the Transforms'
/// parent and child lists, and an object counts as active only while it is in the scene, not
/// destroyed, switched on, and every parent is active too. Destroying only sets a flag, which Dead
/// reads, so a destroyed object compares equal to null. Destroy queues the object on Host's list
/// for the frame loop, and that loop also steps the coroutines kept here.
/// </summary>
public class Object {
	static int nextId;
	internal int id = ++nextId;
	internal bool destroyed;
	internal string objName = "";
	public string name {
		get { Component c = this as Component; return c != null && c.go != null ? c.go.objName : objName; }
		set { Component c = this as Component; if (c != null && c.go != null) c.go.objName = value; else objName = value; }
	}
	public int GetInstanceID() { return id; }
	internal Object CloneAsset() { Object o = (Object)MemberwiseClone(); o.id = ++nextId; o.objName = objName + "(Clone)"; return o; }
	internal static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
	public static bool operator ==(Object a, Object b) { bool an = Dead(a), bn = Dead(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
	public static bool operator !=(Object a, Object b) { return !(a == b); }
	public static implicit operator bool(Object o) { return !Dead(o); }
	public override bool Equals(object o) { return (o == null || o is Object) && this == (Object)o; }
	public override int GetHashCode() { return id; }
	public override string ToString() { return name + " (" + GetType().FullName + ")"; }
	public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, null); }
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, position, rotation); }
	public static void Destroy(Object obj) { Destroy(obj, 0); }
	public static void Destroy(Object obj, float t) { if (!Dead(obj)) Host.doomed.Add(new KeyValuePair<Object, double>(obj, Time.now + t)); }
	// components (or GameObjects) of that type on active objects of the scene
	public static Object[] FindObjectsOfType(Type type) {
		List<Object> found = new List<Object>();
		foreach (GameObject g in Host.objects) if (g.activeInHierarchy) {
			if (type.IsInstanceOfType(g)) found.Add(g);
			foreach (Component c in g.comps) if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
		}
		return found.ToArray();
	}
	// Host.LoadScene starts a fresh scene, so nothing outlives a load: nothing to keep.
	public static void DontDestroyOnLoad(Object target) {}
}

public sealed class GameObject : Object {
	internal Transform tr;
	internal List<Component> comps = new List<Component>();
	internal bool self = true, inScene;
	string tagName = "Untagged";
	public int layer;
	public GameObject() : this("New Game Object") {}
	public GameObject(string name) : this(name, true) {}
	internal GameObject(string name, bool scene) {
		objName = name;
		inScene = scene;
		tr = new Transform();
		tr.go = this;
		comps.Add(tr);
		tr.awoken = true;
		if (scene) Host.objects.Add(this);
	}
	public GameObject gameObject { get { return this; } }
	public Transform transform { get { return tr; } }
	/// <summary>
	/// This stub accepts any string as a tag, unlike Unity, which throws a UnityException when the
	/// tag is not defined in the project's tag list.
	/// </summary>
	public string tag { get { return tagName; } set { tagName = value; } }
	public bool activeSelf { get { return self; } }
	public bool activeInHierarchy { get { return inScene && !destroyed && self && (tr.par == null || tr.par.go.activeInHierarchy); } }
	public bool active { get { return self; } set { SetActive(value); } }
	public void SetActive(bool value) {
		if (self == value) return;
		self = value;
		Host.Activated(this);
	}
	public void SetActiveRecursively(bool state) {
		foreach (GameObject g in Tree()) g.self = state;
		Host.Activated(this);
	}
	internal List<GameObject> Tree() {
		List<GameObject> list = new List<GameObject>();
		Stack<Transform> todo = new Stack<Transform>();
		todo.Push(tr);
		while (todo.Count > 0) {
			Transform t = todo.Pop();
			list.Add(t.go);
			for (int i = t.kids.Count - 1; i >= 0; i--) todo.Push(t.kids[i]);
		}
		return list;
	}

	// components
	public Component AddComponent(Type componentType) {
		Component c = (Component)Activator.CreateInstance(componentType, true);
		Attach(c);
		Host.Awaken(c);
		return c;
	}
	internal void Attach(Component c) {
		c.go = this;
		comps.Add(c);
		MonoBehaviour mb = c as MonoBehaviour;
		if (mb != null && inScene) Host.behaviours.Add(mb);
		if (Host.loading) Host.pending.Add(c);
	}
	public T[] GetComponents<T>() { return comps.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)(object)c).ToArray(); }
	public T GetComponent<T>() { foreach (Component c in comps) if (c is T && !c.destroyed) return (T)(object)c; return default(T); }
	internal Component GetComponent(Type type) { foreach (Component c in comps) if (type.IsInstanceOfType(c) && !c.destroyed) return c; return null; }
	public Component GetComponent(string type) { foreach (Component c in comps) if (c.GetType().Name == type && !c.destroyed) return c; return null; }
	internal List<Component> InChildren(Type type, bool inactive, bool first) {
		List<Component> found = new List<Component>();
		foreach (GameObject g in Tree()) {
			if (!inactive && !g.activeInHierarchy) continue;
			foreach (Component c in g.comps) if (type.IsInstanceOfType(c) && !c.destroyed) { found.Add(c); if (first) return found; }
		}
		return found;
	}
	public T GetComponentInChildren<T>() { List<Component> l = InChildren(typeof(T), false, true); return l.Count > 0 ? (T)(object)l[0] : default(T); }
	public Component GetComponentInChildren(Type type) { List<Component> l = InChildren(type, false, true); return l.Count > 0 ? l[0] : null; }
	public T[] GetComponentsInChildren<T>() { return InChildren(typeof(T), false, false).ConvertAll(c => (T)(object)c).ToArray(); }
	// Art-only components: the scene's blank art is made on first ask.
	T Art<T>() where T : Component { T c = GetComponent<T>(); return c != null ? c : (T)AddComponent(typeof(T)); }
	/// <summary>
	/// These shortcuts add the component when it is missing in this stub, unlike Unity, whose
	/// properties return null in that case; camera, collider and rigidbody below do return null
	/// when absent.
	/// </summary>
	public Animation animation { get { return Art<Animation>(); } }
	public Renderer renderer { get { return Art<Renderer>(); } }
	public AudioSource audio { get { return Art<AudioSource>(); } }
	public Light light { get { return Art<Light>(); } }
	public ParticleEmitter particleEmitter { get { return Art<ParticleEmitter>(); } }
	public GUIText guiText { get { return Art<GUIText>(); } }
	public GUITexture guiTexture { get { return Art<GUITexture>(); } }
	public Camera camera { get { return GetComponent<Camera>(); } }
	public Collider collider { get { return GetComponent<Collider>(); } }
	public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

	public void SendMessage(string methodName) { Host.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
	public void SendMessage(string methodName, object value) { Host.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
	public void SendMessage(string methodName, object value, SendMessageOptions options) { Host.Send(this, methodName, value, true, options); }

	public static GameObject Find(string name) {
		bool rooted = name.StartsWith("/");
		string[] parts = name.TrimStart('/').Split('/');
		foreach (GameObject g in Host.objects.ToArray()) {
			if (g.objName != parts[0] || !g.activeInHierarchy || (rooted && g.tr.par != null)) continue;
			Transform t = g.tr;
			for (int i = 1; i < parts.Length && t != null; i++) t = t.Child(parts[i]);
			if (t != null && t.go.activeInHierarchy) return t.go;
		}
		return null;
	}
	/// <summary>
	/// An undefined tag gives an empty array in this stub, unlike Unity, which throws a
	/// UnityException for it.
	/// </summary>
	public static GameObject[] FindGameObjectsWithTag(string tag) {
		return Host.objects.FindAll(g => g.tagName == tag && g.activeInHierarchy).ToArray();
	}
}

public class Component : Object {
	internal GameObject go;
	internal bool awoken, started;
	public GameObject gameObject { get { return go; } }
	public Transform transform { get { return go.tr; } }
	public string tag { get { return go.tag; } set { go.tag = value; } }
	public Animation animation { get { return go.animation; } }
	public AudioSource audio { get { return go.audio; } }
	public Camera camera { get { return go.camera; } }
	public Collider collider { get { return go.collider; } }
	public GUIText guiText { get { return go.guiText; } }
	public GUITexture guiTexture { get { return go.guiTexture; } }
	public ParticleEmitter particleEmitter { get { return go.particleEmitter; } }
	public Renderer renderer { get { return go.renderer; } }
	public Rigidbody rigidbody { get { return go.rigidbody; } }
	public T GetComponent<T>() { return go.GetComponent<T>(); }
	public T[] GetComponents<T>() { return go.GetComponents<T>(); }
	public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
	public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
	public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
	public void SendMessage(string methodName) { go.SendMessage(methodName); }
	public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
	// engine side of Awake (blank art that plays on awake)
	internal virtual void OnAwake() {}
}

public class Behaviour : Component {
	internal bool on = true;
	public bool enabled { get { return on; } set { on = value; } }
}

public class YieldInstruction {}

public sealed class WaitForSeconds : YieldInstruction {
	internal float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

// resumes at the end of the frame, once it is drawn (the screen can be read then)
public sealed class WaitForEndOfFrame : YieldInstruction {}

public sealed class Coroutine : YieldInstruction {
	internal MonoBehaviour owner;
	internal IEnumerator routine;
	internal bool done;
	internal int frame;
	internal double time;
	internal Coroutine wait;
	internal bool endOfFrame;
	internal bool Ready { get { return endOfFrame == Host.drawing && Time.frames >= frame && Time.now + 1e-5 >= time && (wait == null || wait.done); } }
	// runs the routine to its next yield
	internal void Step() {
		bool more;
		try { more = routine.MoveNext(); }
		catch (Exception e) { Host.Report(e); more = false; }
		if (!more) { done = true; return; }
		object y = routine.Current;
		frame = Time.frames + 1;
		time = Time.now;
		wait = y as Coroutine;
		endOfFrame = y is WaitForEndOfFrame;
		if (endOfFrame && !Host.drawing) frame = Time.frames;	// the end of this frame, else of the next
		WaitForSeconds ws = y as WaitForSeconds;
		if (ws != null) time += ws.seconds;
	}
}

public class MonoBehaviour : Behaviour {
	/// <summary>
	/// This stub still runs the routine up to its first yield on an inactive object, unlike Unity,
	/// which refuses to start a coroutine there and logs an error; Host then drops the routine at
	/// its next coroutine pass.
	/// </summary>
	public Coroutine StartCoroutine(IEnumerator routine) {
		Coroutine c = new Coroutine { owner = this, routine = routine };
		Host.coroutines.Add(c);
		c.Step();
		return c;
	}
	// Invoke/InvokeRepeating are not part of the stand-in (src never schedules one), so nothing is ever pending.
	public bool IsInvoking() { return false; }
	internal override void OnAwake() { Host.Call(this, "Awake"); }
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute {}

public sealed class Transform : Component, IEnumerable {
	internal Vector3 lp, ls = Vector3.one;
	internal Quaternion lr = Quaternion.identity;
	internal Transform par;
	internal List<Transform> kids = new List<Transform>();
	public Vector3 localPosition { get { return lp; } set { lp = value; } }
	public Quaternion localRotation { get { return lr; } set { lr = value; } }
	public Vector3 localScale { get { return ls; } set { ls = value; } }
	public Vector3 position {
		get { return par == null ? lp : par.TransformPoint(lp); }
		set { lp = par == null ? value : par.InverseTransformPoint(value); }
	}
	public Quaternion rotation {
		get { return par == null ? lr : par.rotation * lr; }
		set { lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
	}
	public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
	public Vector3 up { get { return rotation * Vector3.up; } }
	internal Vector3 forward { get { return rotation * Vector3.forward; } }
	public Vector3 lossyScale { get { return par == null ? ls : Vector3.Scale(par.lossyScale, ls); } }
	internal Vector3 TransformPoint(Vector3 p) { Vector3 v = lp + lr * Vector3.Scale(ls, p); return par == null ? v : par.TransformPoint(v); }
	internal Vector3 InverseTransformPoint(Vector3 p) {
		if (par != null) p = par.InverseTransformPoint(p);
		Vector3 v = Quaternion.Inverse(lr) * (p - lp);
		return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
	}
	static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
	// Setting the parent keeps the world position, rotation and (as far as axes allow) scale.
	public Transform parent {
		get { return par; }
		set {
			if (value == par) return;
			for (Transform t = value; t != null; t = t.par) if (t == this) { Debug.LogError("Transform: cannot parent " + name + " under itself"); return; }
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			SetParentRaw(value);
			position = p;
			rotation = r;
			Vector3 ps = par == null ? Vector3.one : par.lossyScale;
			ls = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
			Host.Activated(go);
		}
	}
	internal void SetParentRaw(Transform p) {
		if (par != null) par.kids.Remove(this);
		par = p;
		if (p != null) p.kids.Add(this);
	}
	public Transform root { get { Transform t = this; while (t.par != null) t = t.par; return t; } }
	internal Transform Child(string n) { foreach (Transform k in kids) if (k.go.objName == n) return k; return null; }
	// Finds a child by name or "a/b" path, inactive ones too.
	public Transform Find(string name) {
		Transform t = this;
		foreach (string part in name.Split('/')) { if (t == null) break; t = part.Length == 0 ? t : t.Child(part); }
		return t == this ? null : t;
	}
	public Transform FindChild(string name) { return Find(name); }
	public Transform GetChild(int index) { return kids[index]; }
	public int GetChildCount() { return kids.Count; }
	public void Rotate(Vector3 eulerAngles) { lr = Quaternion.Norm(lr * Quaternion.Euler(eulerAngles)); }
	public void Translate(Vector3 translation) { position += rotation * translation; }
	public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
	public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }
}

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

}
