/*
 * Shared game loop for the pages where the player picks a number answer. Subclasses call one of
 * the Generate methods to set the static CorrectAnswer (and FormulaPart1 and FormulaPart2 for
 * formulas), then fill the answer buttons with UpdateAnswers or lay out counting items with
 * AddItems. SetNumbersEvents wires the answer clicks. A correct click raises Score, fills the
 * progress bar and uses a DispatcherTimer to schedule the next round, which calls the subclass's
 * InitGame. The ScoreToWin-th correct click resets Score and shows the reward instead. All the
 * Generate methods draw from the _selection pool, and ShowSettings empties it so the next counting
 * draw uses the new range.
 */
using System;
using System.Collections.Generic;
using Assets.FenvilorLib.Unity3D.Animations;
using Assets.FenvilorLib.Unity3D.NGUI.Pages;
using Assets.FenvilorLib.Unity3D.NGUI.ProgressTools;
using Assets.FenvilorLib.Unity3D.StandardClassesExtended;
using Assets.FenvilorLib.Unity3D.Timer;
using Boomlagoon.JSON;
using math.Scripts.Pages.FindSolution;
using math.Scripts.Pages.Settings;
using UnityEngine;


namespace math.Scripts.Pages
{
    public abstract class FindSolutionBase : MathGamesPageBase
    {
        /// <summary>
        /// Number of correct answers in one reward round; OnNavigatedToCompleted also uses it as
        /// the number of progress-bar items.
        /// </summary>
        protected int ScoreToWin = 5;
        public FindSolution.AnswerSet AnswerSet;
        /// <summary>
        /// Static, so one value is shared by every instance of every subclass; the answer handlers
        /// compare the clicked text against it.
        /// </summary>
        public static int CorrectAnswer;
        public Transform ItemsParent;
        public UIButtonLockable ButtonSettingsBar;
        public ProgressBar ProgressBar;
        protected int FormulaPart1;
        protected int FormulaPart2;
        protected List<Transform> Items;
        protected List<NGUI.Scripts.UI.UISprite> ItemsSprites;
        protected int Score;
        [SerializeField]
        protected FormulaSet FormulaSet;
        /// <summary>
        /// Base wait in seconds before the next round: halved to 0.5 s after an ordinary correct
        /// answer, and multiplied by 1.1 to give 1.1 s before the reward.
        /// </summary>
        private float _correctAnswerDelay = 1f;
        /// <summary>
        /// True from a winning answer until the follow-up action returned for that answer runs;
        /// while it is set, wrong answers play no sound.
        /// </summary>
        private bool _prizeShowing;
        /// <summary>
        /// Pool of candidate numbers. GenerateCountingAnswer keeps drawing from it across rounds
        /// and refills it only when it is missing or empty; the formula generators rebuild it on
        /// every call.
        /// </summary>
        private List<int> _selection;
        /// <summary>
        /// Blocks answer clicks while a correct answer is being handled. It is cleared when the
        /// next round starts, after a wrong answer, or on enable.
        /// </summary>
        private bool _answerAnimate;
        private const float ScreenBorderScaleWidth = 0.8f;
        private const int MaxItemsInLine = 10;
        private const float ScreenBorderScaleHeight = 0.25f;
        /// <summary>
        /// Multiplier on the scaled item height that sets the gap between the first and second rows
        /// in AddItems.
        /// </summary>
        private const float NewLineItemsOffsetCoef = 1.5f;
        /// <summary>
        /// Wrong-answer sounds are picked from incorrect1 to incorrect6, because the upper bound of
        /// the int Random.Range is exclusive.
        /// </summary>
        private const int IncorrectSoundsCount = 7;
        private DispatcherTimer _dispatcherTimer;

        /// <summary>
        /// Clears the click guard so a page that is re-enabled after a reward accepts answers
        /// again; the prize path itself leaves the guard set.
        /// </summary>
        private void OnEnable()
        {
            _answerAnimate = false;
            if (FormulaSet != null)
            {
                AnswerSet.ShowAnswers();
            }
        }

