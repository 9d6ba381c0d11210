/*
 * A settings bar for AppOptions.FindMatchSize. InitSettings creates the title, a five-choice radio
 * group of sizes from 3 X 2 to 5 X 4 and a done button. UpdateSettings relabels the title with the
 * Size category and selects the stored size each time the bar opens. OpenSettings keeps the
 * callback that the done tap runs.
 */
using System;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.NGUI.Pages;
using Assets.FenvilorLib.Unity3D.Settings;
using math.Scripts.Application;
using math.Scripts.Localizer;

namespace math.Scripts.Pages.Settings
{
	public class FindMatchSettings : SettingsBar
	{
		private TitleButton _titleButton;
		private RadioButtonGroup _radioButtonGroup;
		private DoneButton _doneBtn;

		
		public void OpenSettings(Action doneAction)
		{
			DoneAction = doneAction;
			OpenBar();
		}

		protected override void UpdateSettings()
		{
			_titleButton.Localizer.Init(_titleButton.Label, Category.Size);
			_radioButtonGroup.InitValue(AppOptions.FindMatchSize);
		}
	
		protected override void InitSettings()
		{
			_titleButton = SettingsHelper.AddControl<TitleButton>();
			_titleButton.UIButtonSimple.Click += delegate
			{
				if (!IsAnimate)
					EntryPointBase.NavigationController.GoBack();
			};
			_radioButtonGroup = SettingsHelper.AddControl<RadioButtonGroup>();
			_radioButtonGroup.RadiobuttonsLabels = new System.Collections.Generic.Dictionary<IComparable, string>
			{
				{ EnumFindMatchSize.Size3X2, "3 X 2"},
				{ EnumFindMatchSize.Size4X2, "4 X 2"},
				{ EnumFindMatchSize.Size4X3, "4 X 3"},
				{ EnumFindMatchSize.Size4X4, "4 X 4"},
				{ EnumFindMatchSize.Size5X4, "5 X 4"}
			};
			_doneBtn = SettingsHelper.AddControl<DoneButton>();
			_doneBtn.UIButtonSimple.Click += delegate
			{
				// While the bar animates, or outside the full version, a done tap changes nothing
				// and the bar stays open. In this handler the size is saved before the event is
				// logged.
				if (!IsAnimate && EntryPointBase.Current.IsFullVersion)
				{
					AppOptions.FindMatchSize = (EnumFindMatchSize)_radioButtonGroup.Value;
					FlurryAgent.Instance.logEvent("changed_preferences_in_MemoryActivity");
					EntryPointBase.NavigationController.GoBack();
					if (DoneAction != null)
						DoneAction();
				}
			};
		}
	}
}
