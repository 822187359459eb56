// The engine stand-in's own entry for the host and tests: the object registry, the lifecycle calls
// Unity makes (Awake, OnEnable, Start, Update, FixedUpdate, OnGUI, OnDisable, OnDestroy), the frame
// loop, scene registration and switching, input feeding and the log.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		public static event Action<string> Log;
		public static void Write(string line) { Log?.Invoke(line); }

		static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		static readonly List<(Object target, float at)> destroys = new List<(Object, float)>();
		static readonly List<Behaviour> pendingStarts = new List<Behaviour>();
		static int deferActivation;
		static float fixedAccumulator;

		internal sealed class PendingInvoke
		{
			public readonly MonoBehaviour target; public readonly string method; public readonly float at;
			public PendingInvoke(MonoBehaviour target, string method, float at) { this.target = target; this.method = method; this.at = at; }
		}

		// ---- scenes ----
		internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static int activeScene = -1;
		internal static int pendingScene = -1;

		public static void RegisterScene(string name, Action build) { scenes.Add((name, build)); }

		static void SwitchScene()
		{
			int index = pendingScene;
			pendingScene = -1;
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keptAcrossScenes).ToList()) DestroyNow(go);
			destroys.RemoveAll(d => !d.target);
			List<GameObject> kept = objects.ToList();
			activeScene = index;
			Write("scene loaded: " + scenes[index].name);
			deferActivation++;
			try { scenes[index].build(); }
			finally { deferActivation--; }
			foreach (GameObject go in objects.Except(kept).Where(g => g.transform.parent == null).ToList())
				if (go.activeInHierarchy) Activate(go);
			foreach (GameObject go in kept.Where(g => g && g.activeInHierarchy))
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
					CallMessage(mb, "OnLevelWasLoaded", index);
		}

		// ---- registry and lifecycle ----
		internal static void Register(GameObject root)
		{
			objects.Add(root.gameObject);
			foreach (Transform child in root.transform.children) Register(child.gameObject);
		}

		// Makes a scene object a prefab asset: out of the scene, with no lifecycle calls, found by no search.
		public static GameObject MakePrefab(GameObject go)
		{
			go.isAsset = true;
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) objects.Remove(t.gameObject);
			return go;
		}

		internal static IEnumerable<GameObject> ActiveGameObjects() { return objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList(); }

		internal static IEnumerable<Object> ActiveObjectsOfType(Type type)
		{
			if (type == typeof(GameObject)) return ActiveGameObjects();
			return ActiveGameObjects().SelectMany(g => g.components)
				.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToList();
		}

		internal static void Activate(GameObject go)
		{
			if (deferActivation > 0 || go.isAsset) return;
			foreach (Component c in go.components.ToList())
				if (c is Behaviour b && go.activeInHierarchy && !b.destroyed) ActivateBehaviour(b);
			foreach (Transform child in go.transform.children.ToList())
				if (child.gameObject.activeSelf) Activate(child.gameObject);
		}

		internal static void ActivateBehaviour(Behaviour b)
		{
			if (deferActivation > 0 || b.gameObject.isAsset) return;
			if (!b.awoken) { b.awoken = true; CallMessage(b, "Awake"); }
			if (b.enabled && !b.onEnableDone && !b.destroyed && b.gameObject.activeInHierarchy)
			{
				b.onEnableDone = true;
				CallMessage(b, "OnEnable");
				if (!b.started && !pendingStarts.Contains(b)) pendingStarts.Add(b);
			}
		}

		internal static void DisableBehaviour(Behaviour b)
		{
			if (!b.onEnableDone) return;
			b.onEnableDone = false;
			CallMessage(b, "OnDisable");
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToList()) Deactivate(child.gameObject);
			foreach (Component c in go.components.ToList())
				if (c is Behaviour b)
				{
					DisableBehaviour(b);
					if (b is MonoBehaviour mb) foreach (Coroutine co in coroutines.Where(co => co.owner == mb).ToList()) co.Stop();
				}
		}

		internal static void ScheduleDestroy(Object obj, float at) { destroys.Add((obj, at)); }

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToList()) DestroyComponent(c);
				go.transform.SetParentRaw(null);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is Transform) DestroyNow(c.gameObject);
				else { DestroyComponent(c); c.gameObject.components.Remove(c); }
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is Behaviour b)
			{
				DisableBehaviour(b);
				if (b.awoken) CallMessage(b, "OnDestroy");
				coroutines.RemoveAll(co => co.owner == b);
				invokes.RemoveAll(i => i.target == b);
			}
			c.destroyed = true;
		}

		// ---- reflection calls ----
		static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name);
			return methodCache[(type, name)] = m;
		}

		static void CallMessage(Behaviour b, string name, params object[] args)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null) return;
			object[] callArgs = m.GetParameters().Length == 0 ? null : args;
			if (m.ReturnType == typeof(System.Collections.IEnumerator) && b is MonoBehaviour mb)
				Guard(b, () => { mb.StartCoroutine((System.Collections.IEnumerator)m.Invoke(b, callArgs)); return true; }, false);
			else Call(b, m, callArgs);
		}

		internal static void Call(Object target, MethodInfo m, object[] args)
		{
			Guard(target, () => { m.Invoke(target, args); return true; }, false);
		}

		// Runs script code; an exception is logged as Unity does, and the frame goes on.
		internal static T Guard<T>(Object target, Func<T> body, T onError)
		{
			try { return body(); }
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Debug.LogError(e.GetType().Name + ": " + e.Message + " (" + (target ? target.name : "?") + ")\n" + e.StackTrace);
				return onError;
			}
		}

		// ---- the frame loop ----
		public static void Frame(float dt)
		{
			Time.frameCount++;
			// Real time advances only by the dt the host passes, not by the wall clock as in
			// Unity, so WaitForSecondsRealtime counts fed frame time; with dt 0.5 and timeScale 0,
			// realtimeSinceStartup still grows by 0.5 a frame while Time.time stands still.
			Time.realtimeSinceStartup += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.BeginFrame();

			foreach (Behaviour b in pendingStarts.ToList())
			{
				if (b.started || !b || !b.isActiveAndEnabled) continue;
				pendingStarts.Remove(b);
				b.started = true;
				CallMessage(b, "Start");
			}

			fixedAccumulator += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			// Catch-up has no limit here: Frame(1) with a fixedDeltaTime of 0.02 runs 50
			// FixedUpdate and physics steps in one frame, whereas Unity caps the time a frame may
			// count at Time.maximumDeltaTime.
			while (Time.timeScale > 0 && fixedAccumulator >= Time.fixedDeltaTime)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (Behaviour b in Running()) CallMessage(b, "FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = frameDelta;

			foreach (Behaviour b in Running()) CallMessage(b, "Update");
			foreach (GameObject go in ActiveGameObjects())
				foreach (Component c in go.components.ToList())
					if (!c.destroyed && (!(c is Behaviour b) || b.enabled)) c.EngineUpdate();

			foreach (PendingInvoke i in invokes.Where(i => Time.time >= i.at).ToList())
			{
				invokes.Remove(i);
				MethodInfo m = i.target ? FindMethod(i.target.GetType(), i.method) : null;
				if (m != null) Call(i.target, m, null);
			}
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && c.steppedFrame != Time.frameCount && c.Ready()) c.Step();

			foreach (Behaviour b in Running()) CallMessage(b, "LateUpdate");
			// OnGUI runs exactly once per frame here, after LateUpdate, while Unity can call it
			// several times a frame, once for layout, once for repaint and once for each input
			// event.
			foreach (Behaviour b in Running()) CallMessage(b, "OnGUI");
			Input.EndFrame();

			foreach (var d in destroys.Where(d => Time.time >= d.at).ToList())
			{
				destroys.Remove(d);
				DestroyNow(d.target);
			}
			SceneManager.EndFrame();
			if (pendingScene >= 0) SwitchScene();
		}

		static List<Behaviour> Running()
		{
			return ActiveGameObjects().SelectMany(g => g.components).OfType<Behaviour>()
				.Where(b => b.started && b.enabled && !b.destroyed).ToList();
		}

		// Clears everything, for a fresh start of the host or a test.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) go.destroyed = true;
			objects.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); pendingStarts.Clear(); scenes.Clear();
			activeScene = pendingScene = -1;
			deferActivation = 0; fixedAccumulator = 0;
			Time.Reset(); Input.Reset(); SceneManager.Reset(); Physics.Reset();
		}

		// ---- input fed by the host ----
		public static void PressKey(KeyCode key) { Input.pressed.Add(key); }
		public static void SetTouches(params Touch[] touches) { Input.touches = touches; }
		public static void Hold(UI.Button button, bool down) { button.held = down; }
	}
}
