/*
 * Addition page: a new sum is made and the answers are refreshed on each opening and from the
 * settings.
 */
using math.Scripts.Pages.Settings;

namespace math.Scripts.Pages
{
    /// <summary>
    /// Addition: a + b = ?
    /// </summary>
    public class AdditionPage : FindSolutionBase
    {
        public AdditionSettings AdditionSettings;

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
            FormulaSet.SetFormula(GenerateAdditionAnswer());
            UpdateAnswers();
        }

        protected override void ShowSettings()
        {
            base.ShowSettings();
            // InitGame goes to the settings as their action, so they can start a new exercise.
            AdditionSettings.OpenSettings(InitGame);
            PopUps.Add(AdditionSettings);
        }
    }
}
