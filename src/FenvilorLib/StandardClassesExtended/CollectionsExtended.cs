using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.StandardClassesExtended
{
	/// <summary>
	/// Helpers for lists and game objects.
	/// </summary>
	public static class CollectionsExtended
	{
		public static void Shuffle(this IList list)
		{
			for (int i = list.Count - 1; i > 0; i--)
			{
				var j = Random.Range(0, i + 1);
				var item = list[i];
				list[i] = list[j];
				list[j] = item;
			}
		}

		/// <summary>
		/// Removes and returns the last item.
		/// </summary>
		public static T Pop<T>(this List<T> list)
		{
			var item = list[list.Count - 1];
			list.RemoveAt(list.Count - 1);
			return item;
		}

		/// <summary>
		/// Clones the prefab's object under parent and returns the clone's component.
		/// </summary>
		public static T AddChildByComponent<T>(this GameObject parent, T prefab, bool active) where T : Component
		{
			var child = Object.Instantiate(prefab);
			child.transform.parent = parent.transform;
			child.gameObject.SetActive(active);
			return child;
		}
	}
}
