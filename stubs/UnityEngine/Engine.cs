// Stand-in for the Unity player's runtime: the frame loop, script lifecycle (Awake, OnEnable, Start, Update,
// LateUpdate, OnDisable, OnDestroy), coroutines, Invoke, SendMessage, Destroy at the end of the frame,
// Instantiate (deep copy of serialized fields), scene loads and DontDestroyOnLoad. The start drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace EngineHost
{
	public static class Engine
	{
		// Frames run under this lock; engine calls from the game's own threads take it too.
		public static readonly object Sync = new object();
		public static readonly List<Func<bool>> BusyChecks = new List<Func<bool>>();
		/// <summary>
		/// Each frame advances game time by this fixed step. Unity's Time.deltaTime differs: it is
		/// measured from the real time between frames.
		/// </summary>
		public static float DeltaTime = 1f / 30f;
		public static float GameTime;
		public static int PendingRequests;
		public static bool QuitRequested;
		// Builds the named scene's root objects; set by the start.
		public static Action<string> SceneBuilder;
		public static string PendingLevel;
		public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();

		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
		static int suspend;

		class Invocation { public MonoBehaviour owner; public string method; public float at; public float repeat; }

		public static GameObject[] Roots { get { lock (Sync) return roots.Where(r => !r.destroyed).ToArray(); } }

		public static bool Busy
		{
			get
			{
				lock (Sync) return PendingRequests > 0 || PendingLevel != null || BusyChecks.Any(c => c());
			}
		}

		internal static void AddRoot(GameObject go) { lock (Sync) if (!go.isTemplate) roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { lock (Sync) roots.Remove(go); }

		public static Type FindType(string name)
		{
			Assembly asm = typeof(Engine).Assembly;
			Type t = asm.GetType(name);
			if (t != null) return t;
			Type[] found = asm.GetTypes().Where(x => x.Name == name && typeof(Component).IsAssignableFrom(x)).ToArray();
			if (found.Length == 1) return found[0];
			throw new ArgumentException("No single component type named " + name);
		}

		// ---- the frame ----

		public static void Frame()
		{
			lock (Sync)
			{
				GameTime += DeltaTime;
				RunStarts();
				NativePlugins.Deliver();
				foreach (MonoBehaviour mb in Live()) if (Running(mb)) Call(mb, "Update");
				StepCoroutines();
				RunInvokes();
				foreach (MonoBehaviour mb in Live()) if (Running(mb)) Call(mb, "LateUpdate");
				KeysDown.Clear();
				EndOfFrame();
			}
		}

		static void EndOfFrame()
		{
			ProcessDestroys();
			if (PendingLevel != null)
			{
				string level = PendingLevel;
				PendingLevel = null;
				foreach (GameObject root in roots.ToArray())
					if (!root.kept) DestroyNow(root);
				SceneBuilder(level);
				ProcessDestroys();
			}
		}

		static void ProcessDestroys()
		{
			foreach (KeyValuePair<float, Object> d in destroyQueue.ToArray())
			{
				if (d.Key > GameTime) continue;
				destroyQueue.Remove(d);
				DestroyNow(d.Value);
			}
		}

		// A script switched off earlier in the frame gets no Update.
		static bool Running(MonoBehaviour mb) { return mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy; }

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in Live())
			{
				if (mb.started || mb.destroyed || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
				mb.started = true;
				Call(mb, "Start");
			}
		}

		// Every enabled script on an active object, in hierarchy order.
		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject root in roots.ToArray()) Walk(root, list);
			return list;
		}
		static void Walk(GameObject go, List<MonoBehaviour> list)
		{
			if (go.destroyed || !go.active) return;
			foreach (Component c in go.components)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed && mb.enabled && mb.awoken) list.Add(mb);
			}
			foreach (Transform t in go.transform.children.ToArray()) Walk(t.gameObject, list);
		}

		// ---- messages ----

		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		// SendMessage's methods take one argument at most; an EventDelegate's take what the Inspector sets (maxParameters).
		public static MethodInfo FindMethod(Type type, string name, int maxParameters = 1)
		{
			string key = type.FullName + ":" + name + ":" + maxParameters;
			MethodInfo m;
			lock (methodCache)
			{
				if (methodCache.TryGetValue(key, out m)) return m;
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= maxParameters && !x.IsGenericMethodDefinition)
						.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				methodCache[key] = m;
			}
			return m;
		}

		// Calls a script's message method if it has one; an exception is logged and the game goes on, as in Unity.
		internal static bool Call(MonoBehaviour mb, string name, object arg = null, bool withArg = false)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return false;
			try
			{
				object[] args = m.GetParameters().Length == 0 ? null : new object[] { withArg ? arg : DefaultOf(m.GetParameters()[0].ParameterType) };
				object r = m.Invoke(mb, args);
				if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r, null);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

		internal static void SendMessage(GameObject go, string name, object value)
		{
			lock (Sync)
			{
				if (!go.activeInHierarchy) return;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.destroyed) Call(mb, name, value, true);
				}
			}
		}

		// ---- components and activation ----

		internal static Component AddComponent(GameObject go, Type type)
		{
			lock (Sync)
			{
				Component c = (Component)Activator.CreateInstance(type, true);
				c.go = go;
				go.components.Add(c);
				if (suspend == 0 && go.activeInHierarchy) Activate(c as MonoBehaviour);
				return c;
			}
		}

		static void Activate(MonoBehaviour mb)
		{
			if (mb == null || mb.destroyed) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && !mb.onEnableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.onEnableCalled = true;
				Call(mb, "OnEnable");
			}
		}

		static void Deactivate(MonoBehaviour mb)
		{
			if (mb == null || !mb.onEnableCalled) return;
			mb.onEnableCalled = false;
			Call(mb, "OnDisable");
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			lock (Sync)
			{
				if (suspend > 0 || go.isTemplate) return;
				bool now = go.activeInHierarchy;
				if (was == now) return;
				foreach (MonoBehaviour mb in Subtree(go))
				{
					if (now) Activate(mb);
					else
					{
						Deactivate(mb);
						StopCoroutines(mb, c => true);
					}
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || suspend > 0 || b.gameObject == null || !b.gameObject.activeInHierarchy) return;
			lock (Sync)
			{
				if (b.enabled) Activate(mb); else Deactivate(mb);
			}
		}

		// Scripts of a hierarchy whose objects are active below go, in order.
		static List<MonoBehaviour> Subtree(GameObject go)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			SubtreeWalk(go, list, true);
			return list;
		}
		static void SubtreeWalk(GameObject go, List<MonoBehaviour> list, bool top)
		{
			if (!top && !go.active) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			foreach (Transform t in go.transform.children.ToArray()) SubtreeWalk(t.gameObject, list, false);
		}

		public static GameObject FindWithTag(string tag)
		{
			lock (Sync)
			{
				foreach (GameObject root in roots.ToArray())
				{
					GameObject found = FindWithTag(root, tag);
					if (found != null) return found;
				}
				return null;
			}
		}
		static GameObject FindWithTag(GameObject go, string tag)
		{
			if (go.destroyed || !go.active) return null;
			if (go.tag == tag) return go;
			foreach (Transform t in go.transform.children.ToArray())
			{
				GameObject found = FindWithTag(t.gameObject, tag);
				if (found != null) return found;
			}
			return null;
		}

		// ---- destroy ----

		internal static void Destroy(Object obj, float t)
		{
			if (Object.IsNull(obj)) return;
			lock (Sync) destroyQueue.Add(new KeyValuePair<float, Object>(GameTime + t, obj));
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				// Scripts get OnDisable and OnDestroy here only when the object is active in the
				// hierarchy at the moment it is destroyed. Unity calls OnDestroy on any script
				// that has already woken, so a script that woke and was later deactivated gets
				// OnDestroy in Unity but not in this stub.
				List<MonoBehaviour> scripts = go.activeInHierarchy ? Subtree(go) : new List<MonoBehaviour>();
				foreach (MonoBehaviour mb in scripts) Deactivate(mb);
				foreach (MonoBehaviour mb in scripts) if (mb.awoken) Call(mb, "OnDestroy");
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				else roots.Remove(go);
				MarkDestroyed(go);
			}
			else if (comp != null && !(comp is Transform))
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null)
				{
					Deactivate(mb);
					if (mb.awoken) Call(mb, "OnDestroy");
					Forget(mb);
				}
				comp.go.components.Remove(comp);
				comp.destroyed = true;
			}
			else obj.destroyed = true;
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour) Forget((MonoBehaviour)c);
			}
			foreach (Transform t in go.transform.children) MarkDestroyed(t.gameObject);
		}

		static void Forget(MonoBehaviour mb)
		{
			StopCoroutines(mb, c => true);
			invokes.RemoveAll(i => i.owner == (object)mb);
		}

		internal static void Keep(Object target)
		{
			Component c = target as Component;
			GameObject go = c != null ? c.gameObject : target as GameObject;
			if (go == null) return;
			Transform t = go.transform;
			while (t.parent != null) t = t.parent;
			t.gameObject.kept = true;
		}

		public static void LoadLevel(string name) { lock (Sync) PendingLevel = name; }

		// ---- coroutines and invokes ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			lock (Sync)
			{
				Coroutine co = new Coroutine { routine = routine, owner = owner, methodName = methodName };
				coroutines.Add(co);
				Step(co);
				return co;
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			lock (Sync)
				foreach (Coroutine co in coroutines.ToArray())
					if (co.owner == (object)owner && which(co)) Finish(co);
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			coroutines.Remove(co);
		}

		static void StepCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { Finish(co); continue; }
				if (Ready(co)) Step(co);
			}
		}

		static bool Ready(Coroutine co)
		{
			object w = co.waiting;
			if (w is WaitForSeconds) return GameTime >= co.resumeAt;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).done;
			return true;
		}

		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more) { Finish(co); return; }
			object w = co.routine.Current;
			// A nested iterator runs as a coroutine of its own that this one waits for.
			if (w is IEnumerator) w = StartCoroutine(co.owner, (IEnumerator)w, null);
			co.waiting = w;
			if (w is WaitForSeconds) co.resumeAt = GameTime + ((WaitForSeconds)w).seconds;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			lock (Sync) invokes.Add(new Invocation { owner = owner, method = method, at = GameTime + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			lock (Sync) invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.at > GameTime || !invokes.Contains(i)) continue;
				if (i.repeat >= 0) i.at += Math.Max(i.repeat, DeltaTime); else invokes.Remove(i);
				if (!i.owner.destroyed) Call(i.owner, i.method);
			}
		}

		// ---- instantiate ----

		internal static Object Instantiate(Object original)
		{
			lock (Sync)
			{
				GameObject go = original as GameObject;
				Component comp = original as Component;
				if (go == null && comp == null)
				{
					// Any object that is neither a GameObject nor a Component, such as a
					// ScriptableObject, is copied memberwise here. Its reference-type fields
					// (arrays, lists, nested class instances) therefore stay shared with the
					// original. Unity's Instantiate copies the object's serialized data instead,
					// so the clone gets its own copies.
					Object copy = (Object)original.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
					copy.name = original.name + "(Clone)";
					return copy;
				}
				GameObject src = go ?? comp.gameObject;
				GameObject clone = Spawn(src, false);
				clone.name = src.name + "(Clone)";
				if (comp == null) return clone;
				return clone.components[src.components.IndexOf(comp)];
			}
		}

		// Copies a hierarchy (a prefab asset or a live object) into the scene as a new root, then wakes its
		// scripts: serialized fields are copied first, references inside the hierarchy point at the copies.
		public static GameObject Spawn(GameObject src, bool template)
		{
			lock (Sync)
			{
				Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
				suspend++;
				GameObject clone;
				try
				{
					clone = CopyObjects(src, null, map, template);
					foreach (KeyValuePair<Object, Object> pair in map.ToArray())
						if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
				}
				finally { suspend--; }
				if (!template) Wake(clone);
				return clone;
			}
		}

		// Awake/OnEnable for the scripts of a freshly built hierarchy, as Unity does after loading it.
		static void Wake(GameObject root)
		{
			lock (Sync)
				if (root.activeInHierarchy)
					foreach (MonoBehaviour mb in Subtree(root)) Activate(mb);
		}

		public static void Suspend(bool on) { lock (Sync) suspend += on ? 1 : -1; }

		static GameObject CopyObjects(GameObject src, Transform parent, Dictionary<Object, Object> map, bool template)
		{
			GameObject go = new GameObject(src.name, template);
			go.tag = src.tag;
			go.layer = src.layer;
			go.active = src.active;
			map[src] = go;
			Transform t = go.transform;
			t.localPosition = src.transform.localPosition;
			t.localScale = src.transform.localScale;
			t.localEulerAngles = src.transform.localEulerAngles;
			map[src.transform] = t;
			if (parent != null)
			{
				RemoveRoot(go);
				t.parentT = parent;
				parent.children.Add(t);
			}
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children) CopyObjects(child.gameObject, t, map, template);
			return go;
		}

		// Unity copies serialized fields only: public and [SerializeField] ones (and Behaviour.enabled); the rest keep their initial values.
		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour) ((Behaviour)to).enabledRaw = ((Behaviour)from).enabledRaw;
			foreach (FieldInfo f in SerializedFields(from.GetType()))
			{
				object v = f.GetValue(from);
				object copied;
				if (TryCopy(v, f.FieldType, map, out copied)) f.SetValue(to, copied);
			}
		}

		public static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) list.Add(f);
			return list;
		}

		static bool TryCopy(object v, Type type, Dictionary<Object, Object> map, out object copied)
		{
			copied = v;
			if (v == null) return type.IsClass && !typeof(Delegate).IsAssignableFrom(type) && IsSerializable(type);
			if (v is Object)
			{
				Object mapped;
				if (map.TryGetValue((Object)v, out mapped)) copied = mapped;
				return true;
			}
			if (type.IsPrimitive || type.IsEnum || v is string || type.IsValueType) return true;
			if (v is Array)
			{
				Array src = (Array)v;
				Type et = type.GetElementType() ?? v.GetType().GetElementType();
				Array arr = Array.CreateInstance(et, src.Length);
				for (int i = 0; i < src.Length; i++)
				{
					object e;
					if (TryCopy(src.GetValue(i), et, map, out e)) arr.SetValue(e, i);
				}
				copied = arr;
				return true;
			}
			if (v is IList && type.IsGenericType)
			{
				Type et = type.GetGenericArguments()[0];
				if (!IsSerializable(et)) return false;
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)v)
				{
					object e;
					if (TryCopy(item, et, map, out e)) list.Add(e);
				}
				copied = list;
				return true;
			}
			if (type.IsClass && type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type))
			{
				object o = Activator.CreateInstance(v.GetType(), true);
				CopyFields(v, o, map);
				copied = o;
				return true;
			}
			return false;
		}

		static bool IsSerializable(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)
				|| (t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t));
		}
	}
}
