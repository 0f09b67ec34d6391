// Stand-in for the Unity engine: Object, GameObject, Component, Transform, Behaviour and MonoBehaviour.
// Objects live in one scene that Engine runs frame by frame; what the scripts look up by name and the
// scene does not hold is made on lookup as a blank placeholder (see Transform.Find, GameObject.Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int s_iNextId = 1;
		internal bool m_bDestroyed;
		internal readonly int m_iId = s_iNextId++;
		string m_strName = string.Empty;

		public virtual string name { get { return m_strName; } set { m_strName = value; } }
		public int GetInstanceID() { return m_iId; }

		static bool IsNull(Object o) { return (object)o == null || o.m_bDestroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return this == (o as Object); }
		public override int GetHashCode() { return m_iId; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
			if (go != null) go.transform.root.gameObject.m_bKeepOnLoad = true;
		}
		public static Object Instantiate(Object original) { return Engine.Instantiate(original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Engine.Instantiate(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}
		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (Component c in go.m_listComponent)
					if (type.IsInstanceOfType(c)) list.Add(c);
			}
			return list.ToArray();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_listComponent = new List<Component>();
		internal Transform m_transform;
		internal bool m_bActiveSelf = true;
		internal bool m_bInScene;
		internal bool m_bKeepOnLoad;
		internal bool m_bPlaceholder;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, !Engine.s_bBuildingAsset) { }
		internal GameObject(string name, bool bInScene)
		{
			this.name = name;
			m_bInScene = bInScene;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_listComponent.Add(m_transform);
			if (bInScene) Engine.AddRoot(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_bActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return m_bActiveSelf && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (m_bActiveSelf == value) return;
			List<KeyValuePair<MonoBehaviour, bool>> before = Engine.BehavioursWithState(this);
			m_bActiveSelf = value;
			Engine.ApplyActiveChange(before);
		}
		public void SetActiveRecursively(bool value)
		{
			foreach (Transform t in m_transform.AllDescendants()) t.gameObject.m_bActiveSelf = value;
			SetActive(value);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_listComponent)
				if (type.IsInstanceOfType(c) && !c.m_bDestroyed) return c;
			// Unity never adds a component on lookup and gives null. In this stub a missing
			// component whose type Engine.MadeOnLookup accepts is added and returned.
			if (Engine.MadeOnLookup(this, type)) return AddComponent(type);
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			Type t = Engine.FindType(type);
			return t == null ? null : GetComponent(t);
		}
		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> list = new List<T>();
			foreach (Transform t in m_transform.AllDescendants())
			{
				if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
				foreach (Component c in t.gameObject.m_listComponent)
					if (c is T && !c.m_bDestroyed) list.Add((T)c);
			}
			return list.ToArray();
		}
		public Component[] GetComponents(Type type) { return m_listComponent.FindAll(c => type.IsInstanceOfType(c)).ToArray(); }

		public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className)
		{
			Type t = Engine.FindType(className);
			if (t == null) { Debug.LogError("AddComponent: no script named " + className); return null; }
			return AddComponent(t);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			bool bReceived = false;
			foreach (Component c in m_listComponent.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_bDestroyed) continue;
				bReceived |= Engine.Call(mb, methodName, value, true);
			}
			if (!bReceived && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			// The options argument is ignored and a missing receiver is not reported, whereas
			// Unity logs an error for RequireReceiver when nothing answers.
			foreach (Transform t in m_transform.AllDescendants()) t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>
		/// Unity returns null when nothing matches. This stub instead returns a placeholder named
		/// after the last part of the path, so a failed lookup does not give null.
		/// </summary>
		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split('/');
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy || go.name != path[0]) continue;
				Transform t = go.transform;
				for (int i = 1; i < path.Length && t != null; i++) t = t.FindExisting(path[i]);
				if (t != null) return t.gameObject;
			}
			return Engine.Placeholder(path[path.Length - 1], null);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.SceneObjects().FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
		public static GameObject FindWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;
		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.m_transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
		public bool active { get { return m_gameObject.active; } set { m_gameObject.active = value; } }
		public Renderer renderer { get { return m_gameObject.renderer; } }
		public Collider collider { get { return m_gameObject.collider; } }
		public Animation animation { get { return m_gameObject.animation; } }
		public AudioSource audio { get { return m_gameObject.audio; } }
		public Camera camera { get { return m_gameObject.camera; } }
		public ParticleEmitter particleEmitter { get { return m_gameObject.particleEmitter; } }
		public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return m_gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return m_gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return m_gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
		public bool CompareTag(string tag) { return m_gameObject.CompareTag(tag); }
		public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_gameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessage(methodName, value, options); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_listChild = new List<Transform>();
		Vector3 m_vLocalPosition = Vector3.zero;
		Vector3 m_vLocalEuler = Vector3.zero;
		Vector3 m_vLocalScale = Vector3.one;

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 world = position;
				if (m_parent != null) m_parent.m_listChild.Remove(this);
				else Engine.RemoveRoot(gameObject);
				m_parent = value;
				if (value != null) value.m_listChild.Add(this);
				else if (gameObject.m_bInScene) Engine.AddRoot(gameObject);
				position = world;
			}
		}
		public Transform root { get { return m_parent == null ? this : m_parent.root; } }
		public int childCount { get { return m_listChild.Count; } }
		public int GetChildCount() { return m_listChild.Count; }
		public Transform GetChild(int index) { return m_listChild[index]; }
		public IEnumerator GetEnumerator() { return m_listChild.ToArray().GetEnumerator(); }

		public Vector3 localPosition { get { return m_vLocalPosition; } set { m_vLocalPosition = value; } }
		public Vector3 position
		{
			// World position is only the sum of the local positions up the chain. Unity also
			// applies each parent's rotation and scale, so the two differ under a rotated or
			// scaled parent.
			get { return m_parent == null ? m_vLocalPosition : m_parent.position + m_vLocalPosition; }
			set { m_vLocalPosition = m_parent == null ? value : value - m_parent.position; }
		}
		// Kept in 0..360, as Unity gives them back.
		public Vector3 localEulerAngles { get { return m_vLocalEuler; } set { m_vLocalEuler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); } }
		/// <summary>
		/// This and rotation below give the local values and ignore the parents' rotation. Unity
		/// gives the world rotation here, so they differ under a rotated parent.
		/// </summary>
		public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }
		static float Wrap(float f) { f %= 360f; return f < 0f ? f + 360f : f; }
		public Quaternion localRotation { get { return Quaternion.Euler(m_vLocalEuler); } set { m_vLocalEuler = value.eulerAngles; } }
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Vector3 localScale { get { return m_vLocalScale; } set { m_vLocalScale = value; } }
		/// <summary>
		/// The offset is added as given. Unity's Translate by default moves along the transform's
		/// own rotated axes, so the stub matches it only for an unrotated object.
		/// </summary>
		public void Translate(Vector3 translation) { m_vLocalPosition = m_vLocalPosition + translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		/// <summary>
		/// Angles are added axis by axis. Unity composes rotations in the object's own space, which
		/// agrees with this only for a turn about one axis of an otherwise unrotated object.
		/// </summary>
		public void Rotate(Vector3 eulerAngles) { localEulerAngles = m_vLocalEuler + eulerAngles; }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		internal Transform FindExisting(string name)
		{
			foreach (Transform t in m_listChild) if (t.name == name && !t.m_bDestroyed) return t;
			return null;
		}
		// A child the scene does not hold is made as a blank placeholder, so the scripts' lookups of
		// labels, buttons and sprites by name find an object.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
				t = t.FindExisting(part) ?? Engine.Placeholder(part, t).transform;
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
		public bool IsChildOf(Transform parent)
		{
			for (Transform t = this; t != null; t = t.m_parent) if (t == parent) return true;
			return false;
		}
		internal List<Transform> AllDescendants()
		{
			List<Transform> list = new List<Transform>();
			list.Add(this);
			for (int i = 0; i < list.Count; i++) list.AddRange(list[i].m_listChild);
			return list;
		}
	}

	public class Behaviour : Component
	{
		internal bool m_bEnabled = true;
		public bool enabled
		{
			get { return m_bEnabled; }
			set
			{
				if (m_bEnabled == value) return;
				m_bEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.m_bAwoken && gameObject.activeInHierarchy)
					Engine.Call(mb, value ? "OnEnable" : "OnDisable", null, false);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_bAwoken, m_bStarted;
		internal readonly List<Coroutine> m_listCoroutine = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
		}
		public void StopCoroutine(string methodName) { m_listCoroutine.RemoveAll(c => c.m_strMethod == methodName); }
		public void StopCoroutine(Coroutine routine) { m_listCoroutine.Remove(routine); }
		public void StopAllCoroutines() { m_listCoroutine.Clear(); }
		public bool useGUILayout { get; set; }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
