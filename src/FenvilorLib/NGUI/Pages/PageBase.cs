using System.Collections.Generic;
using Assets.FenvilorLib.Unity3D.Popup;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.NGUI.Pages
{
	/// <summary>
	/// A page of the app; the navigation controller calls its navigation methods and closes its
	/// popups on Back.
	/// </summary>
	public class PageBase : MonoBehaviour
	{
		public List<IPopUp> PopUps = new List<IPopUp>();

		protected virtual void Awake()
		{
		}

		protected virtual void Start()
		{
		}

		public virtual void OnNavigatedTo(object arg)
		{
		}

		public virtual void OnNavigatedToCompleted()
		{
		}

		public virtual void OnNavigatedFrom()
		{
		}

		public virtual void OnNavigatedFromCompleted()
		{
		}
	}
}
