// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with the members the scripts call. EngineLoop drives them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string own_name;

		public virtual string name { get { return own_name; } set { own_name = value; } }

		/// <summary>
		/// The first component of type T on an active object, in creation order.
		/// </summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (var obj in EngineLoop.objects)
			{
				var found = obj.GetComponent<T>();
				if (found != null && obj.activeInHierarchy)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Only null tests false here; in Unity a destroyed object also tests false.
		/// </summary>
		public static implicit operator bool(Object obj)
		{
			return (object)obj != null;
		}
	}

	public sealed class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			EngineLoop.objects.Add(this);
		}

		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
			// behaviours.
			activeSelf = value;
		}

		public T GetComponent<T>()
		{
			foreach (var component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			var found = new List<T>();
			foreach (var component in components)
			{
				if (component is T one)
				{
					found.Add(one);
				}
			}
			return found.ToArray();
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Adds what RequireComponent asks for first, as Unity does. Once the scene is loaded, a new
		/// behaviour is awoken at once.
		/// </summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(required.type) == null)
				{
					AddComponent(required.type);
				}
			}
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			EngineLoop.Added(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineLoop.Run(this, routine);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			EngineLoop.Stop(routine);
		}
	}

	/// <summary>
	/// position is the parent's position plus localPosition; angles are kept as Euler angles in
	/// degrees, from 0 to 360.
	/// </summary>
	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parent_transform;
		Vector3 euler;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return parent_transform; }
			set
			{
				parent_transform?.children.Remove(this);
				parent_transform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			// Parent rotation and scale are ignored here; Unity's position applies them.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 localEulerAngles
		{
			get { return euler; }
			set { euler = new Vector3(Mathf.Repeat(value.x, 360f), Mathf.Repeat(value.y, 360f), Mathf.Repeat(value.z, 360f)); }
		}

		public Vector3 eulerAngles
		{
			// Angles add component by component here. Unity composes the rotations, which matches
			// this only for turns about one axis.
			get { return parent == null ? euler : parent.eulerAngles + euler; }
			set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
		}

		public Quaternion localRotation
		{
			get { return Quaternion.Euler(euler.x, euler.y, euler.z); }
			set { localEulerAngles = value.eulerAngles; }
		}

		public int childCount { get { return children.Count; } }

		public void Rotate(float x, float y, float z)
		{
			localEulerAngles = euler + new Vector3(x, y, z);
		}

		public Transform Find(string child_name)
		{
			// Only a direct child's exact name matches; Unity's Find also takes a slash-separated
			// path.
			return children.Find(child => child.name == child_name);
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent(Type type)
		{
			this.type = type;
		}
	}
}
