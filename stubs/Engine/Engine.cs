// Stand-in for the Unity engine: the part of the engine that runs the scripts. It keeps the scene,
// calls the scripts' messages (Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy,
// OnApplicationPause, OnApplicationQuit) and coroutines frame by frame at a fixed 1/60 s, destroys
// objects at the end of the frame, loads scenes from the host's scene table, and builds prefabs from its
// prefab table. The host (the player, or a test) registers those tables and feeds touches and keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FRAME_TIME = 1f / 60f;

		static readonly List<GameObject> s_listRoot = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> s_listDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> s_dicScene = new Dictionary<string, Action>();
		static readonly Dictionary<string, Action<GameObject>> s_dicPrefab = new Dictionary<string, Action<GameObject>>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Type> s_dicType = new Dictionary<string, Type>();
		static readonly Dictionary<string, MethodInfo> s_dicMethod = new Dictionary<string, MethodInfo>();
		static List<MonoBehaviour> s_listDeferred;
		static string s_strPendingScene;
		static AsyncOperation s_pendingLoad;
		internal static bool s_bBuildingAsset;

		// Exceptions the scripts threw; like Unity, the frame goes on after one, and a test can look here.
		public static readonly List<Exception> s_listException = new List<Exception>();
		public static bool s_bQuit;

		public static void RegisterScene(string name, Action build) { s_dicScene[name] = build; }
		public static void RegisterPrefab(string path, Action<GameObject> build) { s_dicPrefab[path] = build; }
		internal static bool HasPrefab(string path) { return s_dicPrefab.ContainsKey(path); }

		// Back to a fresh start: no objects, time zero, the first random numbers, no input. PlayerPrefs stay where they are kept.
		public static void Reset()
		{
			foreach (GameObject go in s_listRoot.ToArray()) DestroyTree(go);
			s_listRoot.Clear();
			s_listDestroy.Clear();
			s_listException.Clear();
			s_strPendingScene = null;
			s_pendingLoad = null;
			s_bQuit = false;
			Time.Reset();
			Random.Reset();
			Input.Reset();
			Application.s_strLoadedLevel = string.Empty;
			Resources.s_dicCache.Clear();
		}

		public static void LoadFirstScene(string name)
		{
			LoadScene(name);
		}

		public static void Frames(int count) { for (int i = 0; i < count && !s_bQuit; i++) Step(); }

		// One frame, in Unity's order.
		public static void Step()
		{
			Input.BeginFrame();
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.m_bAwoken && !mb.m_bStarted && Runs(mb))
				{
					mb.m_bStarted = true;
					Call(mb, "Start", null, false);
				}
			}
			foreach (MonoBehaviour mb in Behaviours()) if (mb.m_bStarted && Runs(mb)) Call(mb, "Update", null, false);
			ResumeCoroutines(false);
			foreach (GameObject go in SceneObjects())
				foreach (Component c in go.m_listComponent.ToArray())
					if (c is Animation && go.activeInHierarchy && ((Animation)c).enabled) ((Animation)c).Tick();
			foreach (MonoBehaviour mb in Behaviours()) if (mb.m_bStarted && Runs(mb)) Call(mb, "LateUpdate", null, false);
			GUI.s_listLabel.Clear();
			foreach (MonoBehaviour mb in Behaviours()) if (mb.m_bStarted && Runs(mb)) Call(mb, "OnGUI", null, false);
			GUI.s_strPress = null;
			ResumeCoroutines(true);
			FlushDestroy();
			if (s_strPendingScene != null)
			{
				string scene = s_strPendingScene;
				s_strPendingScene = null;
				LoadScene(scene);
				// Unlike Unity's asynchronous load, which can span several frames with progress
				// rising step by step, the requested scene is built here at the end of the frame
				// in which it was asked for, and the operation jumps straight to done with
				// progress 1.
				if (s_pendingLoad != null) { s_pendingLoad.isDone = true; s_pendingLoad.progress = 1f; s_pendingLoad = null; }
			}
			Time.EndFrame();
		}

		// The app going to the background (true) and back (false), as Android tells the scripts.
		public static void Pause(bool bPause)
		{
			foreach (MonoBehaviour mb in Behaviours()) Call(mb, "OnApplicationPause", bPause, false);
		}

		public static void Quit()
		{
			foreach (MonoBehaviour mb in Behaviours()) Call(mb, "OnApplicationQuit", null, false);
			// Only OnApplicationQuit is sent here. The objects are not destroyed, so no OnDisable
			// or OnDestroy follows, unlike Unity, which tears the scene down on quit. Frames runs
			// no further frames after this.
			s_bQuit = true;
		}

		static bool Runs(MonoBehaviour mb) { return !mb.m_bDestroyed && mb.m_bEnabled && mb.gameObject.activeInHierarchy; }

		// ---- scene ----
		internal static void AddRoot(GameObject go) { if (!s_listRoot.Contains(go)) s_listRoot.Add(go); }
		internal static void RemoveRoot(GameObject go) { s_listRoot.Remove(go); }
		public static List<GameObject> SceneObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject root in s_listRoot.ToArray())
				foreach (Transform t in root.transform.AllDescendants())
					if (!t.gameObject.m_bDestroyed) list.Add(t.gameObject);
			return list;
		}
		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
				foreach (Component c in go.m_listComponent)
					if (c is MonoBehaviour && !c.m_bDestroyed) list.Add((MonoBehaviour)c);
			return list;
		}
		// The scene's active object named name, the first found, or null.
		public static GameObject FindActive(string name)
		{
			return SceneObjects().Find(go => go.name == name && go.activeInHierarchy);
		}

		internal static void RequestLoad(string name, AsyncOperation op)
		{
			s_strPendingScene = name;
			s_pendingLoad = op;
		}

		static void LoadScene(string name)
		{
			foreach (GameObject go in s_listRoot.ToArray())
				if (!go.m_bKeepOnLoad) DestroyTree(go);
			Application.s_strLoadedLevel = name;
			Action build;
			// The old scene's roots are destroyed before the table is checked, so a name missing
			// from the table leaves an empty scene with that name recorded as the loaded level;
			// Unity instead logs the error and keeps the current scene.
			if (!s_dicScene.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it is not in the scene table");
				return;
			}
			BeginDefer();
			build();
			EndDefer();
		}

		// ---- components and their messages ----
		internal static Type FindType(string name)
		{
			Type type;
			if (s_dicType.TryGetValue(name, out type)) return type;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false);
				if (t != null && typeof(Component).IsAssignableFrom(t)) { type = t; break; }
			}
			s_dicType[name] = type;
			return type;
		}

		// Engine and plug-in components (a TextMesh, a Renderer, a Sprite...) are made when a script asks
		// for them, and a placeholder gets whatever component it is asked for.
		internal static bool MadeOnLookup(GameObject go, Type type)
		{
			if (type.IsAbstract || go.m_bDestroyed) return false;
			if (go.m_bPlaceholder) return true;
			string assembly = type.Assembly.GetName().Name;
			return assembly == "UnityEngine" || assembly == "Plugins";
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = go;
			go.m_listComponent.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && go.m_bInScene) Awaken(mb);
			return c;
		}

		static void Awaken(MonoBehaviour mb)
		{
			if (s_listDeferred != null) { s_listDeferred.Add(mb); return; }
			if (mb.m_bAwoken || mb.m_bDestroyed || !mb.gameObject.activeInHierarchy) return;
			mb.m_bAwoken = true;
			Call(mb, "Awake", null, false);
			if (mb.m_bEnabled && !mb.m_bDestroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null, false);
		}

		static void BeginDefer() { s_listDeferred = new List<MonoBehaviour>(); }
		static void EndDefer()
		{
			List<MonoBehaviour> list = s_listDeferred;
			s_listDeferred = null;
			foreach (MonoBehaviour mb in list) Awaken(mb);
		}

		internal static List<KeyValuePair<MonoBehaviour, bool>> BehavioursWithState(GameObject go)
		{
			List<KeyValuePair<MonoBehaviour, bool>> list = new List<KeyValuePair<MonoBehaviour, bool>>();
			foreach (Transform t in go.transform.AllDescendants())
				foreach (Component c in t.gameObject.m_listComponent)
					if (c is MonoBehaviour) list.Add(new KeyValuePair<MonoBehaviour, bool>((MonoBehaviour)c, t.gameObject.activeInHierarchy));
			return list;
		}

		internal static void ApplyActiveChange(List<KeyValuePair<MonoBehaviour, bool>> before)
		{
			foreach (KeyValuePair<MonoBehaviour, bool> pair in before)
			{
				MonoBehaviour mb = pair.Key;
				if (mb.m_bDestroyed || !mb.gameObject.m_bInScene) continue;
				bool now = mb.gameObject.activeInHierarchy;
				if (now == pair.Value) continue;
				if (now)
				{
					if (!mb.m_bAwoken) Awaken(mb);
					else if (mb.m_bEnabled) Call(mb, "OnEnable", null, false);
				}
				else
				{
					if (mb.m_bAwoken && mb.m_bEnabled) Call(mb, "OnDisable", null, false);
					mb.m_listCoroutine.Clear();
				}
			}
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo method;
			if (s_dicMethod.TryGetValue(key, out method)) return method;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { method = m; break; }
				}
				if (method != null) break;
			}
			s_dicMethod[key] = method;
			return method;
		}

		// Calls a script's method by name with no argument or one; a method that returns IEnumerator
		// runs as a coroutine. Returns whether the script has the method.
		internal static bool Call(MonoBehaviour mb, string name, object value, bool bMessage)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return false;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object[] args = ps.Length == 0 ? null : new object[] { value ?? DefaultOf(ps[0].ParameterType) };
				object result = m.Invoke(mb, args);
				if (result is IEnumerator) StartCoroutine(mb, (IEnumerator)result, name);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			catch (ArgumentException e) { Report(e); }
			return true;
		}

		static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

		public static void Report(Exception e)
		{
			s_listException.Add(e);
			Debug.LogError(e.ToString());
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine co = new Coroutine();
			co.m_owner = owner;
			co.m_routine = routine;
			co.m_strMethod = methodName;
			owner.m_listCoroutine.Add(co);
			Advance(co);
			return co;
		}

		// Runs the coroutine to its next yield and keeps what it waits for.
		static void Advance(Coroutine co)
		{
			bool bMore;
			try { bMore = co.m_routine.MoveNext(); }
			catch (Exception e) { Report(e); bMore = false; }
			if (!bMore)
			{
				co.m_bDone = true;
				co.m_owner.m_listCoroutine.Remove(co);
				return;
			}
			object wait = co.m_routine.Current;
			if (wait is WaitForSeconds) ((WaitForSeconds)wait).m_fUntil = Time.time + ((WaitForSeconds)wait).m_fSeconds;
			if (wait is IEnumerator) wait = StartCoroutine(co.m_owner, (IEnumerator)wait, null);
			co.m_wait = wait;
		}

		static bool Ready(object wait, bool bEndOfFrame)
		{
			if (wait is WaitForEndOfFrame) return bEndOfFrame;
			if (bEndOfFrame) return false;
			if (wait == null) return true;
			if (wait is WaitForSeconds) return Time.time >= ((WaitForSeconds)wait).m_fUntil - 1E-05f;
			if (wait is WWW) return ((WWW)wait).isDone;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			if (wait is Coroutine) return ((Coroutine)wait).m_bDone;
			return true;
		}

		static void ResumeCoroutines(bool bEndOfFrame)
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.m_bDestroyed || !mb.gameObject.activeInHierarchy) continue;
				foreach (Coroutine co in mb.m_listCoroutine.ToArray())
				{
					if (!mb.m_listCoroutine.Contains(co) || !Ready(co.m_wait, bEndOfFrame)) continue;
					Advance(co);
				}
			}
		}

		// ---- destroy and instantiate ----
		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			s_listDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void FlushDestroy()
		{
			foreach (KeyValuePair<Object, float> pair in s_listDestroy.ToArray())
			{
				if (pair.Value > Time.time + 1E-05f) continue;
				s_listDestroy.Remove(pair);
				DestroyNow(pair.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject) { DestroyTree((GameObject)obj); return; }
			Component c = obj as Component;
			if (c == null) { obj.m_bDestroyed = true; return; }
			// A destroyed Transform is silently ignored here, whereas Unity refuses it with an
			// error message.
			if (c is Transform) return;
			DestroyComponent(c);
			c.gameObject.m_listComponent.Remove(c);
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.m_bAwoken)
			{
				if (mb.m_bEnabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable", null, false);
				Call(mb, "OnDestroy", null, false);
				mb.m_listCoroutine.Clear();
			}
			c.m_bDestroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			if (go.m_bDestroyed) return;
			List<Transform> all = go.transform.AllDescendants();
			foreach (Transform t in all)
				foreach (Component c in t.gameObject.m_listComponent.ToArray())
					if (!(c is Transform)) DestroyComponent(c);
			foreach (Transform t in all) { t.m_bDestroyed = true; t.gameObject.m_bDestroyed = true; }
			if (go.transform.m_parent != null) go.transform.m_parent.m_listChild.Remove(go.transform);
			s_listRoot.Remove(go);
		}

		internal static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is Component && !(pair.Value is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			AddRoot(copy);
			BeginDefer();
			foreach (Transform t in copy.transform.AllDescendants())
				foreach (Component c in t.gameObject.m_listComponent)
					if (c is MonoBehaviour) s_listDeferred.Add((MonoBehaviour)c);
					else if (c is Animation && t.gameObject.activeInHierarchy) ((Animation)c).AutoPlay();
			EndDefer();
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, false);
			go.m_bInScene = true;
			go.m_bActiveSelf = source.m_bActiveSelf;
			go.m_bPlaceholder = source.m_bPlaceholder;
			go.tag = source.tag;
			go.layer = source.layer;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.m_parent = parent;
			if (parent != null) parent.m_listChild.Add(go.transform);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localEulerAngles = source.transform.localEulerAngles;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.m_listComponent)
			{
				if (c is Transform || c.m_bDestroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.m_gameObject = go;
				go.m_listComponent.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in source.transform.m_listChild) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		// Copies what Unity serializes (public fields and [SerializeField] ones), pointing references
		// inside the copied tree at their copies.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour) ((Behaviour)to).m_bEnabled = ((Behaviour)from).m_bEnabled;
			for (Type t = from.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					// Values that are not engine objects, arrays or generic lists are copied by
					// reference. A serializable class instance in a field is therefore shared
					// between the original and the copy, whereas Unity gives the copy its own
					// instance. Arrays and lists are copied one level deep only.
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
			for (Type t = from.GetType(); t != null && t.Assembly == typeof(Engine).Assembly && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly) f.SetValue(to, CopyValue(f.GetValue(from), map));
			if (from is Animation) ((Animation)to).CopyStates((Animation)from);
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o != null) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
			Array a = value as Array;
			if (a != null)
			{
				Array na = (Array)a.Clone();
				for (int i = 0; i < na.Length; i++) na.SetValue(CopyValue(na.GetValue(i), map), i);
				return na;
			}
			IList l = value as IList;
			if (l != null && value.GetType().IsGenericType)
			{
				IList nl = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in l) nl.Add(CopyValue(item, map));
				return nl;
			}
			return value;
		}

		// ---- prefabs and placeholders ----
		internal static GameObject BuildAsset(string path)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			bool bOld = s_bBuildingAsset;
			s_bBuildingAsset = true;
			try
			{
				GameObject go = new GameObject(name, false);
				Action<GameObject> build;
				if (s_dicPrefab.TryGetValue(path, out build)) build(go);
				else go.m_bPlaceholder = true;
				return go;
			}
			finally { s_bBuildingAsset = bOld; }
		}

		internal static GameObject Placeholder(string name, Transform parent)
		{
			GameObject go = new GameObject(name, parent == null ? !s_bBuildingAsset : false);
			go.m_bPlaceholder = true;
			if (parent != null)
			{
				go.m_bInScene = parent.gameObject.m_bInScene;
				go.transform.m_parent = parent;
				parent.m_listChild.Add(go.transform);
			}
			return go;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal string m_strMethod;
		internal object m_wait;
		internal bool m_bDone;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_fSeconds, m_fUntil;
		public WaitForSeconds(float seconds) { m_fSeconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}
}
