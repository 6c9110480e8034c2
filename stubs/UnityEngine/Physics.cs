// Stand-in for the Unity engine (UnityEngine.dll): plain physics (rigidbodies moved by velocity, axis-aligned collider
// bounds, enter/stay/exit messages), layers, cameras and frustum tests.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Moves rigidbodies by their velocity each step and treats each collider as a world
	/// axis-aligned box, turning box overlaps into enter, stay and exit messages. Added and Removed
	/// keep the collider and body lists that Simulate walks, and touching and lastBounds carry
	/// contacts and boxes from one step to the next. Camera and GeometryUtility give viewport
	/// points and frustum tests.
	/// </summary>
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true, isKinematic;
		public float mass = 1f;
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			if (mode == ForceMode.Force || mode == ForceMode.Impulse) force /= mass;
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration) force *= Time.fixedDeltaTime;
			// Velocity changes at once here, whereas Unity holds added forces until the next
			// physics step; Force and Acceleration are scaled by one fixed step, and Impulse only
			// by mass.
			velocity += force;
		}
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }
		public void AddRelativeForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddRelativeForce(new Vector3(x, y, z), mode); }
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Rigidbody attachedRigidbody { get { for (var t = transform; t != null; t = t.parent) { var rb = t.GetComponent<Rigidbody>(); if (rb != null) return rb; } return null; } }
		internal virtual Bounds LocalBox { get { return new Bounds(Vector3.zero, Vector3.one); } }
		/// <summary>World axis-aligned box around the local box, through the transform's position, rotation and scale.</summary>
		public Bounds bounds { get { return Physics.WorldBox(transform, LocalBox); } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Bounds LocalBox { get { return new Bounds(center, size); } }
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get; internal set; }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
		public ContactPoint[] contacts { get; internal set; }
	}

	[Serializable]
	public struct LayerMask
	{
		static readonly string[] names = new string[32];
		static LayerMask() { Define(0, "Default"); Define(1, "TransparentFX"); Define(2, "Ignore Raycast"); Define(4, "Water"); Define(5, "UI"); }
		int m_Mask;
		public static implicit operator int(LayerMask m) { return m.m_Mask; }
		public static implicit operator LayerMask(int v) { return new LayerMask { m_Mask = v }; }
		/// <summary>Stand-in host API: names a layer (the host reads them from ProjectSettings/TagManager.txt).</summary>
		public static void Define(int layer, string name) { names[layer] = name; }
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
	}

	public static class Physics
	{
		public const int AllLayers = -1;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<Collider, Bounds> lastBounds = new Dictionary<Collider, Bounds>();
		static readonly HashSet<(Collider, Collider)> ignoredPairs = new HashSet<(Collider, Collider)>();

		internal static void Added(Component c) { if (c is Collider col) colliders.Add(col); else if (c is Rigidbody rb) bodies.Add(rb); }
		internal static void Removed(Component c)
		{
			if (c is Rigidbody rb) bodies.Remove(rb);
			if (!(c is Collider col)) return;
			colliders.Remove(col);
			ignoredPairs.RemoveWhere(p => ReferenceEquals(p.Item1, col) || ReferenceEquals(p.Item2, col));
		}
		internal static void Clear() { colliders.Clear(); bodies.Clear(); touching.Clear(); lastBounds.Clear(); ignoredPairs.Clear(); }

		public static void IgnoreCollision(Collider a, Collider b, bool ignore = true) { if (ignore) { ignoredPairs.Add((a, b)); ignoredPairs.Add((b, a)); } else { ignoredPairs.Remove((a, b)); ignoredPairs.Remove((b, a)); } }

		internal static Bounds WorldBox(Transform t, Bounds local)
		{
			Vector3 mn = local.min, mx = local.max;
			var b = new Bounds(t.TransformPoint(mn), Vector3.zero);
			for (int i = 1; i < 8; i++) b.Encapsulate(t.TransformPoint(new Vector3((i & 1) != 0 ? mx.x : mn.x, (i & 2) != 0 ? mx.y : mn.y, (i & 4) != 0 ? mx.z : mn.z)));
			return b;
		}

		static bool Active(Collider c) { return !c.destroyed && c.enabled && c.gameObject.live; }

		/// <summary>One physics step: bodies move by velocity (gravity), then bounds that start, keep or stop
		/// overlapping send OnCollision/OnTrigger Enter, Stay and Exit; a moving body is pushed out of static ones.</summary>
		internal static void Simulate(float dt)
		{
			foreach (var rb in bodies.ToArray())
			{
				if (rb.destroyed || rb.isKinematic || !rb.gameObject.live) continue;
				if (rb.useGravity) rb.velocity += gravity * dt;
				rb.transform.position += rb.velocity * dt;
			}

			// Each box also covers where the collider was last frame, so fast movers do not pass through things.
			var active = colliders.Where(Active).ToArray();
			var boxes = new Bounds[active.Length];
			var bodiesOf = new Rigidbody[active.Length];
			var prev = lastBounds;
			lastBounds = new Dictionary<Collider, Bounds>();
			for (int i = 0; i < active.Length; i++)
			{
				Bounds b = active[i].bounds;
				lastBounds[active[i]] = b;
				// A collider that moved less than 50 units since the last step has its box
				// stretched over the old one, so a contact can be reported where Unity's discrete
				// detection finds none; a bigger jump is not swept.
				if (prev.TryGetValue(active[i], out var p) && (p.center - b.center).sqrMagnitude < 2500f) b.Encapsulate(p);
				boxes[i] = b;
				bodiesOf[i] = active[i].attachedRigidbody;
			}
			var now = new HashSet<(Collider, Collider)>();
			var events = new List<(Collider, Collider, string)>();
			for (int i = 0; i < active.Length; i++)
				for (int j = i + 1; j < active.Length; j++)
				{
					Collider a = active[i], b = active[j];
					Rigidbody ra = bodiesOf[i], rb = bodiesOf[j];
					if (ra == rb || ignoredPairs.Contains((a, b)) || !boxes[i].Intersects(boxes[j])) continue;
					now.Add((a, b));
					if (!a.isTrigger && !b.isTrigger) PushOut(a, ra, b, rb);
					events.Add((a, b, touching.Contains((a, b)) || touching.Contains((b, a)) ? "Stay" : "Enter"));
				}
			foreach (var p in touching) if (!now.Contains(p) && !now.Contains((p.Item2, p.Item1))) events.Add((p.Item1, p.Item2, "Exit"));
			touching = now;
			foreach (var (a, b, kind) in events)
			{
				if (a.isTrigger || b.isTrigger)
				{
					SendTo(a, "OnTrigger" + kind, b);
					SendTo(b, "OnTrigger" + kind, a);
				}
				else
				{
					SendTo(a, "OnCollision" + kind, MakeCollision(a, b));
					SendTo(b, "OnCollision" + kind, MakeCollision(b, a));
				}
			}
		}

		/// <summary>A moving body that runs into something static or kinematic is put back outside it along the
		/// shallowest axis, and stops moving into it (so things rest on the ground).</summary>
		static void PushOut(Collider a, Rigidbody ra, Collider b, Rigidbody rb)
		{
			bool da = ra != null && !ra.isKinematic, db = rb != null && !rb.isKinematic;
			// Only a moving body against a static or kinematic one is resolved; two moving bodies
			// overlap without being pushed apart, unlike in Unity, and nothing bounces.
			if (da == db) return;
			if (db) { var c = a; a = b; b = c; ra = rb; }
			Bounds x = a.bounds, y = b.bounds;
			int axis = 0; float depth = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float d = Mathf.Min(x.max[i], y.max[i]) - Mathf.Max(x.min[i], y.min[i]);
				if (d < depth) { depth = d; axis = i; }
			}
			if (depth <= 0f) return;
			float sign = x.center[axis] >= y.center[axis] ? 1f : -1f;
			Vector3 move = Vector3.zero; move[axis] = depth * sign;
			ra.transform.position += move;
			Vector3 v = ra.velocity;
			if (v[axis] * sign < 0f) { v[axis] = 0f; ra.velocity = v; }
		}

		static Collision MakeCollision(Collider self, Collider other)
		{
			Rigidbody ro = other.destroyed ? null : other.attachedRigidbody;
			Bounds a = self.bounds, b = other.bounds;
			Vector3 point = (Vector3.Max(a.min, b.min) + Vector3.Min(a.max, b.max)) * 0.5f;
			return new Collision
			{
				collider = other, rigidbody = ro,
				contacts = new[] { new ContactPoint { point = point } }
			};
		}

		static void SendTo(Collider c, string message, object arg)
		{
			if (c.destroyed || !c.gameObject.live) return;
			Engine.Send(c.gameObject, message, arg);
			var rb = c.attachedRigidbody;
			if (rb != null && rb.gameObject != c.gameObject) Engine.Send(rb.gameObject, message, arg);
		}

		/// <summary>Colliders (triggers too) whose box comes within radius of position.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
		{
			// The collider's world axis-aligned box is tested, not its shape, so a rotated box
			// reaches further than it would in Unity.
			return colliders.ToArray().Where(c => Active(c) && (layerMask & (1 << c.gameObject.layer)) != 0 && (c.bounds.ClosestPoint(position) - position).sqrMagnitude <= radius * radius).ToArray();
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		internal static readonly List<Camera> all = new List<Camera>();
		internal override void OnLive(bool live) { if (live) all.Add(this); else all.Remove(this); }
		/// <summary>The first running, enabled camera tagged MainCamera.</summary>
		public static Camera main { get { return all.FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }

		float HalfHeight(float depth) { return depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(v.z);
			if (Mathf.Abs(h) < 1e-6f) h = 1e-6f;
			return new Vector3(v.x / (h * aspect) * 0.5f + 0.5f, v.y / h * 0.5f + 0.5f, v.z);
		}
	}

	public static class GeometryUtility
	{
		/// <summary>The six planes (left, right, bottom, top, near, far) of the camera's view, normals pointing inward.</summary>
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Transform t = camera.transform;
			Vector3 p = t.position, f = t.forward, r = t.right, u = t.up;
			Vector3 nearC = p + f * camera.nearClipPlane, farC = p + f * camera.farClipPlane;
			float tanV = Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad), tanH = tanV * camera.aspect;
			return new[]
			{
				new Plane(Vector3.Cross(u, f - r * tanH), p), new Plane(Vector3.Cross(f + r * tanH, u), p),
				new Plane(Vector3.Cross(f - u * tanV, r), p), new Plane(Vector3.Cross(r, f + u * tanV), p),
				new Plane(f, nearC), new Plane(-f, farC)
			};
		}
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (var pl in planes)
			{
				Vector3 n = pl.normal, e = bounds.extents;
				if (pl.GetDistanceToPoint(bounds.center) + e.x * Mathf.Abs(n.x) + e.y * Mathf.Abs(n.y) + e.z * Mathf.Abs(n.z) < 0) return false;
			}
			return true;
		}
	}
}
