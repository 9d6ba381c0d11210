using System;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.NGUI.Pages;
using math.Scripts.Application;

namespace math.Scripts.Pages.Rewards
{
	/// <summary>
	/// Choice of the next reward picture. Themes past the second are locked in the free version and
	/// lead to the purchase page; a tap on another starts that reward and, after its pulse, runs the
	/// action the page was opened with.
	/// </summary>
	public class PuzzleSelectionPage : PageBase
	{
		private const int FreeThemesCount = 2;

		public RewardThemeItemController[] Themes;
		public PageBase BuyFullVersionPage;
		private Action _completeAction;

		protected override void Awake()
		{
			base.Awake();
			for (var i = 0; i < Themes.Length; i++)
			{
				var index = i;
				Themes[i].ButtonSimple.Click += delegate { OnThemeClick(index); };
			}
		}

		public override void OnNavigatedTo(object arg)
		{
			base.OnNavigatedTo(arg);
			// Back from the purchase page brings no argument, so the action is kept.
			if (arg != null)
			{
				_completeAction = (Action)arg;
			}
			for (var i = 0; i < Themes.Length; i++)
			{
				Themes[i].LockedObject.SetActive(IsLocked(i));
			}
		}

		private bool IsLocked(int index)
		{
			return !EntryPointBase.Current.IsFullVersion && index >= FreeThemesCount;
		}

		private void OnThemeClick(int index)
		{
			if (IsLocked(index))
			{
				EntryPointBase.NavigationController.NavitageTo(BuyFullVersionPage);
				return;
			}
			AppOptions.SetCurrentRewardActivity(index, true);
			Themes[index].PrepareAnimation();
			Themes[index].AnimateCompleteAction(_completeAction);
		}
	}
}
