// Stand-ins for Unity's runtime services: Time, Input, Screen, Application, Debug, PlayerPrefs,
// scenes, text assets and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		/// <summary>
		/// The fixed step is read-only at 0.02 here, while Unity lets scripts set fixedDeltaTime.
		/// </summary>
		public static float fixedDeltaTime { get; } = 0.02f;
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
		internal static void Reset() { deltaTime = time = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1f; }
	}

	public enum KeyCode { F }
	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		internal static void BeginFrame() { down.UnionWith(pressed); pressed.Clear(); }
		internal static void EndFrame() { down.Clear(); }
		internal static void Reset() { pressed.Clear(); down.Clear(); touches = new Touch[0]; }
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft }
	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 800;
		public static int sleepTimeout;
		public static ScreenOrientation orientation;
	}

	public enum RuntimePlatform { WindowsEditor, WindowsPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static event Action Quitting;
		/// <summary>
		/// No browser opens and the URL is only written to the log.
		/// </summary>
		public static void OpenURL(string url) { Engine.Write("open URL: " + url); }
		public static void Quit() { Engine.Write("application quit"); Quitting?.Invoke(); }
		public static int loadedLevel { get { return Engine.activeScene; } }
		public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
	}

	public static class Debug
	{
		public static bool isDebugBuild = true;
		public static void Log(object message) { Engine.Write(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Engine.Write("error: " + message); }
		/// <summary>
		/// The ray is not drawn, where Unity draws it in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	// Kept in memory for the run, as the device's preferences would be.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static IEnumerable<KeyValuePair<string, object>> All { get { return values; } }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string text) { this.text = text; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool allowSceneActivation = true;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		static readonly List<(AsyncOperation op, int scene)> loading = new List<(AsyncOperation, int)>();

		static int IndexOf(string name) { return Engine.scenes.FindIndex(s => s.name == name); }

		public static Scene GetActiveScene()
		{
			int i = Engine.activeScene;
			return new Scene { name = i >= 0 ? Engine.scenes[i].name : "", buildIndex = i };
		}
		/// <summary>
		/// An unknown name gives index -1 from FindIndex, and that index is stored as the pending
		/// scene, where Unity logs an error and loads nothing.
		/// </summary>
		public static void LoadScene(string name) { LoadScene(IndexOf(name)); }
		public static void LoadScene(int index) { Engine.pendingScene = index; }
		public static AsyncOperation LoadSceneAsync(string name) { return LoadSceneAsync(IndexOf(name)); }
		public static AsyncOperation LoadSceneAsync(int index)
		{
			var op = new AsyncOperation();
			loading.Add((op, index));
			return op;
		}

		// The load itself takes a frame; activation waits for allowSceneActivation.
		internal static void EndFrame()
		{
			foreach (var l in loading.ToArray())
			{
				if (l.op.progress < 0.9f) { l.op.progress = 0.9f; continue; }
				if (!l.op.allowSceneActivation) continue;
				loading.Remove(l);
				l.op.progress = 1f;
				l.op.isDone = true;
				Engine.pendingScene = l.scene;
			}
		}
		internal static void Reset() { loading.Clear(); }
	}
}
