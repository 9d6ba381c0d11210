/*
 * Base for the game pages that hand out rewards. ShowReward records this page's ActivityIndex in
 * the reward options and starts a one-second coroutine delay. After the delay it opens the puzzle
 * assembly page, or the puzzle selection page when the reward progress is complete.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.NGUI.Pages;
using math.Scripts.Pages.Rewards;
using math.Scripts.Pages.Settings;
using UnityEngine;

namespace math.Scripts.Pages
{
    public class MathGamesPageBase : PageBase
    {
        public PuzzleAssemblyPage PuzzleAssemblyPage;
        public PuzzleSelectionPage PuzzleSelectionPage;
        public int ActivityIndex;
        private const float DelayForReward = 1f;

        protected void ShowReward()
        {
            StartCoroutine(DelayedAction());
            var acts = Application.AppOptions.GetCurrentRewardActivity();
            // The first entry is dropped before the lookup, as the menu page also does, and the
            // index is stored only if it is not already present.
            acts.RemoveAt(0);

            if (!acts.Contains(ActivityIndex))
            {
                Application.AppOptions.SetCurrentRewardActivity(ActivityIndex, false);
            }
        }

        private IEnumerator DelayedAction()
        {
            yield return new WaitForSeconds(DelayForReward);

            bool isComplete = PuzzleAssemblyPage.LoadCurrentRewardProgress();
            if (isComplete)
            {
                System.Action returnToNewAssembledPicture = () => EntryPointBase.NavigationController.NavitageTo(PuzzleAssemblyPage);
                EntryPointBase.NavigationController.NavitageTo(PuzzleSelectionPage, returnToNewAssembledPicture);
                // Removes the page entry just below the current one and moves the index back by
                // one, so the list and the index stay consistent.
                NavigationControllerBase.Pages.RemoveAt(NavigationControllerBase.CurrentPageIndex - 1);
                NavigationControllerBase.CurrentPageIndex--;
            }
            else
            {
                EntryPointBase.NavigationController.NavitageTo(PuzzleAssemblyPage);
            }
        }
    }
}
