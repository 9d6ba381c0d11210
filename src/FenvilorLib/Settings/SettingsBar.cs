using System;
using Assets.FenvilorLib.Unity3D.Animations;
using Assets.FenvilorLib.Unity3D.Popup;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Settings
{
	/// <summary>
	/// A settings bar opened over a page: its controls are made on the first opening and updated on
	/// each one. IsAnimate is true while it opens or closes.
	/// </summary>
	public abstract class SettingsBar : MonoBehaviour, IPopUp
	{
		public SettingsHelper SettingsHelper;
		protected Action DoneAction;
		protected bool IsAnimate;
		private bool _initialized;

		public void OpenBar()
		{
			gameObject.SetActive(true);
			if (!_initialized)
			{
				_initialized = true;
				InitSettings();
			}
			UpdateSettings();
			Animate(0, 1, null);
		}

		public void Close()
		{
			Animate(1, 0, () => gameObject.SetActive(false));
		}

		protected abstract void InitSettings();

		protected abstract void UpdateSettings();

		private void Animate(float from, float to, Action finishAction)
		{
			IsAnimate = true;
			var animation = new DoubleAnimation { From = from, To = to, Duration = TimeSpan.FromSeconds(0.3) };
			animation.Tick += value => transform.localScale = new Vector3(1, (float)value, 1);
			var storyboard = gameObject.AddComponent<Storyboard>();
			storyboard.Children.Add(animation);
			storyboard.Completed += delegate
			{
				IsAnimate = false;
				if (finishAction != null)
				{
					finishAction();
				}
			};
			storyboard.Begin();
		}
	}
}
