/*
 * Subtraction page: a new difference is made and the answers are refreshed each time the page
 * opens.
 */
namespace math.Scripts.Pages
{
    /// <summary>
    /// Subtraction: a - b = ?, never below zero
    /// </summary>
    public class SubtractionPage : FindSolutionBase
    {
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
            FormulaSet.SetFormula(GenerateSubstractionAnswer());
            UpdateAnswers();
        }
    }
}
