// Stand-in for the Unity engine (UnityEngine.dll): rays against collider boxes, and trigger/collision enter events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public struct Ray {
	Vector3 o, d;
	internal Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }
	internal Vector3 origin { get { return o; } }
	internal Vector3 direction { get { return d; } }
	public override string ToString() { return "Origin: " + o + ", Dir: " + d; }
}

public struct RaycastHit {
	Vector3 p;
	internal Vector3 n;
	internal float dist;
	internal Collider col;
	public Vector3 point { get { return p; } set { p = value; } }
	public float distance { get { return dist; } }
	public Transform transform { get { return col != null ? col.transform : null; } }
	internal Collider collider { get { return col; } }
}

public static class Physics {
	public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	const int DefaultRaycastLayers = ~(1 << 2);
	internal static HashSet<long> touching = new HashSet<long>();

	static List<Collider> Colliders() {
		List<Collider> list = new List<Collider>();
		foreach (GameObject g in Host.objects) if (!g.destroyed && g.activeInHierarchy)
			foreach (Component c in g.comps) { Collider k = c as Collider; if (k != null && k.enabled && !k.destroyed) list.Add(k); }
		return list;
	}

	// Hits on the boxes of enabled colliders of active objects in the mask, nearest first (a ray that starts inside a box misses it).
	public static RaycastHit[] RaycastAll(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
		List<RaycastHit> hits = new List<RaycastHit>();
		foreach (Collider c in Colliders()) {
			if ((layerMask & (1 << c.go.layer)) == 0) continue;
			float t;
			Vector3 n;
			// Unity tests the collider's true shape, but this stub tests only its axis-aligned
			// bounds, so a sphere or mesh is hit wherever its box is.
			if (Slab(c.bounds, ray, out t, out n) && t <= distance)
				hits.Add(new RaycastHit { point = ray.origin + ray.direction * t, n = n, dist = t, col = c });
		}
		return hits.OrderBy(h => h.dist).ToArray();
	}
	public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
		RaycastHit[] all = RaycastAll(ray, distance, layerMask);
		hitInfo = all.Length > 0 ? all[0] : default(RaycastHit);
		return all.Length > 0;
	}
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
		return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);
	}
	static bool Slab(Bounds b, Ray r, out float dist, out Vector3 normal) {
		double tmin = double.NegativeInfinity, tmax = double.PositiveInfinity;
		Vector3 lo = b.min, hi = b.max;
		normal = Vector3.zero;
		dist = 0;
		for (int a = 0; a < 3; a++) {
			double o = r.origin[a], d = r.direction[a];
			if (Math.Abs(d) < 1e-12) { if (o < lo[a] || o > hi[a]) return false; continue; }
			double t1 = (lo[a] - o) / d, t2 = (hi[a] - o) / d;
			if (t1 > t2) { double s = t1; t1 = t2; t2 = s; }
			if (t1 > tmin) { tmin = t1; normal = new Vector3(a == 0 ? -Math.Sign(d) : 0, a == 1 ? -Math.Sign(d) : 0, a == 2 ? -Math.Sign(d) : 0); }
			tmax = Math.Min(tmax, t2);
			if (tmin > tmax) return false;
		}
		if (tmin < 0) return false;
		dist = (float)tmin;
		return true;
	}

	// After each frame: boxes that newly overlap. A trigger on either side: OnTriggerEnter to both; two solid colliders
	// with a Rigidbody between them: OnCollisionEnter. Colliders of one object or one Rigidbody do not meet.
	internal static void Contacts() {
		List<Collider> cols = Colliders();
		Bounds[] box = cols.Select(c => c.bounds).ToArray();
		Rigidbody[] body = cols.Select(c => c.attachedRigidbody).ToArray();
		HashSet<long> now = new HashSet<long>();
		List<int[]> fresh = new List<int[]>();
		for (int i = 0; i < cols.Count; i++) for (int j = i + 1; j < cols.Count; j++) {
			if (cols[i].go == cols[j].go || (body[i] != null && body[i] == body[j])) continue;
			// A trigger pair meets here even with no Rigidbody on either side, unlike Unity, where
			// at least one of the two needs a Rigidbody for trigger messages.
			if (!cols[i].isTrigger && !cols[j].isTrigger && body[i] == null && body[j] == null) continue;
			if (!box[i].Intersects(box[j])) continue;
			long key = ((long)Math.Min(cols[i].id, cols[j].id) << 32) | (uint)Math.Max(cols[i].id, cols[j].id);
			now.Add(key);
			if (!touching.Contains(key)) fresh.Add(new int[] { i, j });
		}
		touching = now;
		foreach (int[] p in fresh) {
			Collider a = cols[p[0]], b = cols[p[1]];
			if (a.isTrigger || b.isTrigger) { Deliver(a, "OnTriggerEnter", b); Deliver(b, "OnTriggerEnter", a); }
			else { Deliver(a, "OnCollisionEnter", new Collision(b)); Deliver(b, "OnCollisionEnter", new Collision(a)); }
		}
	}
	// to the collider's object, and to its Rigidbody's object if that is another
	static void Deliver(Collider self, string message, object arg) {
		if (Object.Dead(self)) return;
		Host.Send(self.go, message, arg, true, SendMessageOptions.DontRequireReceiver);
		Rigidbody r = self.attachedRigidbody;
		if (r != null && r.go != self.go) Host.Send(r.go, message, arg, true, SendMessageOptions.DontRequireReceiver);
	}
}

}
