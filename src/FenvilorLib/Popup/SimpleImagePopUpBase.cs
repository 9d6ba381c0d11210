/*
 * Start scales the popup from 0 to 1 over 0.3 seconds, and Close scales it back to 0 and then
 * destroys the object. Each tick sets the scale, then raises EnableDisableAnimationTick and calls
 * OnTick with the same value, so subclasses can follow the animation.
 */
using System;
using Assets.FenvilorLib.Unity3D.Animations;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Popup
{
	/// <summary>
	/// A popup that scales in when it starts and scales out, then destroys itself, on Close.
	/// </summary>
	public class SimpleImagePopUpBase : MonoBehaviour, IPopUp
	{
		public float MaxAlphaForGrayBackground = 0.5f;

		protected event Action<object> EnableDisableAnimationTick;

		protected virtual Transform ObjectForOpenCloseAnimation
		{
			get { return transform; }
		}

		protected virtual void Awake()
		{
		}

		private void Start()
		{
			Animate(0, 1, null);
		}

		public void Close()
		{
			Animate(1, 0, () => Destroy(gameObject));
		}

		protected virtual void OnTick(object value)
		{
		}

		private void Animate(float from, float to, Action finishAction)
		{
			var animation = new DoubleAnimation { From = from, To = to, Duration = TimeSpan.FromSeconds(0.3) };
			animation.Tick += delegate(object value)
			{
				ObjectForOpenCloseAnimation.localScale = Vector2.one * (float)value;
				EnableDisableAnimationTick(value);
				OnTick(value);
			};
			var storyboard = gameObject.AddComponent<Storyboard>();
			storyboard.Children.Add(animation);
			if (finishAction != null)
			{
				// The destroy waits for Completed, which the storyboard raises once the 0.3-second
				// animation has ended.
				storyboard.Completed += delegate { finishAction(); };
			}
			storyboard.Begin();
		}
	}
}
