using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Application
{
	/// <summary>
	/// Loads and frees assets from Resources.
	/// </summary>
	public class ResourcesLoader
	{
		public T Load<T>(string path) where T : Object, new()
		{
			return Resources.Load<T>(path);
		}

		public void Unload(Object asset)
		{
			if (asset != null)
			{
				Resources.UnloadAsset(asset);
			}
		}
	}
}
