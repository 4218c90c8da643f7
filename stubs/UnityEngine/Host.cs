// Stand-in for the Unity engine (UnityEngine.dll): the host entry and the frame loop. Host is not a Unity API: it is how
// the start loads a scene, runs frames, feeds input and quits; the rest of this file is the engine's own runtime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {

public static class Host {
	internal static List<GameObject> objects = new List<GameObject>();
	internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
	internal static List<Coroutine> coroutines = new List<Coroutine>();
	internal static List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
	internal static List<Component> pending = new List<Component>();
	internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
	internal static bool loading;
	internal static bool drawing;	// the frame is drawn: WaitForEndOfFrame resumes, the screen can be read

	// A fresh scene: what build() makes is awoken when it returns, in the order added.
	public static void LoadScene(string name, Action build) {
		foreach (GameObject g in objects) Kill(g);
		objects.Clear(); behaviours.Clear(); coroutines.Clear(); doomed.Clear(); pending.Clear();
		Time.Reset(); Input.Reset(); Physics.touching.Clear();
		Application.loadedLevelName = name;
		loading = true;
		try { build(); } finally { loading = false; }
		List<Component> list = new List<Component>(pending);
		pending.Clear();
		foreach (Component c in list) Awaken(c);
	}

	// One frame at 30 frames a second.
	public static void Frame() {
		Time.Advance();
		Input.NextFrame();
		StartNew();
		// Only Update and LateUpdate are called here. No FixedUpdate is ever called, unlike Unity,
		// which calls it at a fixed time step.
		foreach (MonoBehaviour b in behaviours.ToArray()) if (Live(b) && b.started) Call(b, "Update");
		RunCoroutines();
		foreach (MonoBehaviour b in behaviours.ToArray()) if (Live(b) && b.started) Call(b, "LateUpdate");
		drawing = true;
		RunCoroutines();	// those that wait for the end of the frame
		drawing = false;
		StartNew();	// what this frame made has started before the physics step reports its contacts, as in Unity
		Physics.Contacts();
		List<KeyValuePair<Object, double>> due = doomed.FindAll(p => Time.now + 1e-5 >= p.Value);
		doomed.RemoveAll(p => Time.now + 1e-5 >= p.Value);
		foreach (KeyValuePair<Object, double> p in due) DestroyNow(p.Key);
		objects.RemoveAll(g => g.destroyed);
		behaviours.RemoveAll(b => b.destroyed);
		Input.EndFrame();
	}

	static void StartNew() { foreach (MonoBehaviour b in behaviours.ToArray()) if (Live(b) && b.awoken && !b.started) { b.started = true; Call(b, "Start"); } }

	// Frames for that much real frame time (timeScale does not matter), at least one.
	public static void Run(float seconds) { for (int i = Math.Max(1, (int)Math.Round(seconds * 30)); i > 0; i--) Frame(); }

	// The fingers down from the next frame on (fingerId = index); finger 0 is also the mouse.
	public static void SetTouches(params Vector2[] screenPositions) { Input.Feed(screenPositions); }
	// GetKeyDown(key) is true during the next frame only.
	public static void PressKey(KeyCode key) { Input.Press(key); }

	// OnApplicationQuit on every MonoBehaviour of the scene, then PlayerPrefs are written.
	public static void Quit() {
		foreach (MonoBehaviour b in behaviours.ToArray()) if (!b.destroyed) Call(b, "OnApplicationQuit");
		PlayerPrefs.Save();
	}
	public static void Pause(bool paused) { foreach (MonoBehaviour b in behaviours.ToArray()) if (!b.destroyed) Invoke(b, "OnApplicationPause", paused, true); }

	// What Resources.Load(path) returns. A GameObject given here becomes an asset (a prefab): out of the scene.
	public static void AddResource(string path, Object obj) {
		GameObject g = obj as GameObject;
		if (g != null && g.inScene) MakePrefab(g);
		resources[path] = obj;
	}
	// Takes a hierarchy out of the scene so that it is a prefab: no lifecycle, not found, not hit; Instantiate copies it in.
	public static GameObject MakePrefab(GameObject go) {
		go.tr.SetParentRaw(null);
		foreach (GameObject g in go.Tree()) {
			g.inScene = false;
			objects.Remove(g);
			foreach (Component c in g.comps) if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
		}
		return go;
	}
	// Live objects of the scene (active or not), in creation order.
	public static IEnumerable<GameObject> AllObjects { get { return objects.FindAll(g => !g.destroyed); } }
	// Forgets what PlayerPrefs read, so that the next use reads the file again.
	public static void ResetPlayerPrefs() { PlayerPrefs.Forget(); }

