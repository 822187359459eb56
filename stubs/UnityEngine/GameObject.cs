// Stand-in for UnityEngine.GameObject: components, tags, activation and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keptAcrossScenes;
		internal bool isAsset;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; }

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool register)
		{
			this.name = name;
			transform = new Transform();
			AttachRaw(transform);
			if (register) { Engine.Register(this); }
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal void AttachRaw(Component c) { c.gameObject = this; components.Add(c); }

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (!wasActive && activeInHierarchy) Engine.Activate(this);
			else if (wasActive && !activeInHierarchy) Engine.Deactivate(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			AttachRaw(c);
			if (c is Behaviour b && activeInHierarchy) Engine.ActivateBehaviour(b);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			found.AddRange(go.components.Where(c => c is T && !c.destroyed).Cast<T>());
			foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, found);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// Any string is accepted as a tag here, and a tag that no active object carries gives
			// null; Unity throws for a tag that is not defined in the project's tag list.
			return Engine.ActiveGameObjects().FirstOrDefault(g => g.tag == tag);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.ActiveGameObjects().Where(g => g.tag == tag).ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
			{
				foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
				{
					MethodInfo method = Engine.FindMethod(mb.GetType(), methodName);
					if (method == null) continue;
					received = true;
					ParameterInfo[] ps = method.GetParameters();
					object[] args = ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) };
					Engine.Call(mb, method, args);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		static object Convert(object value, Type type)
		{
			if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (!type.IsInstanceOfType(value) && value is IConvertible && type.IsPrimitive)
				return System.Convert.ChangeType(value, type);
			return value;
		}
	}
}
