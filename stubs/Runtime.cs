// Stand-in for the Unity engine's player loop (UnityEngine): the host registers scene builders and
// steps frames; each frame sends Start and Update, advances animators, lays out grids, then carries
// out destroys and a pending scene load, as Unity does at the end of a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Runtime
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool building;
		private static readonly List<Object> destroyed = new List<Object>();
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		private static string pendingScene;

		public static string sceneName { get; private set; }

		public static void registerScene(string name, Action build)
		{
			scenes[name] = build;
		}

		/// <summary>
		/// Forgets every object, kept ones too, and any pending destroy or scene load.
		/// </summary>
		public static void reset()
		{
			objects.Clear();
			destroyed.Clear();
			pendingScene = null;
			sceneName = null;
		}

		public static IEnumerable<GameObject> liveObjects()
		{
			return objects.ToList();
		}

		/// <summary>
		/// Destroys every object not kept by DontDestroyOnLoad, then builds the scene. Awake and
		/// OnEnable wait until the builder has linked every field, as after a scene file is loaded.
		/// </summary>
		public static void loadScene(string name)
		{
			foreach (GameObject gameObject in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
			{
				remove(gameObject);
			}
			sceneName = name;
			building = true;
			try
			{
				scenes[name]();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject gameObject in objects.ToList())
			{
				if (!gameObject.destroyed && gameObject.activeInHierarchy)
				{
					foreach (Component component in gameObject.components.ToList())
					{
						awaken(component);
					}
				}
			}
		}

		internal static void requestScene(string name)
		{
			pendingScene = name;
		}

		public static void step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			foreach (MonoBehaviour behaviour in activeComponents<MonoBehaviour>().Where(b => b.enabled && !b.started))
			{
				behaviour.started = true;
				send(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in activeComponents<MonoBehaviour>().Where(b => b.enabled && b.started))
			{
				send(behaviour, "Update");
			}
			foreach (Animator animator in activeComponents<Animator>())
			{
				animator.advance(deltaTime);
			}
			foreach (UI.GridLayoutGroup grid in activeComponents<UI.GridLayoutGroup>())
			{
				grid.CalculateLayoutInputHorizontal();
			}
			foreach (Object obj in destroyed.ToList())
			{
				if (obj is GameObject gameObject)
				{
					remove(gameObject);
				}
				else
				{
					((Component)obj).gameObject.components.Remove((Component)obj);
				}
			}
			destroyed.Clear();
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				loadScene(name);
			}
		}

		/// <summary>
		/// Components of live active objects, listed before any message is sent; each is skipped if it
		/// is destroyed or deactivated by an earlier message in the same pass.
		/// </summary>
		private static IEnumerable<T> activeComponents<T>()
		{
			foreach (Component component in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList())
			{
				if (component is T found && !component.gameObject.destroyed && component.gameObject.activeInHierarchy && component.gameObject.components.Contains(component))
				{
					yield return found;
				}
			}
		}

		internal static void awaken(Component component)
		{
			if (component.awoken)
			{
				return;
			}
			component.awoken = true;
			send(component, "Awake");
			if (!(component is Behaviour behaviour) || behaviour.enabled)
			{
				send(component, "OnEnable");
			}
		}

		/// <summary>
		/// Calls the message by name, public or private, declared on the script or a script it
		/// derives from; an exception thrown inside comes out as itself.
		/// </summary>
		internal static void send(Component component, string message)
		{
			Type type = component.GetType();
			if (!messages.TryGetValue((type, message), out MethodInfo method))
			{
				for (Type t = type; method == null && t != null; t = t.BaseType)
				{
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				messages[(type, message)] = method;
			}
			if (method == null || component.gameObject.destroyed)
			{
				return;
			}
			try
			{
				method.Invoke(component, null);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		internal static void destroy(Object obj)
		{
			destroyed.Add(obj);
		}

		private static void remove(GameObject gameObject)
		{
			gameObject.transform.SetParent(null, false);
			foreach (GameObject inTree in gameObject.tree().ToList())
			{
				inTree.destroyed = true;
				objects.Remove(inTree);
			}
		}

		/// <summary>
		/// Clones the object tree with its components, points every field that referred into the
		/// original tree at the clone's counterpart, and puts the clone under the parent.
		/// </summary>
		internal static GameObject instantiate(GameObject original, Transform parent)
		{
			Dictionary<Object, Object> counterparts = new Dictionary<Object, Object>();
			GameObject clone = cloneTree(original, counterparts);
			foreach (Component component in counterparts.Values.OfType<Component>().Where(c => !(c is Transform)))
			{
				for (Type t = component.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (field.GetValue(component) is Object value && counterparts.TryGetValue(value, out Object counterpart))
						{
							field.SetValue(component, counterpart);
						}
					}
				}
			}
			clone.transform.SetParent(parent, false);
			if (!building && clone.activeInHierarchy)
			{
				foreach (Component component in clone.GetComponentsInChildren<Component>())
				{
					awaken(component);
				}
			}
			return clone;
		}

		private static GameObject cloneTree(GameObject original, Dictionary<Object, Object> counterparts)
		{
			GameObject clone = original.transform is RectTransform ? new GameObject(original.name, typeof(RectTransform)) : new GameObject(original.name);
			if (!original.activeSelf)
			{
				clone.SetActive(false);
			}
			clone.transform.localPosition = original.transform.localPosition;
			clone.transform.localScale = original.transform.localScale;
			if (original.transform is RectTransform rect)
			{
				((RectTransform)clone.transform).sizeDelta = rect.sizeDelta;
			}
			counterparts[original] = clone;
			counterparts[original.transform] = clone.transform;
			foreach (Component component in original.components.Where(c => !(c is Transform)))
			{
				Component copy = (Component)component.copy();
				copy.gameObject = clone;
				copy.awoken = false;
				copy.started = false;
				clone.components.Add(copy);
				counterparts[component] = copy;
			}
			foreach (Transform child in original.transform.children)
			{
				cloneTree(child.gameObject, counterparts).transform.SetParent(clone.transform, false);
			}
			return clone;
		}
	}
}
