namespace math.Scripts.Pages
{
    /// <summary>
    /// Advanced exercise: r + a - b = ? or r - a + b = ?
    /// </summary>
    public class AdvancedExercisePage : FindSolutionBase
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
            FormulaSet.SetFormula(GenerateAdvancedAnswer());
            UpdateAnswers();
        }
    }
}
