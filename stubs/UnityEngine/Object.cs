// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour): Unity can't run here. Lifecycle methods are called by name, as Unity
// does, through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Base of every engine object: a name, destruction and cloning.
	/// </summary>
	public class Object
	{
		public string name;

		public static void Destroy(Object obj, float t = 0)
		{
			if (obj == null)
			{
				return;
			}
			if (t > 0)
			{
				Engine.DestroyLater(obj, t);
				return;
			}
			var gameObject = obj as GameObject;
			if (gameObject != null)
			{
				gameObject.SetActive(false);
				gameObject.transform.parent = null;
				return;
			}
			var component = (Component)obj;
			Engine.Deactivate(component);
			component.gameObject.Components.Remove(component);
		}

		/// <summary>
		/// Clones the whole hierarchy at the root; public and [SerializeField] fields are copied, and
		/// references inside the original point at their clones. Awake runs once the fields are set.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			var component = original as Component;
			var root = Clone(component != null ? component.gameObject : (GameObject)(Object)original, map);
			foreach (var pair in map)
			{
				for (var type = pair.Key.GetType(); type != typeof(Component) && pair.Key is Component; type = type.BaseType)
				{
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
						{
							field.SetValue(pair.Value, Copy(field.GetValue(pair.Key), map));
						}
					}
				}
			}
			if (root.activeSelf)
			{
				root.Propagate(true);
			}
			return (T)map[original];
		}

		private static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
		{
			var clone = new GameObject(source.name);
			clone.SetActive(source.activeSelf);
			map[source] = clone;
			map[source.transform] = clone.transform;
			foreach (var component in source.Components)
			{
				var copy = (Component)Activator.CreateInstance(component.GetType());
				copy.gameObject = clone;
				clone.Components.Add(copy);
				map[component] = copy;
			}
			foreach (var child in source.transform.Children)
			{
				Clone(child.gameObject, map).transform.parent = clone.transform;
			}
			return clone;
		}

		private static object Copy(object value, Dictionary<Object, Object> map)
		{
			var obj = value as Object;
			Object mapped;
			if (obj != null && map.TryGetValue(obj, out mapped))
			{
				return mapped;
			}
			var list = value as IList;
			if (list == null)
			{
				return value;
			}
			var copy = value is Array ? (IList)((Array)value).Clone() : (IList)Activator.CreateInstance(value.GetType());
			for (int i = 0; i < list.Count; i++)
			{
				if (i < copy.Count)
				{
					copy[i] = Copy(list[i], map);
				}
				else
				{
					copy.Add(Copy(list[i], map));
				}
			}
			return copy;
		}
	}

	/// <summary>
	/// An object in the scene: a transform, components and an active flag that its children share.
	/// </summary>
	public class GameObject : Object
	{
		public Transform transform;
		internal readonly List<Component> Components = new List<Component>();
		private bool _active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
		}

		public bool activeSelf
		{
			get { return _active; }
		}

		public bool activeInHierarchy
		{
			get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			var was = activeInHierarchy;
			_active = value;
			if (activeInHierarchy != was)
			{
				Propagate(!was);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			Components.Add(component);
			Engine.Activate(component);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (var component in Components)
			{
				if (component is T)
				{
					return (T)(object)component;
				}
			}
			return default(T);
		}

		public void SendMessage(string methodName)
		{
			foreach (var component in Components.ToArray())
			{
				Engine.Call(component, methodName);
			}
		}

		internal void Propagate(bool active)
		{
			foreach (var component in Components.ToArray())
			{
				if (active)
				{
					Engine.Activate(component);
				}
				else
				{
					Engine.Deactivate(component);
				}
			}
			foreach (var child in transform.Children.ToArray())
			{
				if (child.gameObject._active)
				{
					child.gameObject.Propagate(active);
				}
			}
		}
	}

	/// <summary>
	/// A part of a GameObject.
	/// </summary>
	public class Component : Object
	{
		public GameObject gameObject;
		internal bool Live;
		internal bool Awoken;
		internal bool Started;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	/// <summary>
	/// Position, scale and place in the hierarchy; re-parenting changes what is active.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		internal readonly List<Transform> Children = new List<Transform>();
		private Transform _parent;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				var was = gameObject.activeInHierarchy;
				if (_parent != null)
				{
					_parent.Children.Remove(this);
				}
				_parent = value;
				if (value != null)
				{
					value.Children.Add(this);
				}
				if (gameObject.activeInHierarchy != was)
				{
					gameObject.Propagate(!was);
				}
			}
		}

		public int childCount
		{
			get { return Children.Count; }
		}

		public Transform GetChild(int index)
		{
			return Children[index];
		}
	}

	/// <summary>
	/// A component that can be switched off; a disabled one gets no Update.
	/// </summary>
	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	/// <summary>
	/// A script component with coroutines; they stop when its object is deactivated.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		private readonly List<Routine> _routines = new List<Routine>();

		public void StartCoroutine(IEnumerator routine)
		{
			var started = new Routine { Body = routine };
			_routines.Add(started);
			Advance(started);
		}

		public void StopAllCoroutines()
		{
			_routines.Clear();
		}

		internal void StepCoroutines(float deltaTime)
		{
			foreach (var routine in _routines.ToArray())
			{
				routine.Wait -= deltaTime;
				if (routine.Wait <= 0 && _routines.Contains(routine))
				{
					Advance(routine);
				}
			}
		}

		private void Advance(Routine routine)
		{
			if (!routine.Body.MoveNext())
			{
				_routines.Remove(routine);
				return;
			}
			var wait = routine.Body.Current as WaitForSeconds;
			routine.Wait = wait != null ? wait.Seconds : 0;
		}

		private class Routine
		{
			public IEnumerator Body;
			public float Wait;
		}
	}
}
