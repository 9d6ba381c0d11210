/*
 * A settings bar for the max and min number pages. It holds two settings: a compare-range radio
 * group and a balloon count picked with a three-button control built from
 * TripleButtonSimplePrefab. OpenSettings records the game type so the done tap can log the
 * matching analytics event. A done tap works only in the full version and not during animation. It
 * saves both values, navigates back and runs the callback.
 */
using System;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.NGUI.Pages;
using Assets.FenvilorLib.Unity3D.Settings;
using Assets.FenvilorLib.Unity3D.Settings.ControlInit;
using math.Scripts.Application;
using math.Scripts.Localizer;
using UnityEngine;

namespace math.Scripts.Pages.Settings
{
	public class FindMaxMinSettings : SettingsBar
	{
		public GameObject TripleButtonSimplePrefab;

		private EnumCountBalloons _enumCountBalloons;
		private FindMaxMinPage.GameType _gameType;
		private TitleButton _titleButton;
		private SettingsLabel _balloonsLabel;
		private RadioButtonGroup _radioButtonGroup;
		private DoneButton _doneBtn;
		private SettingsTripleButtonSimple _tripleButton;

		public void OpenSettings(FindMaxMinPage.GameType gameType, Action doneAction)
		{
			DoneAction = doneAction;
			_gameType = gameType;
			OpenBar();
		}

		protected override void UpdateSettings()
		{
			_titleButton.Localizer.Init(_titleButton.Label, Category.Numbers);
			_balloonsLabel.Localizer.Init(_balloonsLabel.Label, Category.Balloons);

			_radioButtonGroup.InitValue(AppOptions.CompareRange);
			// The pending balloon count is reloaded from AppOptions each time the bar opens. So a
			// choice left unsaved, for example when the bar was closed through the title, is
			// dropped.
			_enumCountBalloons = AppOptions.CountBalloons;
			_tripleButton.CheckTripleButton(_enumCountBalloons);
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
				{ EnumCompareRange.From1To10, "1 - 10"},
				{ EnumCompareRange.From1To20, "1 - 20"},
				{ EnumCompareRange.From1To50, "1 - 50"},
				{ EnumCompareRange.From1To99, "1 - 99"}
			};

			_balloonsLabel = SettingsHelper.AddControl<SettingsLabel>();

			AddTripleButtons();

			_doneBtn = SettingsHelper.AddControl<DoneButton>();
			_doneBtn.UIButtonSimple.Click += delegate
			{
				if (!IsAnimate && EntryPointBase.Current.IsFullVersion)
				{
					AppOptions.CompareRange = (EnumCompareRange)_radioButtonGroup.Value;
					AppOptions.CountBalloons = _enumCountBalloons;
					// The Max game type logs the ChooseMaxNumber event, and any other type logs
					// the ChooseMinNumber event.
					FlurryAgent.Instance.logEvent((_gameType == FindMaxMinPage.GameType.Max)? "changed_preferences_in_ChooseMaxNumberActivity" : "changed_preferences_in_ChooseMinNumberActivity");
					EntryPointBase.NavigationController.GoBack();
					if (DoneAction != null)
						DoneAction();
				}
			};

		}

		private void AddTripleButtons()
		{
			// The prefab is registered under the control's type before AddControl asks for that
			// type.
			SettingsHelper._prefabsDictionary.Add(typeof(SettingsTripleButtonSimple), TripleButtonSimplePrefab);
			_tripleButton = SettingsHelper.AddControl<SettingsTripleButtonSimple>();
			_enumCountBalloons = AppOptions.CountBalloons;
			// Buttons 0, 1 and 2 map to 2, 3 and 4 balloons. A tap only updates the pending value
			// and the checked button. AppOptions is written only by the done tap.
			_tripleButton.ButtonSimple[0].Click += delegate
			{
				_enumCountBalloons = EnumCountBalloons.Balloons2;
				_tripleButton.CheckTripleButton(_enumCountBalloons);
			};
			_tripleButton.ButtonSimple[1].Click += delegate
			{
				_enumCountBalloons = EnumCountBalloons.Balloons3;
				_tripleButton.CheckTripleButton(_enumCountBalloons);
			};
			_tripleButton.ButtonSimple[2].Click += delegate
			{
				_enumCountBalloons = EnumCountBalloons.Balloons4;
				_tripleButton.CheckTripleButton(_enumCountBalloons);
			};
		}
	}
}