        public override void OnNavigatedTo(object arg)
        {
            base.OnNavigatedTo(arg);
            // The handler is removed again in OnNavigatedFromCompleted, so repeated visits do not
            // stack subscriptions.
            if (ButtonSettingsBar != null)
            {
                ButtonSettingsBar.Click += OnButtonSettingsBarOnClick;
            }
            // Starts at 0, so the first correct answer fills the first item of the bar.
            Score = 0;

        }

        public override void OnNavigatedToCompleted()
        {
            base.OnNavigatedToCompleted();
            // The bar is sized to ScoreToWin items, so each correct answer fills one of them.
            ProgressBar.ItemsCount = ScoreToWin;
            ProgressBar.DrawProgressItems();
        }

        private void OnButtonSettingsBarOnClick(object sender, EventArgs e)
        {
            ShowSettings();
        }

        public override void OnNavigatedFromCompleted()
        {
            base.OnNavigatedFromCompleted();
            Application.AppMediaPlayer.StopAllSounds();
            if (ButtonSettingsBar != null)
            {
                ButtonSettingsBar.Click -= OnButtonSettingsBarOnClick;
            }
            // Ends any coroutines this page started, so none keeps running after the page is left.
            StopAllCoroutines();
        }

        protected virtual void InitGame()
        {
        }

        /// <summary>
        /// Emptying _selection makes GenerateCountingAnswer rebuild its pool, which picks up any
        /// range changed in settings.
        /// </summary>
        protected virtual void ShowSettings()
        {
            _selection.Clear();
        }

        /// <summary>
        /// Attaches one click handler to each answer button; each call adds another handler, so
        /// call it once per set of buttons. The handler receives the button's text and returns
        /// either null or a follow-up action.
        /// </summary>
        protected void SetNumbersEvents()
        {
            foreach (AnswerController a in AnswerSet.Answers)
            {
                a.Click +=
                    (text) =>
                        {
                            // Ignores clicks while an earlier correct answer is still being
                            // processed.
                            if (_answerAnimate)
                            {
                                return null;
                            }
                            _answerAnimate = true;
                            // The answer is matched as text, so the button label must equal
                            // CorrectAnswer's decimal string exactly.
                            if (text == CorrectAnswer.ToString())
                            {
                                Score++;
                                // Random.Range(1, 11) picks one of correct1 to correct10.
                                Application.AppMediaPlayer.PlayLocalizedSound(String.Format("correct{0}", UnityEngine.Random.Range(1, 11)));
                                if (FormulaSet != null)
                                {
                                    FormulaSet.AnimateAnswer(CorrectAnswer);
                                    AnswerSet.HideAnswers();
                                }
                                // Fraction of the round completed; for example, Score 3 with
                                // ScoreToWin 5 fills 0.6 of the bar.
                                ProgressBar.FillProgress((float)Score / ScoreToWin, true);
                                if (Score != ScoreToWin)
                                {
                                    // Not yet the last point: the returned action schedules the
                                    // next round after half the base delay, which is 0.5 s.
                                    return () => DelayInit(false, _correctAnswerDelay / 2f);
                                }
                                // Reset before the reward so the next round begins from zero; with
                                // ScoreToWin 5 the bar fills on the fifth correct answer.
                                Score = 0;
                                // The reward timer starts here, not in the returned action.
                                // _prizeShowing stays true until the returned action clears it.
                                DelayInit(true, _correctAnswerDelay * 1.1f);
                                _prizeShowing = true;
                                return () => _prizeShowing = false;
                            }
                            // Wrong answer: play a sound unless a reward is pending, then release
                            // the guard at once so the player can try again.
                            if (!_prizeShowing)
                            {
                                Application.AppMediaPlayer.PlayLocalizedSound(String.Format("incorrect{0}", UnityEngine.Random.Range(1, IncorrectSoundsCount)));
                            }
                            _answerAnimate = false;
                            return null;

                        };
            }
        }

