/*
 * Activity menu that marks finished activities with check marks and sends the Max and Min buttons
 * to the same min/max game page, each with a different GameType. On each visit all marks are
 * hidden. Once navigation completes, SetCheckMarks shows one mark per recorded activity index. If
 * the page was entered with a true argument, it also plays a sound and pulses the marks for
 * indices it had not recorded before. The already-seen indices are kept in _openedActs for the
 * life of the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.FenvilorLib.Unity3D.Animations;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.NGUI.Pages;
using math.Scripts.Pages.Settings;
using UnityEngine;

namespace math.Scripts.Pages
{
    public class GameMenuPage : PageBase
    {
        public UIButtonSimple MaxButton;
        public UIButtonSimple MinButton;
        public GameObject HomeButton;
        public PageBase MinMaxPage;
        public GameObject[] CheckMarks;

        /// <summary>
        /// Set only when the page is navigated to with a boolean true argument and cleared on
        /// leaving, so the animation applies to that visit alone.
        /// </summary>
        private bool _needToAnimateActivity;
        private List<int> _openedActs;

        public override void OnNavigatedTo(object arg)
        {
            base.OnNavigatedTo(arg);
            if (arg != null && (bool)arg)
            {
                _needToAnimateActivity = true;
            }
            // Marks start hidden on each visit; SetCheckMarks turns the earned ones back on.
            foreach (var item in CheckMarks)
            {
                if (item.activeInHierarchy)
                {
                    item.SetActive(false);
                }
            }
            FlurryAgent.Instance.logEvent("GameMenuActivity");
        }

        public override void OnNavigatedToCompleted()
        {
            base.OnNavigatedToCompleted();
            EntryPointBase.Current.PromoNotifyManager.ShowPopUps();
            SetCheckMarks();
        }

        public override void OnNavigatedFrom()
        {
            base.OnNavigatedFrom();
            _needToAnimateActivity = false;
        }

        protected override void Start()
        {
            base.Start();
            if (((EntryPoint) EntryPoint.Current).LeapFrog)
            {
                HomeButton.SetActive(false);
            }
            MaxButton.Click += (sender, args) => EntryPointBase.NavigationController.NavitageTo(MinMaxPage,
                                                                                                FindMaxMinPage.GameType.
                                                                                                    Max);
            MinButton.Click += (sender, args) => EntryPointBase.NavigationController.NavitageTo(MinMaxPage,
                                                                                                FindMaxMinPage.GameType.
                                                                                                    Min);
        }

        /// <summary>
        /// The first entry of the reward list is dropped and negative entries are ignored; each
        /// remaining value is an index into CheckMarks.
        /// </summary>
        private void SetCheckMarks()
        {
            var acts = Application.AppOptions.GetCurrentRewardActivity();
            if (acts == null)
            {
                return;
            }
            acts.RemoveAt(0);
            acts.RemoveAll(i => i < 0);
            for (int t = 0; t < CheckMarks.Length; t++)
            {
                if(!acts.Contains(t))
                {
                    continue;
                }
                CheckMarks[t].SetActive(true);
            }
            // First call: remember the current indices without animating, even if the animate flag
            // is set.
            if (_openedActs == null)
            {
                _openedActs = new List<int>();
                _openedActs.AddRange(acts);
            }
            else
            {
                // If any remembered index has disappeared, the record is reset, so every current
                // index counts as new. Example: remembered {0, 2} with current {1} clears the
                // record and treats 1 as new; remembered {0, 2} with current {0, 2, 3} keeps the
                // record and only 3 is new.
                var newAchActs = _openedActs.Except(acts).ToList();
                if (newAchActs.Count > 0)
                {
                    _openedActs.Clear();
                }

                newAchActs = acts.Except(_openedActs).ToList();
                if (_needToAnimateActivity && newAchActs.Count() > 0)
                {
                    Application.AppMediaPlayer.PlaySoundEffect("AchievementCompleted", true);
                }
                foreach (int newAchAct in
                    newAchActs.Where(index => index >= 0))
                {
                    AnimateObject(CheckMarks[newAchAct]);
                    _openedActs.Add(newAchAct);
                }
            }
        }

        /// <summary>
        /// Pulses a mark from scale 1 to 1.4 and back (AutoReverse) over a 0.5-second duration with
        /// quartic ease-in. Each call adds a new Storyboard component to this page's object.
        /// </summary>
        private void AnimateObject(GameObject target)
        {
            var animation = new Vector3Animation()
                                {
                                    From = Vector3.one,
                                    To = new Vector3(1.4f, 1.4f, 1.4f),
                                    AutoReverse = true,
                                    Duration = TimeSpan.FromSeconds(0.5),
                                    EasingFunction = new Assets.FenvilorLib.Unity3D.Animations.EasingFunction.QuarticEase
                                                         {
                                                             EasingMode = Assets.
                                                             FenvilorLib.Unity3D.Animations.EasingFunction.
                                                             EasingMode.
                                                             EaseIn
                                                         }
                                };
            animation.Tick += value => target.transform.localScale = (Vector3) value;
            var storyboard = gameObject.AddComponent<Storyboard>();
            storyboard.Children.Add(animation);
            storyboard.Begin();
        }
    }
}