	// ---- engine runtime ----
	static bool Live(MonoBehaviour b) { return !b.destroyed && b.on && b.go.activeInHierarchy; }

	internal static void Awaken(Component c) {
		if (loading || c.awoken || Object.Dead(c) || !c.go.activeInHierarchy) return;
		c.awoken = true;
		try { c.OnAwake(); } catch (Exception e) { Report(e); }
	}
	// After a change of active state or parent: Awake what became active, stop coroutines of what became inactive.
	internal static void Activated(GameObject root) {
		List<GameObject> tree = root.Tree();
		HashSet<GameObject> off = new HashSet<GameObject>(tree.FindAll(g => !g.activeInHierarchy));
		if (off.Count > 0) foreach (Coroutine c in coroutines) if (!Object.Dead(c.owner) && off.Contains(c.owner.go)) c.done = true;
		if (loading) return;
		foreach (GameObject g in tree) if (g.activeInHierarchy) foreach (Component c in g.comps.ToArray()) {
			bool enabling = c.awoken && !off.Contains(g);
			Awaken(c);
			// an Animation that plays automatically starts again when its object is enabled
			Animation a = c as Animation;
			if (a != null && enabling && a.playAutomatically && a.clip != null && !a.isPlaying) a.Play();
		}
	}

	static void RunCoroutines() {
		foreach (Coroutine c in coroutines.ToArray()) {
			if (c.done) continue;
			if (Object.Dead(c.owner) || !c.owner.go.activeInHierarchy) c.done = true;
			else if (c.Ready) c.Step();
		}
		coroutines.RemoveAll(c => c.done);
	}

	static void Kill(GameObject g) { g.destroyed = true; foreach (Component c in g.comps) c.destroyed = true; }
	/// <summary>
	/// No OnDestroy is called on what is destroyed here, unlike Unity, which calls it on each
	/// destroyed MonoBehaviour.
	/// </summary>
	internal static void DestroyNow(Object o) {
		if (Object.Dead(o)) return;
		GameObject g = o as GameObject;
		Component c = o as Component;
		if (g != null) {
			g.tr.SetParentRaw(null);
			foreach (GameObject x in g.Tree()) Kill(x);
		} else if (c is Transform) Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
		else if (c != null) { c.destroyed = true; c.go.comps.Remove(c); }
		else o.destroyed = true;
	}

	internal static void Report(Exception e) {
		while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
		Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
	}

	// Script methods by name through the class hierarchy, private ones too; most derived first.
	static Dictionary<KeyValuePair<Type, string>, List<MethodInfo>> methods = new Dictionary<KeyValuePair<Type, string>, List<MethodInfo>>();
	static List<MethodInfo> Methods(Type type, string name) {
		KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
		List<MethodInfo> list;
		if (methods.TryGetValue(key, out list)) return list;
		list = new List<MethodInfo>();
		for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
		methods[key] = list;
		return list;
	}
	static MethodInfo Pick(Type type, string name, object arg, bool hasArg) {
		MethodInfo none = null;
		foreach (MethodInfo m in Methods(type, name)) {
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 0) { if (none == null) none = m; if (!hasArg) return m; }
			else if (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)) { if (hasArg) return m; }
		}
		return none;
	}
	internal static bool Call(Component c, string name) { return Invoke(c, name, null, false); }
	internal static bool Invoke(Component c, string name, object arg, bool hasArg) {
		MethodInfo m = Pick(c.GetType(), name, arg, hasArg);
		if (m == null) {
			if (!hasArg) return false;
			// a one-parameter method still gets the message, with its default value
			foreach (MethodInfo x in Methods(c.GetType(), name)) { m = x; break; }
			if (m == null) return false;
			Type pt = m.GetParameters()[0].ParameterType;
			arg = pt.IsValueType ? Activator.CreateInstance(pt) : null;
		}
		try {
			object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg });
			IEnumerator e = r as IEnumerator;
			if (e != null && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine(e);
		} catch (Exception e) { Report(e); }
		return true;
	}
	// SendMessage: every MonoBehaviour on an active object that has the method, enabled or not.
	internal static void Send(GameObject g, string name, object arg, bool hasArg, SendMessageOptions options) {
		if (Object.Dead(g) || !g.activeInHierarchy) return;
		bool found = false;
		foreach (Component c in g.comps.ToArray()) if (c is MonoBehaviour && !c.destroyed) found |= Invoke(c, name, arg, hasArg);
		if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
	}
}

