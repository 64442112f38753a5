// Stand-in for Unity's scene objects (Object, GameObject, Component, Transform, Behaviour, MonoBehaviour)
// and for the engine's frame loop, which the example and the tests run as Unity would. Not Unity.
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

		public virtual string name { get; set; }

		public static implicit operator bool(Object o)
		{
			return o != null && !o.destroyed;
		}

		/// <summary>
		/// Only a GameObject is accepted here, where Unity also clones a lone component with its
		/// object; the copy wakes at once through Refresh, as in Unity.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = source.Clone(source.name + "(Clone)");
			copy.transform.position = position;
			copy.Refresh();
			return copy;
		}

		public static void Destroy(Object obj, float t = 0)
		{
			Engine.destroys.Add(new KeyValuePair<Object, double>(obj, Engine.now + t));
		}

		/// <summary>
		/// Only a GameObject can be destroyed here, unlike Unity, which also removes a single
		/// component.
		/// </summary>
		public static void DestroyImmediate(Object obj)
		{
			GameObject g = (GameObject)obj;
			g.destroyed = true;
			g.Refresh();
			g.transform.Detach();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		// whether Awake/OnEnable (true) or OnDisable (false) were last sent to the components
		internal bool live = true;

		public string tag = "Untagged";
		public int layer;

		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			transform.Attach(null);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Refresh();
		}

		// Sends Awake/OnEnable or OnDisable where the object's state changed: its components first, then its children.
		internal void Refresh()
		{
			bool now = activeInHierarchy;
			if (now != live)
			{
				live = now;
				foreach (Component c in components.ToArray())
					c.Activate(now);
			}
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Refresh();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			// As Unity's serializer does, a public list or array that is still null starts empty.
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
					f.SetValue(c, Activator.CreateInstance(f.FieldType, 0));
			components.Add(c);
			if (live)
				c.Activate(true);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found)
		{
			if (!activeInHierarchy)
				return;
			found.AddRange(components.OfType<T>());
			foreach (Transform child in transform.children)
				child.gameObject.Collect(found);
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				c.Message(methodName, value);
		}

		// A copy of this object, its components' field values and its children, not yet awake.
		internal GameObject Clone(string copyName)
		{
			GameObject copy = new GameObject(copyName) { tag = tag, layer = layer, activeSelf = activeSelf, live = false };
			copy.transform.position = transform.position;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components.Skip(1))
			{
				// Field values are copied as they stand, so a reference into the original
				// hierarchy still points there, whereas Unity's Instantiate points such references
				// at the copy.
				Component k = c.Copy();
				k.gameObject = copy;
				k.awoken = k.started = false;
				copy.components.Add(k);
			}
			foreach (Transform child in transform.children)
			{
				Transform childCopy = child.gameObject.Clone(child.name).transform;
				childCopy.Detach();
				childCopy.Attach(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}

		public bool CompareTag(string tag)
		{
			return gameObject.tag == tag;
		}

		internal Component Copy()
		{
			return (Component)MemberwiseClone();
		}

		internal void Activate(bool on)
		{
			if (on && !awoken)
			{
				awoken = true;
				Message("Awake");
			}
			// OnEnable goes to a script even when its enabled is false, unlike Unity, which sends
			// OnEnable and OnDisable only to enabled scripts.
			Message(on ? "OnEnable" : "OnDisable");
		}

		// Runs the script's method of that name, whatever its access, as the engine does; an exception is logged.
		internal void Message(string method, object value = null)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try
			{
				m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Detach();
				Attach(value);
				gameObject.Refresh();
			}
		}

		internal void Detach()
		{
			(parentTransform != null ? parentTransform.children : Engine.roots).Remove(this);
		}

		internal void Attach(Transform newParent)
		{
			parentTransform = newParent;
			(newParent != null ? newParent.children : Engine.roots).Add(this);
		}

		public IEnumerator GetEnumerator()
		{
			return children.GetEnumerator();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Changing enabled sends no OnEnable or OnDisable here, unlike Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Returns nothing here, where Unity returns a Coroutine; the first step runs at once, as
		/// in Unity.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Routine r = new Engine.Routine { owner = this, steps = routine };
			Engine.routines.Add(r);
			r.Step();
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The engine's part: the scene's root objects and the frame loop.
	/// </summary>
	public static class Engine
	{
		internal static List<Transform> roots = new List<Transform>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static double now;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double due;

			public void Step()
			{
				try
				{
					if (!steps.MoveNext())
					{
						routines.Remove(this);
						return;
					}
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					routines.Remove(this);
					return;
				}
				WaitForSeconds wait = steps.Current as WaitForSeconds;
				due = now + (wait != null ? wait.seconds : 0);
			}
		}

		/// <summary>
		/// One frame: Start where it has not run, Update, coroutines that are due, then due destroys.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			now += deltaTime;
			foreach (MonoBehaviour b in Active<MonoBehaviour>())
			{
				if (!b.started && b.enabled && b.gameObject.live)
				{
					b.started = true;
					b.Message("Start");
				}
			}
			foreach (MonoBehaviour b in Active<MonoBehaviour>())
			{
				if (b.started && b.enabled && b.gameObject.live)
					b.Message("Update");
			}
			foreach (Routine r in routines.ToArray())
			{
				if (!r.owner.gameObject.live)
					routines.Remove(r);
				else if (now >= r.due - 1e-4)
					r.Step();
			}
			foreach (KeyValuePair<Object, double> d in destroys.ToArray())
			{
				if (now >= d.Value - 1e-4)
				{
					destroys.Remove(d);
					if (d.Key)
						Object.DestroyImmediate(d.Key);
				}
			}
		}

		/// <summary>
		/// Removes the whole scene.
		/// </summary>
		public static void Reset()
		{
			foreach (Transform root in roots.ToArray())
				Object.DestroyImmediate(root.gameObject);
			routines.Clear();
			destroys.Clear();
		}

		/// <summary>
		/// The first object of that name, active or not.
		/// </summary>
		public static GameObject Find(string name)
		{
			return roots.Select(root => Find(root, name)).FirstOrDefault(g => g != null);
		}

		static GameObject Find(Transform t, string name)
		{
			if (t.name == name)
				return t.gameObject;
			return t.children.Select(child => Find(child, name)).FirstOrDefault(g => g != null);
		}

		internal static List<T> Active<T>()
		{
			List<T> found = new List<T>();
			foreach (Transform root in roots.ToArray())
				found.AddRange(root.gameObject.GetComponentsInChildren<T>());
			return found;
		}
	}
}