        /// <summary>
        /// Replaces any earlier timer component with a new one that fires after delay seconds. For
        /// an ordinary round, the tick builds the next question through the subclass's InitGame,
        /// reopens the answers and restores the 1 s base delay. For the reward, it calls ShowReward
        /// and then stops the timer.
        /// </summary>
        private void DelayInit(bool prize, float delay)
        {
            if (_dispatcherTimer != null)
            {
                // Destroying the previous timer component keeps its pending tick from firing
                // alongside the new one.
                Destroy(_dispatcherTimer);
            }
            _dispatcherTimer = gameObject.AddComponent<DispatcherTimer>();
            _dispatcherTimer.Interval = TimeSpan.FromSeconds(delay);
            _dispatcherTimer.Tick += (sender, args) =>
                {
                    if (!prize)
                    {
                        InitGame();
                        _answerAnimate = false;
                        if (FormulaSet != null)
                        {
                            AnswerSet.ShowAnswers();
                        }
                        _correctAnswerDelay = 1f;
                    }
                    else
                    {
                        ShowReward();
                        _dispatcherTimer.Stop();
                    }
                };
            _dispatcherTimer.Begin();
            _dispatcherTimer.DestroyOnDisable = true;
        }

        protected void UpdateAnswers()
        {
            // x is how many options sit below the correct one: at most 3 and never more than
            // CorrectAnswer, so the lowest option stays at or above 0 for a non-negative answer.
            // For example, CorrectAnswer 2 gives x in 0..2; with x = 1 the buttons read 1, 2, 3,
            // ... and the correct value sits in slot x.
            int x = UnityEngine.Random.Range(0, Mathf.Min(CorrectAnswer, 3) + 1);
            for (int i = 0; i < AnswerSet.Answers.Length; i++)
            {
                AnswerSet.Answers[i].Text.text = (CorrectAnswer - x + i).ToString();
            }
        }

        protected void GenerateCountingAnswer()
        {
            int from = 0, to = 1;
            // The free version is locked to the 1..5 range, and this line writes that range back
            // into the stored options.
            if (!EntryPoint.Current.IsFullVersion)
            {
                Application.AppOptions.CountningRange = EnumCountingRange.From1To5;
            }
            switch (Application.AppOptions.CountningRange)
            {
                case EnumCountingRange.From1To5:
                    from = 1;
                    to = 5;
                    break;
                case EnumCountingRange.From5To10:
                    from = 5;
                    to = MaxItemsInLine;
                    break;
                case EnumCountingRange.From1To10:
                    from = 1;
                    to = MaxItemsInLine;
                    break;
            }
            // The pool is rebuilt only when it is missing or empty: the values from..to inclusive,
            // shuffled. For example, From1To5 gives 1 to 5 in random order. Otherwise the existing
            // pool is drawn from again.
            if (_selection == null || _selection.Count == 0)
            {
                _selection = new List<int>();
                for (int i = from; i <= to; i++)
                {
                    _selection.Add(i);
                }
                _selection.Shuffle();
            }
            CorrectAnswer = _selection.Pop();
        }

        protected List<string> GenerateAdditionAnswer()
        {
            int from = 0, to = 1;
            if (!EntryPoint.Current.IsFullVersion)
            {
                Application.AppOptions.AdditionRange = EnumAdditionRange.From0To5;
            }
            switch (Application.AppOptions.AdditionRange)
            {
                case EnumAdditionRange.From0To5:
                    from = 0;
                    to = 6;
                    // Pool 0..5. Both operands below are taken from it without replacement, so
                    // they always differ.
                    GenerateRandomSelection(from, to, false);
                    break;
                case EnumAdditionRange.From0To10:
                    from = 0;
                    to = 11;
                    // Pool 0..10 with 10 added twice, so 10 + 10 = 20 is possible, while every
                    // other sum uses two different numbers.
                    GenerateRandomSelection(from, to, true);
                    break;
            }
            // Example: a shuffled pool starting 3, 0 gives FormulaPart1 3, FormulaPart2 0 and
            // CorrectAnswer 3.
            FormulaPart1 = GetRandomNumber();
            FormulaPart2 = GetRandomNumber();
            CorrectAnswer = FormulaPart1 + FormulaPart2;

            // The formula is returned as three display tokens: first operand, operator sign,
            // second operand.
            var ret = new List<string>();
            ret.Add(FormulaPart1.ToString());
            ret.Add("+");

            ret.Add(FormulaPart2.ToString());

            return ret;
        }

