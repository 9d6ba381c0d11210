namespace math.Scripts.Pages
{
    /// <summary>
    /// Balloon game: find the largest or the smallest number.
    /// </summary>
    public class FindMaxMinPage : FindSolutionBase
    {
        public enum GameType
        {
            Max,
            Min
        }
    }
}