// Instantiate: deep copy of a hierarchy, references into it point at the copies.
static class Cloner {
	internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot) {
		if (Object.Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
		Component comp = original as Component;
		GameObject src = comp != null ? comp.go : original as GameObject;
		if (src == null) return original.CloneAsset();
		Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
		List<Component[]> pairs = new List<Component[]>();
		GameObject root = Copy(src, null, map, pairs);
		foreach (Component[] p in pairs) CopyFields(p[0], p[1], map);
		root.objName = src.objName + "(Clone)";
		root.tr.lp = pos ?? src.tr.position;
		root.tr.lr = rot ?? src.tr.rotation;
		Host.Activated(root);
		return comp != null ? (Object)map[comp] : root;
	}
	static GameObject Copy(GameObject s, Transform parent, Dictionary<object, object> map, List<Component[]> pairs) {
		GameObject d = new GameObject(s.objName, true);
		d.self = s.self; d.tag = s.tag; d.layer = s.layer;
		map[s] = d; map[s.tr] = d.tr;
		d.tr.lp = s.tr.lp; d.tr.lr = s.tr.lr; d.tr.ls = s.tr.ls;
		if (parent != null) d.tr.SetParentRaw(parent);
		foreach (Component c in s.comps.ToArray()) {
			if (c is Transform || c.destroyed) continue;
			Component n = (Component)Activator.CreateInstance(c.GetType(), true);
			map[c] = n;
			pairs.Add(new Component[] { c, n });
			d.Attach(n);
		}
		foreach (Transform k in s.tr.kids.ToArray()) Copy(k.go, d.tr, map, pairs);
		return d;
	}
	const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
	static void CopyFields(Component s, Component d, Dictionary<object, object> map) {
		if (s is Behaviour) ((Behaviour)d).on = ((Behaviour)s).on;
		for (Type t = s.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) CopyDeclared(t, s, d, map);
	}
	static void CopyDeclared(Type t, object s, object d, Dictionary<object, object> map) {
		// Private fields are copied even without SerializeField, unlike Unity, whose Instantiate
		// copies only public or SerializeField fields.
		foreach (FieldInfo f in t.GetFields(Fields))
			if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Copyable(f.FieldType))
				f.SetValue(d, Value(f.GetValue(s), map));
	}
	// Field types that Unity's serialiser copies; others (dictionaries, delegates, plain classes) keep the new object's own value.
	static Dictionary<Type, bool> copyable = new Dictionary<Type, bool>();
	static bool Copyable(Type t) {
		bool r;
		if (copyable.TryGetValue(t, out r)) return r;
		if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) r = true;
		else if (t.IsArray) r = t.GetArrayRank() == 1 && Copyable(t.GetElementType());
		else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) r = Copyable(t.GetGenericArguments()[0]);
		else if (t.IsInterface || typeof(Delegate).IsAssignableFrom(t) || t.Assembly == typeof(object).Assembly || t.Assembly.GetName().Name.StartsWith("System")) r = false;
		else r = t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
		copyable[t] = r;
		return r;
	}
	static object Value(object v, Dictionary<object, object> map) {
		if (v == null) return null;
		Type t = v.GetType();
		if (t.IsPrimitive || t.IsEnum || v is string) return v;
		object m;
		if (!t.IsValueType && map.TryGetValue(v, out m)) return m;
		if (v is Object) return v;
		if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return v;
		if (t.IsArray) {
			Array a = (Array)v, n = Array.CreateInstance(t.GetElementType(), a.Length);
			map[v] = n;
			for (int i = 0; i < a.Length; i++) n.SetValue(Value(a.GetValue(i), map), i);
			return n;
		}
		if (v is IList) {
			IList n = (IList)Activator.CreateInstance(t);
			map[v] = n;
			foreach (object e in (IList)v) n.Add(Value(e, map));
			return n;
		}
		object copy = t.IsValueType || t.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
			? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		if (!t.IsValueType) map[v] = copy;
		for (Type b = t; b != null && b != typeof(object) && b != typeof(ValueType); b = b.BaseType) CopyDeclared(b, v, copy, map);
		return copy;
	}
}

}
