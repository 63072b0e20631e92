// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and transforms.
// A plain stand-in with no rendering, written from what the app's scripts and the example host call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		// Clones a GameObject with its children and components, or a Component's whole GameObject.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = source.Clone(null, map);
			clone.name = source.name + "(Clone)";
			foreach (Object copy in map.Values)
			{
				if (copy is Component && !(copy is Transform))
					((Component)copy).Remap(map);
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return original is Component ? map[original] : clone;
		}

		/// <summary>
		/// Destroys at once, so the object compares equal to null in the same frame; Unity delays
		/// Object.Destroy until after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject)
				((GameObject)obj).Remove();
			else if (obj is Component)
			{
				obj.destroyed = true;
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			FrameLoop.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public Component[] GetComponents(Type type)
		{
			return components.FindAll(c => type.IsInstanceOfType(c)).ToArray();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			Attach(component);
			return component;
		}

		void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour)
				FrameLoop.behaviours.Add((MonoBehaviour)component);
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children)
				child.gameObject.SetActiveRecursively(state);
		}

		/// <summary>
		/// A message that no component handles is dropped silently here; Unity's default
		/// SendMessage logs an error when there is no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
			{
				MethodInfo method = c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (method != null && c is MonoBehaviour)
					FrameLoop.Call((MonoBehaviour)c, method, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}

		/// <summary>
		/// Compares the whole name only, whereas Unity's GameObject.Find reads a name containing
		/// '/' as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			return FrameLoop.objects.Find(go => go.active && go.name == name);
		}

		/// <summary>
		/// An unknown tag gives an empty array here; Unity throws when the tag is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return FrameLoop.objects.FindAll(go => go.active && go.tag == tag).ToArray();
		}

		internal GameObject Clone(Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			map[this] = copy;
			map[transform] = copy.transform;
			foreach (Component c in components)
			{
				if (c is Transform)
					continue;
				Component cc = c.Copy();
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in transform.children)
				child.gameObject.Clone(copy.transform, map);
			return copy;
		}

		internal void Remove()
		{
			destroyed = true;
			FrameLoop.objects.Remove(this);
			foreach (Component c in components)
				c.destroyed = true;
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Remove();
			transform.parent = null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal Component Copy()
		{
			Component copy = (Component)MemberwiseClone();
			if (copy is MonoBehaviour)
				((MonoBehaviour)copy).awoken = ((MonoBehaviour)copy).started = false;
			return copy;
		}

		// Fields that point into the cloned hierarchy are pointed at the clone.
		internal void Remap(Dictionary<Object, Object> map)
		{
			for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					Object value = field.GetValue(this) as Object;
					if (!ReferenceEquals(value, null) && map.ContainsKey(value))
						field.SetValue(this, map[value]);
				}
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public sealed class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>
		/// Looks only at direct children by exact name, whereas Unity's Transform.Find also follows
		/// paths such as 'a/b'.
		/// </summary>
		public Transform Find(string name)
		{
			return children.Find(c => c.gameObject.name == name);
		}
	}
}
