// Stand-in for the Unity engine (UnityEngine.dll): MonoBehaviour, coroutines, Time and the frame loop.
// The host drives it: Engine.Step() runs one frame, Engine.Run(seconds) many, Engine.Reset() starts over.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started, enabledCalled;
		[NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();

		internal void DoAwake() { if (awoken) return; awoken = true; Engine.Call(this, "Awake", null); }
		internal void DoEnable() { if (enabledCalled || !awoken) return; enabledCalled = true; Engine.Call(this, "OnEnable", null); }
		internal void DoDisable() { if (!enabledCalled) return; enabledCalled = false; Engine.Call(this, "OnDisable", null); }

		/// <summary>Runs the routine to its first yield at once; it then resumes in the frame loop.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			if (destroyed || !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = this, routine = routine };
			co.stack.Push(routine);
			coroutines.Add(co);
			Engine.coroutines.Add(co);
			Engine.Advance(co);
			return co;
		}
		/// <summary>Stops the coroutine started with this same IEnumerator instance (a new one matches nothing).</summary>
		public void StopCoroutine(IEnumerator routine) { foreach (var co in coroutines.ToArray()) if (co.routine == routine) co.Stop(); }
		public void StopAllCoroutines() { foreach (var co in coroutines.ToArray()) co.Stop(); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal object wait;
		internal int waitFrame;
		internal float waitUntil;
		internal readonly List<Coroutine> waiters = new List<Coroutine>();
		internal Coroutine() { }
		internal void Stop() { done = true; owner.coroutines.Remove(this); }
	}
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class AsyncOperation : YieldInstruction { }

	public static class Time
	{
		internal const float Step = 1f / 30f;
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		/// <summary>Unity's default physics step (0.02 s); AddForce uses it, as one Unity physics step would.</summary>
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	/// <summary>Stand-in host API: the frame loop. One frame is 1/30 s of simulated time times Time.timeScale.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly List<GameObject> deferred = new List<GameObject>();
		internal static int loading;
		internal static bool inFrame;

		/// <summary>Set by Application.Quit; the engine then quits at the end of the frame (see Quit).</summary>
		public static bool QuitRequested { get; internal set; }
		/// <summary>True once Quit has run (OnApplicationQuit sent, PlayerPrefs saved). The host should stop then.</summary>
		public static bool HasQuit { get; private set; }

		/// <summary>Runs one frame: a pending scene load, Starts, FixedUpdate + physics, Update, coroutines, LateUpdate,
		/// delayed Destroy, then a LoadScene asked for during the frame.</summary>
		public static void Step()
		{
			SceneManagement.SceneManager.ApplyPending();
			// deltaTime is a fixed 1/30 s times timeScale in this stub, where Unity measures the
			// real time between frames; with timeScale 0.5, for example, every frame here gives
			// exactly 1/60 s.
			Time.deltaTime = Time.Step * Time.timeScale;
			// realtimeSinceStartup here grows by the simulated 1/30 s each frame and has no link
			// to the wall clock, unlike Unity, where it reads real elapsed time.
			Time.realtimeSinceStartup += Time.Step;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			inFrame = true;
			try
			{
				RunStarts();
				// FixedUpdate runs exactly once per frame in this stub, and physics then advances
				// by the frame's deltaTime rather than by Time.fixedDeltaTime; Unity instead runs
				// as many fixed steps of fixedDeltaTime as fit into the elapsed time, which can be
				// none or several in one frame.
				ForEachRunning("FixedUpdate");
				if (Time.deltaTime > 0) Physics.Simulate(Time.deltaTime);
				RunStarts();
				ForEachRunning("Update");
				RunCoroutines();
				ForEachRunning("LateUpdate");
				RunDestroyQueue();
			}
			finally { inFrame = false; }
			SceneManagement.SceneManager.ApplyPending();
			if (QuitRequested && !HasQuit) Quit();
		}

		/// <summary>Runs frames for that many simulated seconds (30 frames a second, whatever the timeScale).</summary>
		public static void Run(float seconds)
		{
			int n = (int)Math.Ceiling(seconds * 30f - 1e-3f);
			for (int i = 0; i < n && !HasQuit; i++) Step();
		}

		/// <summary>Ends the run as Application.Quit does: OnApplicationQuit on every behaviour, then PlayerPrefs.Save().</summary>
		public static void Quit()
		{
			if (HasQuit) return;
			HasQuit = QuitRequested = true;
			foreach (var mb in behaviours.ToArray())
				if (!mb.destroyed && mb.awoken) Call(mb, "OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		/// <summary>Destroys every object and clears time, coroutines, the resource and scene registries and the
		/// loaded PlayerPrefs (the file stays), so tests can start over. Layer and tag names are kept.</summary>
		public static void Reset()
		{
			foreach (var g in objects.ToArray()) if (!g.destroyed && g.transform.m_Parent == null) DestroyNow(g);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); destroyQueue.Clear(); deferred.Clear();
			loading = 0; inFrame = false;
			QuitRequested = HasQuit = false;
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
			Time.frameCount = 0; Time.timeScale = 1; Time.fixedDeltaTime = 0.02f;
			Resources.Clear();
			SceneManagement.SceneManager.Clear();
			PlayerPrefs.Unload();
			Physics.Clear();
			Camera.all.Clear();
			Random.InitState(12345);
		}

		/// <summary>Runs build with Awake/OnEnable held back until it returns, as a scene load does
		/// (so a builder can wire fields before the scripts wake).</summary>
		public static void Build(Action build)
		{
			loading++;
			try { build(); }
			finally
			{
				if (--loading == 0)
				{
					var list = deferred.ToArray();
					deferred.Clear();
					foreach (var g in list) g.suppressed = false;
					foreach (var g in list) if (!g.destroyed) RefreshTree(g);
				}
			}
		}

		internal static void Register(GameObject g)
		{
			objects.Add(g);
			if (loading > 0) { g.suppressed = true; deferred.Add(g); }
			g.live = g.ComputeLive();
		}

		internal static void ComponentAdded(Component c)
		{
			Physics.Added(c);
			if (c is MonoBehaviour mb)
			{
				behaviours.Add(mb);
				if (c.gameObject.live) { mb.DoAwake(); if (mb.m_Enabled && c.gameObject.live) mb.DoEnable(); }
			}
			else if (c.gameObject.live) c.OnLive(true);
		}

		internal static void RefreshTree(GameObject g)
		{
			bool now = g.ComputeLive();
			if (now != g.live)
			{
				g.live = now;
				foreach (var c in g.components.ToArray())
				{
					if (g.live != now || c.destroyed) break;
					if (c is MonoBehaviour mb)
					{
						if (now) { mb.DoAwake(); if (mb.m_Enabled && g.live) mb.DoEnable(); }
						else { mb.DoDisable(); mb.StopAllCoroutines(); }
					}
					else c.OnLive(now);
				}
			}
			foreach (var ch in g.transform.children.ToArray()) RefreshTree(ch.m_GameObject);
		}

		#region Destroy
		internal static void Destroy(Object obj, float t)
		{
			if (Object.IsNull(obj)) return;
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void RunDestroyQueue()
		{
			foreach (var kv in destroyQueue.ToArray())
				if (kv.Value <= Time.time) { destroyQueue.Remove(kv); DestroyNow(kv.Key); }
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			if (obj is GameObject g)
			{
				bool wasLive = g.live;
				DestroyTree(g, wasLive);
				g.transform.m_Parent?.children.Remove(g.transform);
				g.transform.m_Parent = null;
			}
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (obj is Component c) { RemoveComponent(c, c.gameObject.live); c.gameObject.components.Remove(c); }
			else obj.destroyed = true;
		}

		static void DestroyTree(GameObject g, bool live)
		{
			foreach (var c in g.components.ToArray()) if (!(c is Transform)) RemoveComponent(c, live && g.live);
			foreach (var ch in g.transform.children.ToArray()) DestroyTree(ch.m_GameObject, live);
			g.destroyed = true;
			g.transform.destroyed = true;
			g.live = false;
			objects.Remove(g);
		}

		static void RemoveComponent(Component c, bool live)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour mb)
			{
				if (live) mb.DoDisable();
				mb.StopAllCoroutines();
				if (mb.awoken) Call(mb, "OnDestroy", null);
				behaviours.Remove(mb);
			}
			else if (live) c.OnLive(false);
			c.OnRemoved();
			Physics.Removed(c);
			c.destroyed = true;
		}
		#endregion

		#region Frame parts
		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (var mb in behaviours.ToArray())
				{
					if (mb.started || !mb.awoken || mb.destroyed || !mb.m_Enabled || !mb.gameObject.live) continue;
					mb.started = any = true;
					if (Call(mb, "Start", null) is IEnumerator e) mb.StartCoroutine(e);
				}
			}
		}

		static void ForEachRunning(string method)
		{
			foreach (var mb in behaviours.ToArray())
				if (mb.started && mb.m_Enabled && !mb.destroyed && mb.gameObject.live) Call(mb, method, null);
		}

		static void RunCoroutines()
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed) { co.Stop(); continue; }
				if (Ready(co)) Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		/// <summary>null, WWW and the rest wait one frame; WaitForSeconds scaled time; a Coroutine until it ends.</summary>
		static bool Ready(Coroutine co)
		{
			if (Time.frameCount <= co.waitFrame) return false;
			if (co.wait is WaitForSeconds) return Time.time >= co.waitUntil;
			if (co.wait is Coroutine c) return c.done;
			return true;
		}

		internal static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.Stop(); return; }
				if (co.done) return;
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count > 0) continue;
					co.Stop();
					foreach (var p in co.waiters.ToArray()) if (!p.done && p.wait == co) { p.wait = null; Advance(p); }
					return;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.wait = y;
				co.waitFrame = Time.frameCount;
				if (y is WaitForSeconds ws) co.waitUntil = Time.time + ws.seconds;
				if (y is Coroutine c && !c.done) c.waiters.Add(co);
				return;
			}
		}
		#endregion

		#region Reflection calls
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static MethodInfo[] Methods(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out var found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (var m in t.GetMethods(All))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition
						&& !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
			return methodCache[(type, name)] = list.ToArray();
		}

		internal static MethodInfo FindMethod(Type type, string name, object arg)
		{
			var ms = Methods(type, name);
			return ms.FirstOrDefault(m => m.GetParameters().Length == 1 && arg != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
				?? ms.FirstOrDefault(m => m.GetParameters().Length == (arg == null ? 0 : 1))
				?? ms.FirstOrDefault();
		}

		static readonly Dictionary<(Type, string), MethodInfo> plainCache = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Calls a (possibly private, possibly inherited) method by name; returns what it returned.</summary>
		internal static object Call(MonoBehaviour target, string name, object arg)
		{
			MethodInfo mi;
			if (arg != null) mi = FindMethod(target.GetType(), name, arg);
			else if (!plainCache.TryGetValue((target.GetType(), name), out mi)) plainCache[(target.GetType(), name)] = mi = FindMethod(target.GetType(), name, null);
			return mi == null ? null : Invoke(target, mi, arg);
		}

		static object Invoke(object target, MethodInfo mi, object arg)
		{
			var ps = mi.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (arg != null && !pt.IsInstanceOfType(arg) && arg is IConvertible) { try { arg = Convert.ChangeType(arg, pt); } catch { } }
				if (arg == null && pt.IsValueType) arg = Activator.CreateInstance(pt);
				args = new[] { arg };
			}
			try { return mi.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}

		internal static bool Send(GameObject g, string name, object value)
		{
			bool any = false;
			if (g == null || g.destroyed) return false;
			foreach (var c in g.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed)
				{
					var mi = FindMethod(mb.GetType(), name, value);
					if (mi != null) { any = true; Invoke(mb, mi, value); }
				}
			return any;
		}
		#endregion

		#region Instantiate
		internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return original.CloneShallow();
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(src, map);
			root.name = src.name + "(Clone)";
			root.suppressed = true;
			foreach (var kv in map) if (kv.Key is Component sc && !(kv.Key is Transform)) CopyFields(sc, (Component)kv.Value, map);
			Transform t = root.transform, st = src.transform;
			t.position = st.position; t.rotation = st.rotation;
			if (pos.HasValue) { t.position = pos.Value; t.rotation = rot.Value; }
			root.suppressed = loading > 0;
			RefreshTree(root);
			return original is GameObject ? root : map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name);
			g.live = false;
			g.m_Active = src.m_Active;
			g.layer = src.layer;
			g.SetTagUnchecked(src.tag);
			map[src] = g;
			Transform t = g.transform, st = src.transform;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			map[st] = t;
			foreach (var c in src.components)
			{
				if (c is Transform) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.m_GameObject = g;
				if (c is Behaviour b) ((Behaviour)nc).m_Enabled = b.m_Enabled;
				g.components.Add(nc);
				map[c] = nc;
				ComponentAdded(nc);
			}
			foreach (var ch in src.transform.children)
			{
				var cg = CloneTree(ch.m_GameObject, map);
				cg.transform.m_Parent = t;
				t.children.Add(cg.transform);
			}
			return g;
		}

		static readonly Assembly engineAssembly = typeof(Object).Assembly;

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static FieldInfo[] SerializedFields(Type type, Type stop)
		{
			if (!fieldCache.TryGetValue(type, out var fs)) fieldCache[type] = fs = FindSerializedFields(type, stop).ToArray();
			return fs;
		}
		static IEnumerable<FieldInfo> FindSerializedFields(Type type, Type stop)
		{
			for (Type t = type; t != null && t != stop && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(All))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsLiteral || f.IsInitOnly) continue;
					if (t.Assembly != engineAssembly && (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType))) continue;
					yield return f;
				}
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && SerializableElement(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableElement(t.GetGenericArguments()[0]);
			return SerializableElement(t);
		}
		static bool SerializableElement(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.Assembly == engineAssembly) return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericTypeDefinition
				&& !t.IsArray && !(t.Namespace ?? "").StartsWith("System") && !typeof(Delegate).IsAssignableFrom(t);
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			foreach (var f in SerializedFields(src.GetType(), typeof(Object)))
				f.SetValue(dst, CloneValue(f.GetValue(src), map, 0));
		}

		static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || (t.IsValueType && t.Assembly == engineAssembly)) return v;
			if (v is Array a)
			{
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map, depth), i);
				return na;
			}
			if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (var x in list) nl.Add(CloneValue(x, map, depth));
				return nl;
			}
			// Nested serializable objects are copied here only down to depth 7 (eight levels
			// counting the component's own fields); at depth 8 the original instance is shared by
			// reference. Unity's serializer has a depth limit of 10.
			if (depth > 7 || !SerializableElement(t)) return v;
			object copy = t.IsValueType || t.GetConstructor(Type.EmptyTypes) == null ? RuntimeHelpers.GetUninitializedObject(t) : Activator.CreateInstance(t, true);
			foreach (var f in SerializedFields(t, null)) f.SetValue(copy, CloneValue(f.GetValue(v), map, depth + 1));
			return copy;
		}

		/// <summary>What Unity's serializer gives a fresh script: null strings, arrays, lists and [Serializable]
		/// class fields come out empty rather than null.</summary>
		internal static void SerializedDefaults(object obj, int depth = 0)
		{
			// Null fields are filled here only down to depth 7, the same cut as in CloneValue,
			// where Unity's serializer goes to a depth of 10.
			if (obj.GetType().Assembly == engineAssembly || depth > 7) return;
			foreach (var f in SerializedFields(obj.GetType(), typeof(Object)))
			{
				if (f.GetValue(obj) != null) continue;
				Type ft = f.FieldType;
				if (ft == typeof(string)) f.SetValue(obj, "");
				else if (ft.IsArray) f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(obj, Activator.CreateInstance(ft));
				else if (!ft.IsValueType && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				{
					var inner = Activator.CreateInstance(ft, true);
					SerializedDefaults(inner, depth + 1);
					f.SetValue(obj, inner);
				}
			}
		}
		#endregion
	}
}
