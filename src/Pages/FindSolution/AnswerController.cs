using System;
using Assets.FenvilorLib.Unity3D.Animations;
using NGUI.Scripts.UI;
using UnityEngine;

namespace math.Scripts.Pages.FindSolution
{
    /// <summary>
    /// One answer: a tap raises Click with its text, and an action that the handler returns runs
    /// after a short pulse of the answer.
    /// </summary>
    public class AnswerController : MonoBehaviour
    {
        public UILabel Text;
        public event Func<string, Action> Click;
        private const float PulseScale = 1.3f;

        private void OnClick()
        {
            var finishAction = Click(Text.text);
            if (finishAction == null)
            {
                return;
            }
            var pulse = new DoubleAnimation
                            {
                                From = 1,
                                To = PulseScale,
                                AutoReverse = true,
                                Duration = TimeSpan.FromSeconds(0.2)
                            };
            pulse.Tick += value => transform.localScale = Vector2.one * (float)value;
            var storyboard = gameObject.AddComponent<Storyboard>();
            storyboard.Children.Add(pulse);
            storyboard.Completed += delegate { finishAction(); };
            storyboard.Begin();
        }
    }
}
