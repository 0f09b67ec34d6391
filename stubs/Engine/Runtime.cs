// Stand-in for the Unity engine: time, input, screen, application, physics picking, player prefs,
// resources, logging and HTTP. Time runs a fixed 1/60 s a frame scaled by timeScale. Touches and keys
// are fed by the host; a tap names the object it lands on, Physics.Raycast from that point hits it, and
// the object gets OnClick when the touch ends (NGUI's camera); a drag that starts on an object hits it
// all the way, the hit point following the finger (a screen pixel is a world unit, as the cameras map
// them).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get { return Engine.FRAME_TIME * timeScale; } }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		internal static void EndFrame()
		{
			time += deltaTime;
			realtimeSinceStartup += Engine.FRAME_TIME;
			frameCount++;
		}
		internal static void Reset() { timeScale = 1f; time = 0f; realtimeSinceStartup = 0f; frameCount = 0; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
		public int tapCount;
	}

	public enum KeyCode
	{
		None, Backspace, Return, Escape, Space, Menu, Home,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, Mouse0
	}

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Input
	{
		// What the host fed, applied one step a frame: a tap is a touch that begins, then ends a frame later.
		static readonly Queue<Action> s_queue = new Queue<Action>();
		static readonly List<Touch> s_listTouch = new List<Touch>();
		static readonly HashSet<KeyCode> s_setDown = new HashSet<KeyCode>(), s_setHeld = new HashSet<KeyCode>(), s_setUp = new HashSet<KeyCode>();
		static readonly Dictionary<Vector2, GameObject> s_dicTarget = new Dictionary<Vector2, GameObject>();
		// The hit points of a drag's touches; other touches hit where the object is.
		static readonly Dictionary<Vector2, Vector3> s_dicHit = new Dictionary<Vector2, Vector3>();
		static int s_iTaps;
		static bool s_bMouseDown, s_bMouseHeld, s_bMouseUp;

		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; set; }
		public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;
		public static int touchCount { get { return s_listTouch.Count; } }
		public static Touch GetTouch(int index) { return s_listTouch[index]; }
		public static bool GetKey(KeyCode key) { return s_setHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_setDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_setUp.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && s_bMouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_bMouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_bMouseUp; }

		// A touch on target: the screen point it is given hits target in Physics.Raycast. When the
		// touch ends, the object the point hits gets OnClick, as NGUI's camera sends it.
		public static void Tap(GameObject target)
		{
			Vector2 pos = NewPoint();
			s_dicTarget[pos] = target;
			s_dicHit.Remove(pos);
			s_queue.Enqueue(() => SetTouch(pos, TouchPhase.Began));
			s_queue.Enqueue(() =>
			{
				SetTouch(pos, TouchPhase.Ended);
				RaycastHit hit;
				if (Physics.Raycast(new Ray(pos, Vector3.forward), out hit)) hit.collider.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			});
		}
		static Vector2 NewPoint()
		{
			s_iTaps++;
			return new Vector2(8 + (s_iTaps * 8) % (Screen.width - 16), 8 + (s_iTaps / 118 * 8) % (Screen.height - 16));
		}
		// A touch held on a screen point for a number of frames (Began, Stationary..., Ended).
		public static void Hold(Vector2 pos, int frames)
		{
			s_queue.Enqueue(() => SetTouch(pos, TouchPhase.Began));
			for (int i = 1; i < frames; i++) s_queue.Enqueue(() => SetTouch(pos, TouchPhase.Stationary));
			s_queue.Enqueue(() => SetTouch(pos, TouchPhase.Ended));
		}
		// A drag from a screen point by delta, a frame for each step.
		public static void Drag(Vector2 from, Vector2 delta, int steps)
		{
			s_queue.Enqueue(() => SetTouch(from, TouchPhase.Began));
			for (int i = 1; i <= steps; i++)
			{
				Vector2 pos = from + delta * ((float)i / steps);
				s_queue.Enqueue(() => { Touch t = Current(TouchPhase.Moved); t.deltaPosition = delta * (1f / steps); t.position = pos; Set(t); });
			}
			s_queue.Enqueue(() => SetTouch(from + delta, TouchPhase.Ended));
		}
		// A drag from target by delta: every touch of it hits target, at target's place moved as the finger moved.
		public static void Drag(GameObject target, Vector2 delta, int steps)
		{
			Vector2 from = NewPoint();
			for (int i = 0; i <= steps; i++)
			{
				Vector2 pos = from + delta * ((float)i / steps);
				s_dicTarget[pos] = target;
				s_dicHit[pos] = target.transform.position + (Vector3)(pos - from);
			}
			Drag(from, delta, steps);
		}
		// The crosshair: a ray from the centre of the screen hits target.
		public static void Aim(GameObject target)
		{
			s_dicTarget[new Vector2(Screen.width / 2, Screen.height / 2)] = target;
			s_dicHit.Remove(new Vector2(Screen.width / 2, Screen.height / 2));
		}
		public static void Press(KeyCode key)
		{
			s_queue.Enqueue(() => { s_setDown.Add(key); s_setHeld.Add(key); });
			s_queue.Enqueue(() => s_setUp.Add(key));
		}

		static Touch Current(TouchPhase phase)
		{
			Touch t = new Touch();
			t.position = mousePosition;
			t.phase = phase;
			t.tapCount = 1;
			return t;
		}
		static void SetTouch(Vector2 pos, TouchPhase phase)
		{
			Touch t = Current(phase);
			t.position = pos;
			Set(t);
		}
		static void Set(Touch t)
		{
			s_listTouch.Add(t);
			mousePosition = t.position;
			s_bMouseDown = t.phase == TouchPhase.Began;
			s_bMouseUp = t.phase == TouchPhase.Ended;
			s_bMouseHeld = t.phase != TouchPhase.Ended;
		}

		internal static void BeginFrame()
		{
			s_listTouch.Clear();
			s_setDown.Clear();
			foreach (KeyCode k in s_setUp) s_setHeld.Remove(k);
			s_setUp.Clear();
			s_bMouseDown = s_bMouseUp = false;
			if (s_queue.Count > 0) s_queue.Dequeue()();
		}
		internal static void Reset()
		{
			s_queue.Clear();
			s_listTouch.Clear();
			s_setDown.Clear(); s_setHeld.Clear(); s_setUp.Clear();
			s_dicTarget.Clear();
			s_dicHit.Clear();
			s_bMouseDown = s_bMouseHeld = s_bMouseUp = false;
		}
		internal static GameObject TargetAt(Vector3 point)
		{
			GameObject go;
			return s_dicTarget.TryGetValue(new Vector2(point.x, point.y), out go) ? go : null;
		}
		internal static Vector3 HitPointAt(Vector3 point, GameObject go)
		{
			Vector3 v;
			return s_dicHit.TryGetValue(new Vector2(point.x, point.y), out v) ? v : go.transform.position;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		// The ray from a tapped or dragged screen point hits the object the touch named, while it is
		// active and its collider is on.
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			GameObject go = Input.TargetAt(ray.origin);
			if (go == null || !go.activeInHierarchy) return false;
			Collider c = go.collider;
			if (c == null || !c.enabled) return false;
			hit.collider = c;
			hit.point = Input.HitPointAt(ray.origin, go);
			hit.distance = 1f;
			return true;
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) { return Raycast(ray, out hit, distance); }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }
	public enum iPhoneNetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum TextureFormat { Alpha8, ARGB4444, RGB24, RGBA32, ARGB32 }

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout;
	}

	public static class Application
	{
		internal static string s_strLoadedLevel = string.Empty;
		public static string loadedLevelName { get { return s_strLoadedLevel; } }
		// The game runs as on its Android device.
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate;
		public static string persistentDataPath { get { return PlayerPrefs.Folder; } }
		public static bool isPlaying { get { return true; } }
		public static void LoadLevel(string name) { Engine.RequestLoad(name, null); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Engine.RequestLoad(name, op);
			return op;
		}
		public static void Quit() { Debug.Log("Application.Quit"); Engine.Quit(); }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return Environment.GetEnvironmentVariable("GAME_DEVICE_ID") ?? "standin-device-0001"; } }
	}

	public static class iPhoneSettings
	{
		public static bool screenCanDarken;
		public static iPhoneNetworkReachability internetReachability = iPhoneNetworkReachability.ReachableViaLocalAreaNetwork;
	}

	public static class iPhoneUtils
	{
		public static void Vibrate() { Debug.Log("Vibrate"); }
	}

	// Kept in a JSON file in the folder GAME_DATA_DIR names, or in a fresh folder for the run.
	public static class PlayerPrefs
	{
		static string s_strFolder;
		static Dictionary<string, JsonElement> s_dic;

		public static string Folder
		{
			get
			{
				if (s_strFolder == null)
				{
					s_strFolder = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
					if (string.IsNullOrEmpty(s_strFolder)) s_strFolder = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
					Directory.CreateDirectory(s_strFolder);
				}
				return s_strFolder;
			}
			set { s_strFolder = value; s_dic = null; Directory.CreateDirectory(value); }
		}
		static string FilePath { get { return Path.Combine(Folder, "PlayerPrefs.json"); } }
		static Dictionary<string, JsonElement> Dic
		{
			get
			{
				if (s_dic == null)
					s_dic = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
				return s_dic;
			}
		}
		static void Set(string key, object value)
		{
			Dic[key] = JsonSerializer.SerializeToElement(value);
			Save();
		}
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Dic)); }
		public static bool HasKey(string key) { return Dic.ContainsKey(key); }
		public static void DeleteKey(string key) { Dic.Remove(key); Save(); }
		public static void DeleteAll() { Dic.Clear(); Save(); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			JsonElement e;
			int i;
			if (!Dic.TryGetValue(key, out e)) return defaultValue;
			return e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out i) ? i : 0;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			JsonElement e;
			if (!Dic.TryGetValue(key, out e)) return defaultValue;
			return e.ValueKind == JsonValueKind.Number ? e.GetSingle() : 0f;
		}
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue)
		{
			JsonElement e;
			if (!Dic.TryGetValue(key, out e)) return defaultValue;
			return e.ValueKind == JsonValueKind.String ? e.GetString() : string.Empty;
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> s_dicCache = new Dictionary<string, Object>();
		static readonly string[] s_arrTextExt = { ".txt", ".xml", ".bytes", ".json" };
		public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		// Text data from the Resources folder; a prefab from the host's table; else a blank placeholder
		// of the kind the path names (Textures/ -> Texture2D, mat_ -> Material, Sounds/ -> AudioClip,
		// otherwise a GameObject). Missing data under Scripts/ or Languages/ gives null, as Unity does.
		public static Object Load(string path)
		{
			Object o;
			if (s_dicCache.TryGetValue(path, out o)) return o;
			o = Find(path);
			s_dicCache[path] = o;
			return o;
		}
		static Object Find(string path)
		{
			foreach (string ext in s_arrTextExt)
			{
				string file = Path.Combine(Folder, path + ext);
				if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			}
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (Engine.HasPrefab(path)) return Engine.BuildAsset(path);
			if (path.StartsWith("Textures/", StringComparison.OrdinalIgnoreCase)) return new Texture2D(4, 4) { name = name };
			if (name.StartsWith("mat_")) return new Material(name);
			if (path.StartsWith("Sounds/", StringComparison.OrdinalIgnoreCase)) return new AudioClip { name = name };
			if (path.StartsWith("Scripts/") || path.StartsWith("Languages/")) return null;
			return Engine.BuildAsset(path);
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] m_bytes;
		public TextAsset(byte[] bytes) { m_bytes = bytes; }
		public byte[] bytes { get { return m_bytes; } }
		public string text
		{
			get
			{
				int skip = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_bytes, skip, m_bytes.Length - skip);
			}
		}
	}

	public static class Debug
	{
		public static bool s_bQuiet = Environment.GetEnvironmentVariable("GAME_QUIET") == "1";
		public static void Log(object message) { if (!s_bQuiet) Console.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { if (!s_bQuiet) Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Engine.Report(e); }
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_listField = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { m_listField.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	// Real HTTP, done when it is made. Every request goes to the server GAME_SERVER_URL names, keeping
	// its path and query; with no such setting, nothing leaves the machine and the request fails.
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		byte[] m_bytes = new byte[0];
		Texture2D m_texture;

		public string url { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public byte[] bytes { get { return m_bytes; } }
		public string text { get { return Encoding.UTF8.GetString(m_bytes); } }
		public Texture2D texture
		{
			get
			{
				if (m_texture == null) m_texture = new Texture2D(4, 4) { name = url };
				return m_texture;
			}
		}

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			if (string.IsNullOrEmpty(server)) { error = "no server set (GAME_SERVER_URL)"; return; }
			try
			{
				Uri uri = new Uri(url);
				string target = server.TrimEnd('/') + uri.PathAndQuery;
				HttpResponseMessage response = form == null
					? s_client.GetAsync(target).GetAwaiter().GetResult()
					: s_client.PostAsync(target, new FormUrlEncodedContent(form.m_listField)).GetAwaiter().GetResult();
				m_bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) error = ((int)response.StatusCode) + " " + response.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
		}
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
		public void Dispose() { }
	}

	// Nothing is drawn: the labels of the last OnGUI pass are kept (the host's dump lists them), and the
	// host's press (s_strPress) makes the next pass's Button with that label return true, once.
	public static class GUI
	{
		public static readonly List<string> s_listLabel = new List<string>();
		public static string s_strPress;
		public static void Box(Rect position, string text) { s_listLabel.Add(text); }
		public static bool Button(Rect position, string text)
		{
			s_listLabel.Add(text);
			if (text != s_strPress) return false;
			s_strPress = null;
			return true;
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		readonly string m_strClass;
		// The notifications the game's activity has scheduled (Alarm) and not cancelled (cancelNotification);
		// the host's dump lists them.
		public static readonly List<string> s_listAlarm = new List<string>();
		public AndroidJavaObject(string className, params object[] args) { m_strClass = className; }
		public void Call(string methodName, params object[] args)
		{
			Debug.Log("Android " + m_strClass + "." + methodName);
			if (methodName == "Alarm") s_listAlarm.Add(string.Join(" | ", args));
			if (methodName == "cancelNotification") s_listAlarm.Clear();
		}
		public T Call<T>(string methodName, params object[] args) { Debug.Log("Android " + m_strClass + "." + methodName); return Default<T>(methodName); }
		public void CallStatic(string methodName, params object[] args) { Debug.Log("Android " + m_strClass + "." + methodName); }
		public T CallStatic<T>(string methodName, params object[] args) { Debug.Log("Android " + m_strClass + "." + methodName); return Default<T>(methodName); }
		public T GetStatic<T>(string fieldName) { return Default<T>(fieldName); }
		static T Default<T>(string name)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name);
			if (typeof(T) == typeof(string)) return (T)(object)string.Empty;
			return default(T);
		}
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