        protected List<string> GenerateSubstractionAnswer()
        {
            int from = 0, to = 1;
            switch (Application.AppOptions.SubtractionRange)
            {
                case EnumSubtractionRange.From0To5:
                    from = 0;
                    to = 6;
                    break;
                case EnumSubtractionRange.From0To10:
                    from = 0;
                    to = 11;
                    break;
                case EnumSubtractionRange.From0To20:
                    from = 0;
                    to = 21;
                    break;
            }
            // The pool runs from 1 up to one below the range top (1..5 for From0To5), so neither
            // operand is 0.
            GenerateRandomSelection(from + 1, to, false);
            FormulaPart1 = GetRandomNumber();
            FormulaPart2 = GetRandomNumber();
            // The operands are distinct, so after this arithmetic swap FormulaPart1 is strictly
            // larger and the answer is at least 1. Example: 2 and 5 become 5 and 2 (sum 7, then 7
            // - 2 = 5, then 7 - 5 = 2), giving 3.
            if (FormulaPart1 < FormulaPart2)
            {
                FormulaPart2 = FormulaPart1 + FormulaPart2;
                FormulaPart1 = FormulaPart2 - FormulaPart1;
                FormulaPart2 = FormulaPart2 - FormulaPart1;
            }
            CorrectAnswer = FormulaPart1 - FormulaPart2;

            var ret = new List<string>();
            ret.Add(FormulaPart1.ToString());
            ret.Add("-");

            ret.Add(FormulaPart2.ToString());

            return ret;
        }

        /// <summary>
        /// Builds a three-term exercise: a start value, then one term to add and one to subtract,
        /// in random order.
        /// </summary>
        protected List<string> GenerateAdvancedAnswer()
        {
            int from = 0, to = 1;
            switch (Application.AppOptions.AdvancedExerciseRange)
            {
                case EnumAdvancedExerciseRange.From0To5:
                    from = 0;
                    to = 6;
                    break;
                case EnumAdvancedExerciseRange.From0To10:
                    from = 0;
                    to = 11;
                    break;
                case EnumAdvancedExerciseRange.From0To15:
                    from = 0;
                    to = 16;
                    break;
                case EnumAdvancedExerciseRange.From0To20:
                    from = 0;
                    to = 21;
                    break;
                case EnumAdvancedExerciseRange.From0To50:
                    from = 0;
                    to = 51;
                    break;
                case EnumAdvancedExerciseRange.From0To100:
                    from = 0;
                    to = 101;
                    break;
            }
            // The start value lies in 1..to-2 because the int Range excludes its upper bound (1..4
            // for From0To5). This leaves room for one operand above it and one below it.
            int result = UnityEngine.Random.Range(from + 1, to - 1);
            int a;
            int b;
            string t1, t2;
            // Plus-first branch: a lies above result (up to to-1) and b below it (from 0). Example
            // with to 6: result 3, a 5, b 1 shows 3, +5, -1 and gives CorrectAnswer 7.
            if (UnityEngine.Random.Range(0, 2) == 1)
            {
                t1 = "+";
                t2 = "-";
                a = UnityEngine.Random.Range(result + 1, to);
                b = UnityEngine.Random.Range(from, result);
                CorrectAnswer = result + a - b;
            }
            else
            {
                // Minus-first branch: a lies below result and b above a (up to to-1). Example:
                // result 3, a 2, b 4 shows 3, -2, +4 and gives CorrectAnswer 5; since a < result,
                // the answer stays positive.
                t1 = "-";
                t2 = "+";
                a = UnityEngine.Random.Range(from, result);
                b = UnityEngine.Random.Range(a + 1, to);
                CorrectAnswer = result - a + b;
            }

            var ret = new List<string>();
            ret.Add(result.ToString());

            // The operator and operand are joined into one token, such as +5.
            ret.Add(t1 + a);

            ret.Add(t2 + b);

            return ret; 
        }

