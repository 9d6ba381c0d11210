using System;
using System.Collections.Generic;
using Assets.FenvilorLib.Unity3D.StandardClassesExtended;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Settings
{
	/// <summary>
	/// Makes a settings bar's controls from prefabs, one under another; each prefab is found by the
	/// type of its control, the first script on it.
	/// </summary>
	public class SettingsHelper : MonoBehaviour
	{
		public GameObject[] ControlPrefabs;
		public float ControlsOffset = 80;
		public Dictionary<Type, GameObject> _prefabsDictionary = new Dictionary<Type, GameObject>();
		private int _controlsCount;

		private void Awake()
		{
			foreach (var prefab in ControlPrefabs)
			{
				_prefabsDictionary.Add(prefab.GetComponent<MonoBehaviour>().GetType(), prefab);
			}
		}

		public T AddControl<T>() where T : MonoBehaviour
		{
			var control = gameObject.AddChildByComponent(_prefabsDictionary[typeof(T)].GetComponent<T>(), true);
			control.transform.localPosition = new Vector3(0, -ControlsOffset * _controlsCount++, 0);
			return control;
		}
	}
}
