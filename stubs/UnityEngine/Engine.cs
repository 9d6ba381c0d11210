// Stand-in for the Unity engine's player loop: the start (example/) calls Frame as Unity would
// run frames. Not part of Unity's API.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs frames: Start before a component's first Update, then Update, coroutines and delayed
	/// destruction; calls lifecycle methods by name on the type and its base types.
	/// </summary>
	public static class Engine
	{
		public static bool QuitRequested;
		private static readonly List<Component> LiveComponents = new List<Component>();
		private static readonly Dictionary<Object, float> Doomed = new Dictionary<Object, float>();
		private static readonly Dictionary<string, MethodInfo> Methods = new Dictionary<string, MethodInfo>();

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Component next;
			while ((next = LiveComponents.Find(c => !c.Started && IsEnabled(c))) != null)
			{
				next.Started = true;
				Call(next, "Start");
			}
			foreach (var component in LiveComponents.ToArray())
			{
				if (component.Live && IsEnabled(component))
				{
					Call(component, "Update");
				}
				var behaviour = component as MonoBehaviour;
				if (component.Live && behaviour != null)
				{
					behaviour.StepCoroutines(deltaTime);
				}
			}
			foreach (var obj in new List<Object>(Doomed.Keys))
			{
				Doomed[obj] -= deltaTime;
				if (Doomed[obj] <= 0)
				{
					Doomed.Remove(obj);
					Object.Destroy(obj);
				}
			}
		}

		/// <summary>
		/// Forgets every running component, saved preference and pending destruction: a fresh start.
		/// </summary>
		public static void Reset()
		{
			LiveComponents.Clear();
			Doomed.Clear();
			PlayerPrefs.Values.Clear();
			QuitRequested = false;
		}

		internal static void DestroyLater(Object obj, float t)
		{
			Doomed[obj] = t;
		}

		internal static void Activate(Component component)
		{
			if (component.Live || !component.gameObject.activeInHierarchy)
			{
				return;
			}
			component.Live = true;
			LiveComponents.Add(component);
			if (!component.Awoken)
			{
				component.Awoken = true;
				Call(component, "Awake");
			}
			if (component.Live)
			{
				Call(component, "OnEnable");
			}
		}

		internal static void Deactivate(Component component)
		{
			if (!component.Live)
			{
				return;
			}
			component.Live = false;
			LiveComponents.Remove(component);
			Call(component, "OnDisable");
			var behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				behaviour.StopAllCoroutines();
			}
		}

		internal static void Call(Component target, string methodName)
		{
			var key = target.GetType().FullName + "." + methodName;
			MethodInfo method;
			if (!Methods.TryGetValue(key, out method))
			{
				for (var type = target.GetType(); method == null && type != null; type = type.BaseType)
				{
					method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				}
				Methods[key] = method;
			}
			if (method != null)
			{
				method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}

		private static bool IsEnabled(Component component)
		{
			var behaviour = component as Behaviour;
			return behaviour == null || behaviour.enabled;
		}
	}
}
