// Stand-in for the Unity engine's object model (UnityEngine): game objects, components, transforms
// and the messages Unity sends to scripts. Only what the game's scripts call, doing the plain work.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		private string objectName = string.Empty;

		public string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		internal Object copy()
		{
			return (Object)MemberwiseClone();
		}

		public static void Destroy(Object obj)
		{
			Runtime.destroy(obj);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)(Object)Runtime.instantiate((GameObject)(Object)original, parent);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Runtime.liveObjects().Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
			gameObject.kept = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		internal bool destroyed;
		private bool active = true;

		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object")
		{
		}

		/// <summary>
		/// Naming RectTransform among the components makes it the object's transform, as in Unity.
		/// </summary>
		public GameObject(string name, params Type[] componentTypes)
		{
			this.name = name;
			transform = componentTypes.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Runtime.objects.Add(this);
			foreach (Type type in componentTypes.Where(t => t != typeof(RectTransform)))
			{
				AddComponent(type);
			}
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			if (!Runtime.building && activeInHierarchy)
			{
				Runtime.awaken(component);
			}
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return tree().Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
		}

		/// <summary>
		/// At run time an object that becomes active in the hierarchy wakes its scripts at once: Awake
		/// the first time, OnEnable every time.
		/// </summary>
		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			active = value;
			// Deactivating returns here without sending anything, unlike Unity, which calls
			// OnDisable on the scripts of an object that goes inactive.
			if (Runtime.building || wasActive || !activeInHierarchy)
			{
				return;
			}
			foreach (GameObject gameObject in tree().Where(o => o.activeInHierarchy).ToList())
			{
				foreach (Component component in gameObject.components.ToList())
				{
					if (component.awoken)
					{
						Runtime.send(component, "OnEnable");
					}
					else
					{
						Runtime.awaken(component);
					}
				}
			}
		}

		internal IEnumerable<GameObject> tree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToList())
			{
				foreach (GameObject gameObject in child.gameObject.tree())
				{
					yield return gameObject;
				}
			}
		}
	}

	public class Component : Object
	{
		internal bool awoken;
		internal bool started;

		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting enabled in this stub only stores the flag, while Unity also calls OnEnable or
		/// OnDisable on the script.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	/// <summary>
	/// Positions only translate: a child's world position is its parent's plus its local one, so
	/// moving a parent moves its children with it. Scale is kept but not applied.
	/// </summary>
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform newParent)
		{
			SetParent(newParent, true);
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parent != null)
			{
				parent.children.Remove(this);
			}
			parent = newParent;
			if (parent != null)
			{
				parent.children.Add(this);
			}
			if (worldPositionStays)
			{
				position = world;
			}
		}
	}

	public class RectTransform : Transform
	{
		public enum Axis
		{
			Horizontal,
			Vertical
		}

		public Vector2 sizeDelta { get; set; }

		public Rect rect
		{
			// The rect is always centred on the object and sized by sizeDelta, unlike Unity, where
			// the anchors and pivot also shape it, so with stretched anchors sizeDelta is not the
			// size.
			get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			sizeDelta = axis == Axis.Horizontal ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size);
		}
	}
}
