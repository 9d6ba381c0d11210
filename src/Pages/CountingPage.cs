/*
 * Counting page: on each opening a number is chosen, that many items are laid out across the
 * screen, and the answers are refreshed.
 */
using math.Scripts.Pages.Settings;
using UnityEngine;

namespace math.Scripts.Pages
{
    /// <summary>
    /// Counting: count the items and choose their number.
    /// </summary>
    public class CountingPage : FindSolutionBase
    {
        public GameObject ItemPrefab;
        public CountingSettings CountingSettings;

        protected override void Awake()
        {
            base.Awake();
            SetNumbersEvents();
        }

        public override void OnNavigatedTo(object arg)
        {
            base.OnNavigatedTo(arg);
            InitGame();
        }

        protected override void InitGame()
        {
            // This must come first, since the next line reads CorrectAnswer.
            GenerateCountingAnswer();
            // The spacing splits the screen into CorrectAnswer + 1 parts, so 800 pixels and 3
            // items give 200. The float cast keeps the division from rounding down.
            AddItems(CorrectAnswer, ItemPrefab, (float)Screen.width / (CorrectAnswer + 1), true);
            UpdateAnswers();
        }

        protected override void ShowSettings()
        {
            base.ShowSettings();
            CountingSettings.OpenSettings(InitGame);
            PopUps.Add(CountingSettings);
        }
    }
}
