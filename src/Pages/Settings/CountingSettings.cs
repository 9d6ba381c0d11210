using System;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.NGUI.Pages;
using Assets.FenvilorLib.Unity3D.Settings;
using math.Scripts.Application;
using math.Scripts.Localizer;
using NGUI.Scripts.UI;

namespace math.Scripts.Pages.Settings
{
	/// <summary>
	/// Settings bar for the counting range. The new value is saved only in the full version.
	/// </summary>
	public class CountingSettings : SettingsBar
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
			_radioButtonGroup.InitValue(AppOptions.CountningRange);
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
				{ EnumCountingRange.From1To5, "1 - 5"},
				{ EnumCountingRange.From5To10, "5 - 10"},
				{ EnumCountingRange.From1To10, "1 - 10"}
			};

			_doneBtn = SettingsHelper.AddControl<DoneButton>();
			_doneBtn.UIButtonSimple.Click += delegate
			{
				// Changes are saved only in the full version and only when no open or close
				// animation is running.
				if (!IsAnimate && EntryPointBase.Current.IsFullVersion)
				{
					FlurryAgent.Instance.logEvent("changed_preferences_in_CountingActivity");
					AppOptions.CountningRange = (EnumCountingRange)_radioButtonGroup.Value;
					EntryPointBase.NavigationController.GoBack();
					if (DoneAction != null)
						DoneAction();
				}
			};
		}
	}

	/// <summary>
	/// Done button control made by SettingsHelper; the settings bars in this namespace use it too.
	/// </summary>
	class DoneButton : SettingsControlBase<object>
	{
		public UISprite Sprite;
		public UIButtonSimple UIButtonSimple;
	}

	/// <summary>
	/// A settings bar's title: a button whose label names the setting; a tap closes the bar.
	/// </summary>
	public class TitleButton : SettingsControlBase<object>
	{
		public UIButtonSimple UIButtonSimple;
		public LabelLocalizer Localizer;
		public UILabel Label;
	}

	/// <summary>
	/// A caption between a settings bar's controls.
	/// </summary>
	public class SettingsLabel : SettingsControlBase<object>
	{
		public LabelLocalizer Localizer;
		public UILabel Label;
	}
}
