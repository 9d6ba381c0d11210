/*
 * A full-version purchase pop-up. Its background sprite is sized to the screen in Awake. A tap on
 * the buy button starts the purchase, navigates back and destroys the pop-up's game object.
 */
using System;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.NGUI.Pages;
using Assets.FenvilorLib.Unity3D.Pages;
using Assets.FenvilorLib.Unity3D.Popup;
using NGUI.Scripts.UI;
using UnityEngine;

namespace math.Scripts.Pages.Settings
{
	public class BuyFullPopUp : MonoBehaviour
	{
		public UIButtonLockable ButtonBuyFull;
		public UISprite BackgroundPage;

		private void Awake()
		{
			ButtonBuyFull.Click += BuyFullVersion;
			BackgroundPage.width = Screen.width;
			BackgroundPage.height = Screen.height;
		}

		private void BuyFullVersion(object sender, EventArgs eventArgs)
		{
			EntryPointBase.FullVersionHelper.Buy(false, Assets.FenvilorLib.Unity3D.FullVersionHelper.FullVersionHelperComponentBase.PageForAioPopup.CurrentPage);
			EntryPointBase.NavigationController.GoBack();
			Destroy(gameObject);
		}
	}
}
