/*
 * A gallery page of reward pictures. Each visit rebuilds every item's state from AppOptions'
 * completed list. A tap on an unlocked item loads its texture by name under RewardItemsPath into a
 * preview, and a tap on the hover button hides it. The previous preview texture is unloaded before
 * each load and when the page is left. The reset button opens a yes/no pop-up on the background.
 * Yes clears the reward data and rebuilds the items; either answer navigates back.
 */
using System;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.NGUI.Pages;
using Assets.FenvilorLib.Unity3D.Pages;
using Assets.FenvilorLib.Unity3D.Popup;
using Assets.FenvilorLib.Unity3D.StandardClassesExtended;
using math.Scripts.Application;
using math.Scripts.Pages.Rewards;
using NGUI.Scripts.UI;
using UnityEngine;

namespace math.Pages
{
	public class RewardsGalleryPage : PageBase
	{
		private const string RewardItemsPath = "Graphics/Rewards/RewardsMenu/RewardsItems/";
		
		public Material GrayScaleMaterial;
		public GalleryRewardItem[] RewardsItems;
		public UITexture ImagePreviewUITexture;
		public UIButtonSimple ImagePreviewHoverButton;

		public PageBase BuyFullVersionPage;
		public GameObject Background;

		public ResetPopUpController ResetPopUpPrefab;
		public UIButtonLockable ResetButton;

		protected override void Awake()
		{
			base.Awake();
			ImagePreviewHoverButton.Click += delegate
			{
				ImagePreviewUITexture.gameObject.SetActive(false);
			};
			ResetButton.Click += OnResetButtonClick;
		}

		public override void OnNavigatedTo(object arg)
		{
			base.OnNavigatedTo(arg);
			Init();
		}

		public override void OnNavigatedFrom()
		{
			base.OnNavigatedFrom();
			ImagePreviewUITexture.gameObject.SetActive(false);
			EntryPointBase.ResourcesLoader.Unload(ImagePreviewUITexture.mainTexture);
		}

		private void Init()
		{
			var completedList = AppOptions.GetCompletedList();
			for (var i = 0; i < RewardsItems.Length; i++)
			{
				var rewardItem = RewardsItems[i];
				// Without the full version, only items 0 and 1 follow progress. From index 2 on,
				// items are blocked whatever completedList holds, and a tap opens the buy page.
				if (!EntryPointBase.Current.IsFullVersion && i >= 2)
				{
					rewardItem.SetBlocked(delegate(string rewardName)
					{
						OnDisabledItemClickAction(rewardName);
					}, GrayScaleMaterial);
				}
				else
				{
					// completedList is read at the same index as RewardsItems, so it needs at
					// least as many entries as there are items.
					if (completedList[i])
					{
						rewardItem.SetEnabled(delegate(string rewardName)
						{
							OnEnabledItemClickAction(rewardName);
						});
					}
					else
					{
						rewardItem.SetDisabled(GrayScaleMaterial);
					}
				}
			}
		}		
		
		private void OnEnabledItemClickAction(string rewardName)
		{
			var rewardPath = RewardItemsPath + rewardName;
			EntryPointBase.ResourcesLoader.Unload(ImagePreviewUITexture.mainTexture);
			var rewardTexture = EntryPointBase.ResourcesLoader.Load<Texture>(rewardPath);
			ImagePreviewUITexture.mainTexture = rewardTexture;
			ImagePreviewUITexture.gameObject.SetActive(true);
		}

		private void OnDisabledItemClickAction(string rewardName)
		{
			EntryPointBase.NavigationController.NavitageTo(BuyFullVersionPage);
		}

		private void OnResetButtonClick(object sender, EventArgs eventArgs)
		{	
			var popUp = Background.AddChildByComponent<ResetPopUpController>(ResetPopUpPrefab, true);
			PopUps.Add(popUp);
			popUp.ButtonYes.Click += delegate(object o, EventArgs eventArgsYes)
			{
				AppOptions.ClearRewardsData();
				// Init runs again so the cleared progress shows at once, with unlocked items
				// turning disabled.
				Init();
				EntryPointBase.NavigationController.GoBack();
			};
			popUp.ButtonNo.Click += delegate(object o, EventArgs eventArgsNo)
			{
				EntryPointBase.NavigationController.GoBack();
			};
		}
	}
}
