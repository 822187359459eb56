// Stand-in for UnityEngine.Object: names, null semantics of destroyed objects, Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Copy(original, position, rotation);
		}

		static Object Copy(Object original, Vector3? position, Quaternion? rotation)
		{
			// Only a GameObject or a Component can be copied here, and any other Object fails this
			// cast, while Unity's Instantiate accepts other Object types as well.
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Cloner.CloneHierarchy(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map) Cloner.CopyFields(pair.Key, pair.Value, map);
			// After the fields: the copied Transform fields would undo the pose.
			if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
			Engine.Register(copy);
			Engine.Activate(copy);
			return map[original];
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.ScheduleDestroy(obj, Time.time + t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			if (go != null) go.transform.root.gameObject.keptAcrossScenes = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			return Engine.ActiveObjectsOfType(type).FirstOrDefault();
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Engine.ActiveObjectsOfType(type).ToList();
			Array array = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
			return (Object[])array;
		}
	}

	// Copies a GameObject hierarchy as Instantiate does: serialized fields are copied, and references
	// into the copied hierarchy are pointed at the copies.
	static class Cloner
	{
		public static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name, false);
			map[source] = go;
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelf = source.activeSelf;
			map[source.transform] = go.transform;
			go.transform.SetParentRaw(parent);
			foreach (Component comp in source.components)
			{
				if (comp == source.transform) continue;
				var copy = (Component)Activator.CreateInstance(comp.GetType(), true);
				go.AttachRaw(copy);
				map[comp] = copy;
			}
			foreach (Transform child in source.transform.children.ToList())
				CloneHierarchy(child.gameObject, go.transform, map);
			return go;
		}

		public static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			if (from is GameObject) return;
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (engineType && f.GetCustomAttribute<EngineStateAttribute>() != null) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object copy) ? copy : o;
				case string _: return value;
				case Array array:
					var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
					for (int i = 0; i < array.Length; i++) newArray.SetValue(CopyValue(array.GetValue(i), map), i);
					return newArray;
				case IList list when value.GetType().IsGenericType:
					var newList = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in list) newList.Add(CopyValue(item, map));
					return newList;
			}
			Type type = value.GetType();
			if (type.IsClass && type.IsSerializable && !(value is Delegate))
			{
				object copy = Activator.CreateInstance(type, true);
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(copy, CopyValue(f.GetValue(value), map));
				return copy;
			}
			return value;
		}
	}

	// Marks an engine stand-in field that is runtime state, not copied by Instantiate.
	[AttributeUsage(AttributeTargets.Field)]
	class EngineStateAttribute : Attribute { }
}
