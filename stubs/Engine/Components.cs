// Stand-in for the Unity engine: the engine's components and assets (renderers and materials, textures,
// colliders, cameras, sound, animation, text meshes, particles). Nothing is drawn or heard: each keeps
// what the scripts set and answers what they read.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
		public byte[] EncodeToPNG() { return new byte[0]; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public int renderQueue = 3000;
		readonly Dictionary<string, Color> m_dicColor = new Dictionary<string, Color>();
		public Material(string name) { this.name = name; }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			renderQueue = source.renderQueue;
		}
		public void SetColor(string propertyName, Color value)
		{
			m_dicColor[propertyName] = value;
			if (propertyName == "_Color") color = value;
		}
		public Color GetColor(string propertyName)
		{
			Color c;
			return m_dicColor.TryGetValue(propertyName, out c) ? c : color;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material m_sharedMaterial;
		bool m_bOwnMaterial;
		public Material sharedMaterial
		{
			get { if (m_sharedMaterial == null) m_sharedMaterial = new Material("Default"); return m_sharedMaterial; }
			set { m_sharedMaterial = value; m_bOwnMaterial = false; }
		}
		// Like Unity, the first read gives the renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!m_bOwnMaterial) { m_sharedMaterial = new Material(sharedMaterial); m_bOwnMaterial = true; }
				return m_sharedMaterial;
			}
			set { m_sharedMaterial = value; m_bOwnMaterial = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 1f;
		public float fieldOfView = 60f;
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindWithTag("MainCamera");
				if (go == null)
				{
					go = new GameObject("Main Camera");
					go.tag = "MainCamera";
				}
				return go.GetComponent<Camera>();
			}
		}
		// A screen point becomes a ray from that point; Physics.Raycast reads the point back.
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, 0f), Vector3.forward); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		float m_fEnd = -1f;
		bool m_bPlaying;
		// Sound runs on real time, paused game time or not.
		public bool isPlaying { get { return m_bPlaying && (loop || Time.realtimeSinceStartup < m_fEnd); } }
		public void Play()
		{
			m_bPlaying = true;
			m_fEnd = Time.realtimeSinceStartup + (clip != null ? clip.length : 0f);
		}
		public void Stop() { m_bPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		// A sound that outlives its caller: a source of its own, gone when the clip ends.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
			Object.Destroy(go, clip != null ? clip.length : 0f);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public sealed class AnimationEvent
	{
		public string functionName;
		public float time;
	}

	public sealed class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> m_listEvent = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent evt) { m_listEvent.Add(evt); }
	}

	public sealed class AnimationState
	{
		public AnimationClip clip = new AnimationClip();
		public string name;
		public float speed = 1f;
		public float time;
		public float length = 0.5f;
		public bool enabled;
	}

	public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }

	// Each animation plays for its length (half a second of game time) and then stops; the events of
	// its clip (the host's prefab table adds them) are sent to the object as the time passes them.
	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> m_listState = new List<AnimationState>();
		Dictionary<string, AnimationClip> m_dicClip = new Dictionary<string, AnimationClip>();
		AnimationState m_playing;
		float m_fEnd, m_fStart, m_fLastTime;
		bool m_bAutoPlayed;
		public WrapMode wrapMode;
		public bool playAutomatically = true;
		// The default clip, played by itself if playAutomatically is set: from when the object is made
		// (Instantiate), else when it first runs.
		public AnimationClip clip;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = m_listState.Find(a => a.name == name);
				if (s == null)
				{
					s = new AnimationState { name = name };
					AnimationClip known;
					if (m_dicClip.TryGetValue(name, out known)) s.clip = known;
					else { s.clip.name = name; m_dicClip[name] = s.clip; }
					m_listState.Add(s);
				}
				return s;
			}
		}
		public IEnumerator GetEnumerator() { return m_listState.ToArray().GetEnumerator(); }
		public bool isPlaying { get { return m_playing != null && (wrapMode == WrapMode.Loop || Time.time < m_fEnd); } }
		public bool IsPlaying(string name) { return isPlaying && m_playing.name == name; }
		public bool Play() { return Play(m_listState.Count > 0 ? m_listState[0].name : "Default"); }
		public bool Play(string name)
		{
			m_playing = this[name];
			m_playing.time = 0f;
			float speed = Math.Abs(m_playing.speed) < 0.0001f ? 1f : Math.Abs(m_playing.speed);
			m_fStart = Time.time;
			m_fLastTime = -1f;
			m_fEnd = Time.time + m_playing.length / speed;
			return true;
		}
		// A copy keeps the clips' settings, each in a state of its own.
		internal void CopyStates(Animation from)
		{
			foreach (AnimationState s in from.m_listState)
			{
				AnimationState mine = this[s.name];
				mine.speed = s.speed;
				mine.length = s.length;
			}
		}
		internal void AutoPlay()
		{
			if (playAutomatically && !m_bAutoPlayed && clip != null) Play(clip.name);
			m_bAutoPlayed = true;
		}
		internal void Tick()
		{
			AutoPlay();
			AnimationState state = m_playing;
			if (state == null || state.clip.m_listEvent.Count == 0) return;
			float now = (Time.time - m_fStart) * Math.Abs(state.speed);
			if (wrapMode != WrapMode.Loop && now > state.length) { now = state.length; if (m_fLastTime >= now) return; }
			float before = m_fLastTime;
			m_fLastTime = now;
			foreach (AnimationEvent evt in state.clip.m_listEvent.ToArray())
			{
				// A looping clip passes each event once a turn.
				float t = evt.time;
				while (wrapMode == WrapMode.Loop && t + state.length <= now) t += state.length;
				if (before < t && t <= now && m_playing == state) gameObject.SendMessage(evt.functionName, null, SendMessageOptions.RequireReceiver);
			}
		}
		public void CrossFade(string name) { Play(name); }
		public void Stop() { m_playing = null; }
		public void Stop(string name) { if (IsPlaying(name)) m_playing = null; }
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}

	public class ParticleEmitter : Component
	{
		public bool enabled = true;
		public bool emit = true;
	}

	public class Light : Behaviour { }
}

// Imported by the scripts; they use nothing of it.
namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform { }
}
