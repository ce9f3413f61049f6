// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject, Transform): a plain scene of objects and components that
// EngineLoop drives. Not the Unity engine. Transforms keep world positions only; children do not
// follow their parent, the parent only decides activeInHierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Objects, game objects and components form a scene that EngineLoop drives: each new
	/// GameObject registers itself and holds its Transform as its first component, destroyed
	/// objects compare equal to null, and Instantiate clones a whole game object, pointing the
	/// copy's fields at its own parts, then returns the copy or the component found at the same
	/// index.
	/// </summary>
	public class Object
	{
		private string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value ?? ""; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj, float t = 0f) { EngineLoop.QueueDestroy(obj, t); }

		public static T Instantiate<T>(T original) where T : Object
		{
			Transform source = Source(original).transform;
			return Instantiate(original, source.position, source.rotation, null);
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Instantiate(original, position, rotation, null);
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			GameObject copy = Source(original).Clone(position, rotation, parent);
			if (original is GameObject) return copy as T;
			int index = Source(original).components.IndexOf(original as Component);
			return copy.components[index] as T;
		}

		private static GameObject Source(Object original)
		{
			if (original is GameObject g) return g;
			if (original is Component c) return c.gameObject;
			// Unity also instantiates other objects, such as ScriptableObject assets; here
			// anything but a game object or component throws.
			throw new ArgumentException("The stand-in instantiates game objects and components only.");
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private bool _activeSelf = true;
		internal bool inScene;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			EngineLoop.Register(this);
		}

		/// <summary>A prefab asset: an object outside the scene, to be cloned with Instantiate.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			EngineLoop.Unregister(prefab);
			return prefab;
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get { return _activeSelf && inScene && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value) { _activeSelf = value; }

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && c is T found) return found;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			Serializer.FillEmpty(component);
			components.Add(component);
			return component;
		}

		/// <summary>Calls the named method on every script of an active object, with the value if the method takes one.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
			{
				if (!b.destroyed) EngineLoop.Call(b, methodName, value);
			}
		}

		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			return EngineLoop.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		internal GameObject Clone(Vector3 position, Quaternion rotation, Transform parent)
		{
			GameObject copy = new GameObject(name + "(Clone)") { tag = tag, _activeSelf = _activeSelf };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.parent = parent;
			Dictionary<object, object> map = new Dictionary<object, object> { [this] = copy, [transform] = copy.transform };
			foreach (Component c in components.Skip(1).Where(c => !c.destroyed))
			{
				Component clone = c.CloneTo(copy);
				copy.components.Add(clone);
				map[c] = clone;
			}
			// References to this object or its components point at the copy's own, as in Unity.
			foreach (Component clone in copy.components.Skip(1))
			{
				foreach (FieldInfo f in Serializer.Fields(clone.GetType()))
				{
					object value = f.GetValue(clone);
					if (value != null && map.TryGetValue(value, out object mapped)) f.SetValue(clone, mapped);
				}
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

		internal virtual Component CloneTo(GameObject copy)
		{
			// MemberwiseClone copies shallowly, so list and array fields stay shared with the
			// original, where Unity's Instantiate gives the clone its own copies of serialized
			// ones.
			Component clone = (Component)MemberwiseClone();
			clone.gameObject = copy;
			return clone;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool started;

		internal override Component CloneTo(GameObject copy)
		{
			Behaviour clone = (Behaviour)base.CloneTo(copy);
			clone.started = false;
			return clone;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine); }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			T instance = Activator.CreateInstance<T>();
			Serializer.FillEmpty(instance);
			return instance;
		}
	}

	public class Transform : Component
	{
		private Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		// Translate and Rotate work in the object's own axes, as Space.Self does in Unity.
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(direction);
		}
	}

	/// <summary>What Unity's serializer does to a new component or asset: null public arrays,
	/// lists and strings become empty.</summary>
	internal static class Serializer
	{
		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
			}
		}

		internal static void FillEmpty(object target)
		{
			foreach (FieldInfo f in Fields(target.GetType()).Where(f => f.IsPublic && !f.IsInitOnly && f.GetValue(target) == null))
			{
				if (f.FieldType == typeof(string)) f.SetValue(target, "");
				else if (f.FieldType.IsArray) f.SetValue(target, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(f.FieldType));
			}
		}
	}
}
