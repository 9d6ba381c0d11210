/*
 * A yes/no pop-up whose open and close animation runs on the background transform, while each
 * animation tick sets a hover sprite's alpha from the tick value.
 */
using Assets.FenvilorLib.Unity3D.Animations;
using Assets.FenvilorLib.Unity3D.Popup;
using Assets.FenvilorLib.Unity3D.Pages;
using NGUI.Scripts.UI;
using UnityEngine;

namespace math.Scripts.Pages.Rewards
{
	public class ResetPopUpController : SimpleImagePopUpBase
	{
		public UIButtonSimpleBase ButtonYes;
		public UIButtonSimpleBase ButtonNo;
		public Transform BackgroundTransform;
		public UISprite HoverSprite;
		protected override Transform ObjectForOpenCloseAnimation
		{
			get
			{
				return BackgroundTransform;
			}
		}

		protected override void Awake()
		{
			base.Awake();
			EnableDisableAnimationTick += delegate { };
		}

		protected override void OnTick(object value)
		{
			if (HoverSprite != null)
			{
				var tmp = HoverSprite.color;
				// The tick value is cast to float and scales the alpha cap. For example, 0.5 with
				// a cap of 0.6 gives an alpha of 0.3. If there is no sprite, nothing fades.
				tmp.a = (float)value * MaxAlphaForGrayBackground;
				HoverSprite.color = tmp;
			}
		}
	}
}
