// Stand-in for the Unity engine (not rebuilt): objects, components, scripts and the lifecycle Unity gives
// them (Awake, OnEnable, Start, Update), Instantiate and SendMessage. Host runs the frames as Unity's player loop would.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_name;
		internal bool m_destroyed;

		public virtual string name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public static implicit operator bool(Object exists)
		{
			return !ReferenceEquals(exists, null) && !exists.m_destroyed;
		}

		/// <summary>
		/// Unlike Unity, which destroys at the end of the frame, this stub marks the object
		/// destroyed and detaches a component at once.
		/// </summary>
		public static void Destroy(Object obj)
		{
			obj.m_destroyed = true;
			Component component = obj as Component;
			if (component != null)
				component.gameObject.m_components.Remove(component);
		}

		// Copies the object's whole GameObject with its components and children; references inside the copy point at the copy
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			Dictionary<object, object> copies = new Dictionary<object, object>();
			GameObject copy = CopyTree(source, copies);
			copy.name = source.name + "(Clone)";
			foreach (object clone in new List<object>(copies.Values))
			{
				if (clone is MonoBehaviour)
					CopyFields(clone, copies);
			}
			copy.Awaken();
			return (T)copies[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> copies)
		{
			GameObject copy = new GameObject(source.name);
			copy.m_active = source.m_active;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			foreach (Component component in source.m_components)
			{
				// This stub copies every field, including private and unserialized ones, while
				// Unity's Instantiate copies only serialized fields.
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				MonoBehaviour script = clone as MonoBehaviour;
				if (script != null)
					script.m_awake = script.m_started = false;
				copy.m_components.Add(clone);
				copies[component] = clone;
			}
			foreach (Transform child in source.transform.m_children)
				CopyTree(child.gameObject, copies).transform.parent = copy.transform;
			return copy;
		}

		static void CopyFields(object target, Dictionary<object, object> copies)
		{
			for (Type type = target.GetType(); type != typeof(MonoBehaviour) && type != typeof(object); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					field.SetValue(target, CopyValue(field.GetValue(target), copies));
			}
		}

		static object CopyValue(object value, Dictionary<object, object> copies)
		{
			object copy;
			if (value == null || value is string || value.GetType().IsValueType)
				return value;
			if (copies.TryGetValue(value, out copy))
				return copy;
			Array array = value as Array;
			if (array != null)
			{
				Array arrayCopy = (Array)array.Clone();
				for (int i = 0; i < arrayCopy.Length; i++)
					arrayCopy.SetValue(CopyValue(array.GetValue(i), copies), i);
				return arrayCopy;
			}
			// the game's own [System.Serializable] holders are copied with the object, like Unity serializes them
			if (value is Object || value.GetType().Assembly == typeof(object).Assembly || !value.GetType().IsDefined(typeof(SerializableAttribute), false))
				return value;
			copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
			copies[value] = copy;
			CopyFields(copy, copies);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting enabled sends no OnEnable or OnDisable in this stub, unlike Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awake;
		internal bool m_started;

		public static void print(object message)
		{
			Debug.Log(message);
		}

		// Calls one of the script's messages (Awake, Update, a SendMessage name), public or not; false when it has none
		internal bool Message(string methodName, object value, bool withValue)
		{
			for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.Name == methodName && method.GetParameters().Length == (withValue ? 1 : 0))
					{
						method.Invoke(this, withValue ? new object[] { value } : null);
						return true;
					}
				}
			}
			return false;
		}
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> s_scene = new List<GameObject>();
		internal List<Component> m_components = new List<Component>();
		internal bool m_active = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			s_scene.Add(this);
		}

		public bool activeSelf
		{
			get { return m_active; }
		}

		internal bool activeInHierarchy
		{
			get { return m_active && !m_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Deactivating sends no OnDisable here, while Unity calls it on each enabled script.
		/// </summary>
		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			m_active = value;
			if (!wasActive && activeInHierarchy)
				Awaken();
		}

		// Awake (once) then OnEnable for the scripts of this object and its active children
		internal void Awaken()
		{
			if (!activeInHierarchy)
				return;
			foreach (Component component in new List<Component>(m_components))
			{
				MonoBehaviour script = component as MonoBehaviour;
				if (script == null)
					continue;
				if (!script.m_awake)
				{
					script.m_awake = true;
					script.Message("Awake", null, false);
				}
				if (script.enabled)
					script.Message("OnEnable", null, false);
			}
			foreach (Transform child in new List<Transform>(transform.m_children))
				child.gameObject.Awaken();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			m_components.Add(component);
			MonoBehaviour script = component as MonoBehaviour;
			if (script != null && activeInHierarchy)
			{
				script.m_awake = true;
				script.Message("Awake", null, false);
				script.Message("OnEnable", null, false);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in m_components)
			{
				if (component is T)
					return (T)component;
			}
			return null;
		}

		internal List<T> GetComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component component in m_components)
			{
				if (component is T)
					found.Add((T)component);
			}
			return found;
		}

		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
				received |= script.Message(methodName, value, true);
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Transform : Component
	{
		Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles = Vector3.zero;

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				// Unlike Unity, which keeps the world position when the parent changes, this stub
				// leaves the local position, scale and angles as they were.
				if (m_parent != null)
					m_parent.m_children.Remove(this);
				m_parent = value;
				if (m_parent != null)
					m_parent.m_children.Add(this);
			}
		}

		/// <summary>
		/// This matches only a direct child's exact name, while Unity also accepts a
		/// slash-separated path.
		/// </summary>
		public Transform Find(string childName)
		{
			return m_children.Find(child => child.name == childName);
		}
	}

	public class Camera : Behaviour
	{
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Material
	{
		Dictionary<string, Color> m_colors = new Dictionary<string, Color>();

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Color GetColor(string propertyName)
		{
			Color color;
			return m_colors.TryGetValue(propertyName, out color) ? color : Color.white;
		}

		public void SetColor(string propertyName, Color color)
		{
			m_colors[propertyName] = color;
		}
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer
	{
	}

	public static class Time
	{
		public static float deltaTime;
	}

	// The host's part of the engine: runs one frame of the scene, or clears it
	public static class Host
	{
		public static void RunFrame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> running = new List<MonoBehaviour>();
			foreach (GameObject gameObject in new List<GameObject>(GameObject.s_scene))
			{
				if (gameObject.activeInHierarchy)
					running.AddRange(gameObject.GetComponents<MonoBehaviour>());
			}
			foreach (MonoBehaviour script in running)
			{
				if (script.enabled && !script.m_started)
				{
					script.m_started = true;
					script.Message("Start", null, false);
				}
			}
			foreach (MonoBehaviour script in running)
			{
				if (script.enabled && script && script.gameObject.activeInHierarchy)
					script.Message("Update", null, false);
			}
		}

		public static void Clear()
		{
			foreach (GameObject gameObject in GameObject.s_scene)
				gameObject.m_destroyed = true;
			GameObject.s_scene.Clear();
		}
	}
}