        /// <summary>
        /// Takes the first value of the already shuffled pool and removes it, so repeated calls
        /// return distinct entries; a missing or empty pool yields 0.
        /// </summary>
        private int GetRandomNumber()
        {
            if (_selection == null || _selection.Count == 0)
            {
                return 0;
            }
            int number = _selection[0];
            _selection.RemoveAt(0);
            return number;
        }

        /// <summary>
        /// Refills the shared pool with from (inclusive) to to (exclusive) and shuffles it. With
        /// doublingLast, the top value to - 1 is added a second time, since i equals to after the
        /// loop. Example: (0, 11, true) holds 0..10 plus a second 10.
        /// </summary>
        public void GenerateRandomSelection(int from, int to, bool doublingLast)
        {
            if (_selection != null)
            {
                _selection.Clear();
            }
            else
            {
                _selection = new List<int>();
            }
            var i = from;
            for (; i < to; i++)
            {
                _selection.Add(i);
            }
            if (doublingLast)
            {
                _selection.Add(i - 1);
            }
            _selection.Shuffle();
        }

        /// <summary>
        /// Destroys the game objects of the previous items before starting fresh lists, so Items
        /// and ItemsSprites stay index-aligned.
        /// </summary>
        protected void ClearItems()
        {
            if (Items != null)
            {
                foreach (var t in Items)
                {
                    Destroy(t.gameObject);
                }
            }
            Items = new List<Transform>();
            ItemsSprites = new List<NGUI.Scripts.UI.UISprite>();
        }

        /// <summary>
        /// Lays out itemsCount copies of prefab under ItemsParent, clearing earlier ones first.
        /// Each item is scaled to fit a cell 80% of the screen width divided by itemsCount wide and
        /// 20% of the screen height (0.25 × 0.8) tall. X positions start at the left screen edge
        /// plus offsetX and advance by offsetX per item. After the tenth item, a second row starts
        /// below.
        /// </summary>
        protected void AddItems(int itemsCount, GameObject prefab, float offsetX, bool oneLine)
        {
            ClearItems();
            int j = 0;

            float itemY;
            if (oneLine)
            {
                itemY = Screen.height / 10f;
            }
            else
            {
                // The multi-line start height shrinks as the count grows: 1 item gives
                // Screen.height / 10, and 11 items give 0. The final y is -itemY, so larger values
                // sit lower.
                itemY = ((-(itemsCount - 1) / 10f + 1) * Screen.height / 10f);
            }
            float bw = Screen.width * ScreenBorderScaleWidth;
            float bh = Screen.height * ScreenBorderScaleHeight;

            float sw = bw / itemsCount;
            float sh = bh * ScreenBorderScaleWidth;
            for (int i = 0; i < itemsCount; i++)
            {
                var item = Instantiate(prefab).transform;
                if (item != null)
                {
                    Items.Add(item);
                    ItemsSprites.Add(item.GetComponent<NGUI.Scripts.UI.UISprite>());
                    item.parent = ItemsParent;

                    // Uses the tighter of the width and height ratios, so the sprite keeps its
                    // aspect and fits both limits; for example, a 1000-wide screen with 10 items
                    // gives cells 80 pixels wide.
                    item.localScale = Vector2.one * Mathf.Min(sw / ItemsSprites[i].width, sh / ItemsSprites[i].height);
                    item.localPosition = new Vector3(-(float)Screen.width / 2 + offsetX + offsetX * j, -itemY, 0);
                    j++;
                    // After the tenth item is placed, reset the column and move itemY down by 1.5
                    // scaled item heights for the next row.
                    if (i == 9)
                    {
                        j = 0;
                        itemY += ItemsSprites[0].height * Items[i].localScale.x * NewLineItemsOffsetCoef;
                    }
                }
            }
        }
    }
}
