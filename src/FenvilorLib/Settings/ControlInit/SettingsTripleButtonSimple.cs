using System;
using Assets.FenvilorLib.Unity3D.NGUI.Pages;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Settings.ControlInit
{
	/// <summary>
	/// Three buttons for the three values of an enum; the button at the value's index shows its
	/// check (the button's first child).
	/// </summary>
	public class SettingsTripleButtonSimple : MonoBehaviour
	{
		public UIButtonSimple[] ButtonSimple;

		public void CheckTripleButton(IComparable value)
		{
			for (int i = 0; i < ButtonSimple.Length; i++)
			{
				ButtonSimple[i].transform.GetChild(0).gameObject.SetActive(i == Convert.ToInt32(value));
			}
		}
	}
}
