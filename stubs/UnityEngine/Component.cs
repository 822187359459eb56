// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: lifecycle state, coroutines, Invoke.
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
	public class Component : Object
	{
		[EngineState] internal GameObject go;
		public GameObject gameObject { get { return go; } internal set { go = value; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public bool CompareTag(string tag) { return go.CompareTag(tag); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }

		// Per-frame work of engine components (agents, for example); scripts use Update.
		internal virtual void EngineUpdate() { }
	}

	public class Behaviour : Component
	{
		[EngineState] internal bool awoken, started, onEnableDone;
		bool enabledSelf = true;
		public bool enabled
		{
			get { return enabledSelf; }
			set
			{
				if (enabledSelf == value) return;
				enabledSelf = value;
				if (go != null && go.activeInHierarchy)
				{
					if (value) Engine.ActivateBehaviour(this);
					else Engine.DisableBehaviour(this);
				}
			}
		}
		public bool isActiveAndEnabled { get { return enabledSelf && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine(this, routine);
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var method = Engine.FindMethod(GetType(), methodName);
			object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
			return StartCoroutine((IEnumerator)method.Invoke(this, args));
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
		public void StopCoroutine(string methodName)
		{
			foreach (var c in Engine.coroutines.Where(c => c.owner == this && c.methodName == methodName).ToList()) c.Stop();
		}
		public void StopAllCoroutines()
		{
			foreach (var c in Engine.coroutines.Where(c => c.owner == this).ToList()) c.Stop();
		}

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.PendingInvoke(this, methodName, Time.time + time)); }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForSecondsRealtime : YieldInstruction
	{
		internal float seconds;
		public WaitForSecondsRealtime(float time) { seconds = time; }
	}

	// A running coroutine: a stack of iterators (nested ones on top) and what the top waits on.
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly string methodName;
		readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
		object waitingOn;
		float resumeAt;
		internal int steppedFrame = -1;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			methodName = routine.GetType().Name.Split('>')[0].TrimStart('<');
			stack.Push(routine);
		}

		internal void Stop() { done = true; Engine.coroutines.Remove(this); }

		internal bool Ready()
		{
			switch (waitingOn)
			{
				case WaitForSeconds _: return Time.time >= resumeAt;
				case WaitForSecondsRealtime _: return Time.realtimeSinceStartup >= resumeAt;
				case AsyncOperation op: return op.isDone;
				// A yielded Coroutine is not matched here and falls to this default, so the
				// waiting routine resumes on the next frame, whereas Unity keeps it waiting until
				// the yielded coroutine has finished.
				default: return true;
			}
		}

		// Runs the coroutine up to its next yield.
		internal void Step()
		{
			steppedFrame = Time.frameCount;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more = Engine.Guard(owner, () => top.MoveNext(), false);
				if (done) return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) { Stop(); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				waitingOn = y;
				if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
				if (y is WaitForSecondsRealtime r) resumeAt = Time.realtimeSinceStartup + r.seconds;
				return;
			}
		}
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
}
