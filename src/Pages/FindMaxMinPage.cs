using System;
using System.Linq;
using Assets.FenvilorLib.Unity3D.StandardClassesExtended;
using math.Scripts.Pages.Settings;

namespace math.Scripts.Pages
{
    /// <summary>
    /// Balloon game: two to four balloons with different numbers in the compare range; the answer is
    /// the largest or the smallest. The spoken task is repeated while the page is open.
    /// </summary>
    public class FindMaxMinPage : FindSolutionBase
    {
        public enum GameType
        {
            Max,
            Min
        }

        public FindMaxMinSettings FindMaxMinSettings;
        private const int HintRepeatCount = 3;
        private static readonly TimeSpan HintInterval = TimeSpan.FromSeconds(5);
        /// <summary>
        /// The largest number of each EnumCompareRange, by its index.
        /// </summary>
        private static readonly int[] RangeMaximums = { 10, 20, 50, 99 };
        private GameType _gameType;

        protected override void Awake()
        {
            base.Awake();
            SetNumbersEvents();
        }

        public override void OnNavigatedTo(object arg)
        {
            base.OnNavigatedTo(arg);
            // Back brings no argument, so the game type is kept.
            if (arg != null)
            {
                _gameType = (GameType)arg;
            }
            InitGame();
            new RepeatHint(gameObject, TimeSpan.Zero, HintInterval, HintRepeatCount,
                           () => Application.AppMediaPlayer.PlayLocalizedSound(_gameType == GameType.Max ? "findmax" : "findmin")).Start();
        }

        protected override void InitGame()
        {
            var numbers = Enumerable.Range(1, RangeMaximums[(int)Application.AppOptions.CompareRange]).ToList();
            CollectionsExtended.Shuffle(numbers);
            numbers = numbers.GetRange(0, (int)Application.AppOptions.CountBalloons + 2);
            for (int i = 0; i < AnswerSet.Answers.Length; i++)
            {
                AnswerSet.Answers[i].gameObject.SetActive(i < numbers.Count);
                if (i < numbers.Count)
                {
                    AnswerSet.Answers[i].Text.text = numbers[i].ToString();
                }
            }
            CorrectAnswer = _gameType == GameType.Max ? numbers.Max() : numbers.Min();
        }

        protected override void ShowSettings()
        {
            FindMaxMinSettings.OpenSettings(_gameType, InitGame);
            PopUps.Add(FindMaxMinSettings);
        }
    }
}
