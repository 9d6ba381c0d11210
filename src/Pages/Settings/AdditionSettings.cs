/*
 * A settings bar for the addition range. InitSettings builds a title, a two-choice radio group and
 * a done button through SettingsHelper. UpdateSettings relabels the title and selects the stored
 * AppOptions.AdditionRange. A done tap does nothing while the bar animates or outside the full
 * version. Otherwise it logs an analytics event, saves the range, navigates back and runs the
 * callback given to OpenSettings.
 */
using System;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.Settings;
using math.Scripts.Application;
using math.Scripts.Localizer;
using UnityEngine;

namespace math.Scripts.Pages.Settings
{
	public class AdditionSettings : SettingsBar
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
			_titleButton.Localizer.Init(_titleButton.Label, Category.Numbers);
			_radioButtonGroup.InitValue(AppOptions.AdditionRange);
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
				{ EnumAdditionRange.From0To5, "0 - 5"},
				{ EnumAdditionRange.From0To10, "0 - 10"}
			};

			_doneBtn = SettingsHelper.AddControl<DoneButton>();
			_doneBtn.UIButtonSimple.Click += delegate
			{
				if (!IsAnimate && EntryPointBase.Current.IsFullVersion)
				{
					FlurryAgent.Instance.logEvent("changed_preferences_in_AdditionActivity");
					// The radio group returns the selection as a value that is cast back to the
					// EnumAdditionRange keys the group was built from.
					AppOptions.AdditionRange = (EnumAdditionRange)_radioButtonGroup.Value;
					EntryPointBase.NavigationController.GoBack();
					if (DoneAction != null)
						DoneAction();
				}
			};
		}
	}
}
