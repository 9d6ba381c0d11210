/*
 * Builds a row of radio buttons from a value-to-label map and keeps only the chosen one checked.
 * Each pair gets a cloned button and its first child as the check. A tap passes that key to
 * InitValue, which stores it through the base and updates every check.
 */
using System;
using System.Collections.Generic;
using Assets.FenvilorLib.Unity3D.NGUI.Pages;
using Assets.FenvilorLib.Unity3D.StandardClassesExtended;
using NGUI.Scripts.UI;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Settings
{
	/// <summary>
	/// One radio button per value; a tap chooses it, and the chosen one shows its check (the
	/// button's first child).
	/// </summary>
	public class RadioButtonGroup : SettingsControlBase<IComparable>
	{
		public UIButtonSimple RadioButtonPrefab;
		public float ButtonsOffset = 120;
		private readonly Dictionary<IComparable, GameObject> _checks = new Dictionary<IComparable, GameObject>();

		public Dictionary<IComparable, string> RadiobuttonsLabels
		{
			set
			{
				foreach (var pair in value)
				{
					var button = gameObject.AddChildByComponent(RadioButtonPrefab, true);
					// The count is still this button's index here, because the check is added
					// last: the third button sits at 240 with the default 120.
					button.transform.localPosition = new Vector3(ButtonsOffset * _checks.Count, 0, 0);
					button.GetComponent<UILabel>().text = pair.Value;
					var key = pair.Key;
					// Each delegate keeps its own key.
					button.Click += delegate { InitValue(key); };
					// Setting the map again with a key already present makes Add throw.
					_checks.Add(key, button.transform.GetChild(0).gameObject);
				}
			}
		}

		public override void InitValue(IComparable value)
		{
			base.InitValue(value);
			foreach (var pair in _checks)
			{
				// When the value matches no key, no check is shown.
				pair.Value.SetActive(pair.Key.Equals(value));
			}
		}
	}
}
