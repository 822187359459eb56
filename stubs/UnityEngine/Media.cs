// Stand-ins for Unity's sound, animation, camera and rendering components. Nothing is drawn or heard:
// clips have a length and a name, sounds are logged, animation states keep time.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		[EngineState] float endsAt = -1f;
		[EngineState] bool paused;

		void Sound(AudioClip c) { Engine.Write("sound: " + (c ? c.name : "(none)")); }

		public void Play()
		{
			if (!clip) return;
			Sound(clip);
			paused = false;
			endsAt = loop ? float.MaxValue : Time.time + clip.length;
		}
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
		public void PlayOneShot(AudioClip c, float volumeScale)
		{
			if (!c) return;
			Sound(c);
			endsAt = Math.Max(endsAt, Time.time + c.length);
		}
		public void Pause() { paused = true; }
		public void Stop() { endsAt = -1f; }
		public bool isPlaying { get { return !paused && Time.time < endsAt; } }
	}

	[Serializable]
	public class AnimationState
	{
		public string name;
		public float length = 1f;
		public float speed = 1f;
		internal float startedAt = -1f;
	}

	// Legacy Animation: clips by name with a length; a clip plays until its length has passed at its speed.
	public class Animation : Behaviour
	{
		public List<AnimationState> clips = new List<AnimationState>();

		/// <summary>
		/// A name with no state adds a new state of length 1 and returns it, where Unity's indexer
		/// returns null for an unknown name.
		/// </summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = clips.FirstOrDefault(c => c.name == name);
				if (s == null) { s = new AnimationState { name = name }; clips.Add(s); }
				return s;
			}
		}
		public bool Play(string animation)
		{
			foreach (AnimationState s in clips) s.startedAt = -1f;
			this[animation].startedAt = Time.time;
			return true;
		}
		/// <summary>
		/// The fade length is ignored and the switch is immediate, while Unity blends the two clips
		/// over fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s.startedAt >= 0 && Time.time < s.startedAt + s.length / Math.Max(s.speed, 0.0001f);
		}
		public void Stop() { foreach (AnimationState s in clips) s.startedAt = -1f; }
	}

	public struct AnimatorStateInfo
	{
		internal string state, stateTag;
		public bool IsName(string name) { return state == name; }
		public bool IsTag(string tag) { return stateTag == tag; }
	}

	// Animator: parameters and the current state. The controller asset that moves between states is
	// art and is not here: the host or a test plays states as it would (Play).
	public class Animator : Behaviour
	{
		[EngineState] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		// State name -> tag, as the controller asset would give them.
		public Dictionary<string, string> stateTags = new Dictionary<string, string>();
		public string currentState = "";
		public float speed = 1f;

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) ? (float)v : 0f; }
		public void Play(string stateName) { currentState = stateName; }
		public void StopPlayback() { }
		/// <summary>
		/// The layer index is ignored, so every layer reports the one current state, where Unity
		/// keeps a state per layer.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			stateTags.TryGetValue(currentState, out string tag);
			return new AnimatorStateInfo { state = currentState, stateTag = tag };
		}
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
				{
					Keyframe a = keys[i - 1], b = keys[i];
					return Mathf.Lerp(a.value, b.value, (time - a.time) / (b.time - a.time));
				}
			return keys[keys.Length - 1].value;
		}
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// Play and Stop have empty bodies, so nothing is emitted, unlike Unity's ParticleSystem.
		/// </summary>
		public void Play() { }
		public void Stop() { }
	}

	public class Renderer : Component { public bool enabled = true; }
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { }

	public class Light : Behaviour { public Color color = Color.white; }

	public static class RenderSettings
	{
		public static Material skybox;
		public static Color ambientLight;
		public static Color fogColor;
		public static float fogDensity;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main
		{
			get
			{
				return Engine.ActiveGameObjects().Where(g => g.tag == "MainCamera")
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		// A perspective projection over the screen: a screen point's ray through the near plane.
		Vector3 ViewDirection(Vector3 screen)
		{
			float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float aspect = (float)Screen.width / Screen.height;
			float x = (screen.x / Screen.width * 2f - 1f) * tan * aspect;
			float y = (screen.y / Screen.height * 2f - 1f) * tan;
			return new Vector3(x, y, 1f);
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position, transform.rotation * ViewDirection(position).normalized);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + transform.rotation * (ViewDirection(position) * position.z);
		}
	}
}

namespace UnityEngine.AI
{
	// NavMeshAgent on a straight path: while it has a path and is not stopped, it moves toward the
	// destination at its speed each frame.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		[EngineState] Vector3? destination;
		[EngineState] bool stopped;
		public Vector3 velocity { get; set; }

		/// <summary>
		/// This always reports success and the path is a straight line, where Unity returns false
		/// when the path request cannot be made.
		/// </summary>
		public bool SetDestination(Vector3 target) { destination = target; return true; }
		public bool hasPath { get { return destination.HasValue; } }
		public bool isStopped { get { return stopped; } set { stopped = value; } }
		public void Stop() { stopped = true; }
		public void Resume() { stopped = false; }
		public void ResetPath() { destination = null; velocity = Vector3.zero; }
		public float remainingDistance { get { return destination.HasValue ? Vector3.Distance(transform.position, destination.Value) : 0f; } }

		internal override void EngineUpdate()
		{
			if (!destination.HasValue || stopped) { velocity = Vector3.zero; return; }
			Vector3 from = transform.position;
			Vector3 to = Vector3.MoveTowards(from, destination.Value, speed * Time.deltaTime);
			velocity = Time.deltaTime > 0 ? (to - from) / Time.deltaTime : Vector3.zero;
			Vector3 flat = new Vector3(to.x - from.x, 0, to.z - from.z);
			if (flat != Vector3.zero) transform.rotation = Quaternion.LookRotation(flat);
			transform.position = to;
		}
	}
}
