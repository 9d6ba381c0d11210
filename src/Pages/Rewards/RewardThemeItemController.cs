/*
 * Plays a scale pulse on a copy of a reward theme's background. PrepareAnimation copies the main
 * texture onto the fake texture, shows the fake, hides the main and caches the fake's transform.
 * It must run before AnimateCompleteAction, which animates that cached transform. The pulse goes
 * from 1 to 1.3 and back through two animations held in a Storyboard component added to this
 * object. On completion, the fake is hidden, the main background is enabled again and the caller's
 * callback runs.
 */
using System;
using Assets.FenvilorLib.Unity3D.Animations;
using Assets.FenvilorLib.Unity3D.Animations.EasingFunction;
using Assets.FenvilorLib.Unity3D.NGUI.Pages;
using NGUI.Scripts.UI;
using UnityEngine;

namespace math.Scripts.Pages.Rewards
{
	public class RewardThemeItemController : MonoBehaviour
	{
		public UIButtonSimple ButtonSimple;
		public GameObject LockedObject;

		public UITexture MainBackground;
		public UITexture FakeBackground;

		private Transform _fakeBackgroundTransform;
		private Storyboard _storyboard;

		public void PrepareAnimation()
		{
			FakeBackground.mainTexture = MainBackground.mainTexture;
			FakeBackground.gameObject.SetActive(true);
			MainBackground.enabled = false;
			_fakeBackgroundTransform = FakeBackground.transform;
		}

		public void AnimateCompleteAction(Action finishAction)
		{
			AnimateObject(_fakeBackgroundTransform, finishAction);
		}

		private void AnimateObject(Transform targetTransform, Action finishAction = null)
		{
			// If a pulse was started earlier, its Storyboard component is destroyed so that only
			// the new one stays attached.
			if (_storyboard != null)
			{
				Destroy(_storyboard);
			}

			var maxScale = 1.3f;
			var duration = TimeSpan.FromSeconds(0.5);

			_storyboard = gameObject.AddComponent<Storyboard>();
			
			var scaleUp = new DoubleAnimation
			{
				From = 1,
				To = maxScale,
				Duration = duration,
				EasingFunction = new BackEase
				{
					EasingMode = Assets.FenvilorLib.Unity3D.Animations.EasingFunction.EasingMode.EaseIn
				}
			};
			scaleUp.Tick += delegate(object scale)
			{
				// The Vector2 result converts to a Vector3 with a z of 0. So each tick sets the x
				// and y scale to the tick value and the z scale to 0.
				targetTransform.localScale = (Vector2.one * (float)scale);
			};

			// A BeginTime of the duration makes the scale-down start right after the scale-up,
			// so a pulse takes 0.5 s up and 0.5 s down.
			var scaleDown = new DoubleAnimation
			{
				From = maxScale,
				To = 1,
				BeginTime = duration,
				Duration = duration
			};
			scaleDown.Tick += delegate(object scale)
			{
				targetTransform.localScale = (Vector2.one * (float)scale);
			};

			_storyboard.Children.Add(scaleUp);
			_storyboard.Children.Add(scaleDown);
			_storyboard.Completed += delegate
			{
				_fakeBackgroundTransform.gameObject.SetActive(false);
				MainBackground.enabled = true;
				
				if (finishAction != null)
					finishAction();
			};
			_storyboard.Begin();

			targetTransform.gameObject.SetActive(true);
		}
	}
}
