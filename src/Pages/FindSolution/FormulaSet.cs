using System.Collections.Generic;
using NGUI.Scripts.UI;
using UnityEngine;

namespace math.Scripts.Pages.FindSolution
{
    /// <summary>
    /// The exercise's formula: its parts, then "?" until the answer is shown.
    /// </summary>
    public class FormulaSet : MonoBehaviour
    {
        public UILabel[] Parts;
        public UILabel Answer;

        public void SetFormula(List<string> parts)
        {
            for (int i = 0; i < Parts.Length; i++)
            {
                Parts[i].text = parts[i];
            }
            Answer.text = "?";
        }

        public void AnimateAnswer(int answer)
        {
            Answer.text = answer.ToString();
        }
    }
}
