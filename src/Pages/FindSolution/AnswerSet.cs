using UnityEngine;

namespace math.Scripts.Pages.FindSolution
{
    /// <summary>
    /// The answers of an exercise; hidden answers keep their place but show no number.
    /// </summary>
    public class AnswerSet : MonoBehaviour
    {
        public AnswerController[] Answers;

        public void ShowAnswers()
        {
            SetTextsEnabled(true);
        }

        public void HideAnswers()
        {
            SetTextsEnabled(false);
        }

        private void SetTextsEnabled(bool enabled)
        {
            foreach (var answer in Answers)
            {
                answer.Text.enabled = enabled;
            }
        }
    }
}
