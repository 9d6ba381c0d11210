using System;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Pages
{
	/// <summary>
	/// A button: the OnClick message that a tap sends raises Click.
	/// </summary>
	public class UIButtonSimpleBase : MonoBehaviour
	{
		public event EventHandler Click;

		private void OnClick()
		{
			if (Click != null)
			{
				Click(this, EventArgs.Empty);
			}
		}
	}
}
