using System;
using NGUI.Scripts.UI;
using UnityEngine;

namespace math.Scripts.Pages.FindMatch
{
    /// <summary>
    /// A cloud of the memory game hiding a number; a tap calls back with the cloud and its number.
    /// </summary>
    public class Cloud : MonoBehaviour
    {
        public UILabel Label;
        public GameObject Lightning;
        public Cloud Pair;
        public bool Completed;
        private const float LightningSeconds = 0.5f;
        private int _number;
        private Action<Cloud, int> _clickAction;

        public void SetCloud(int number, Action<Cloud, int> clickAction)
        {
            _number = number;
            _clickAction = clickAction;
            Label.text = number.ToString();
            SetLabel(false);
        }

        public void SetLabel(bool visible)
        {
            Label.gameObject.SetActive(visible);
        }

        /// <summary>
        /// Shows the lightning; the cloud is destroyed once it has flashed.
        /// </summary>
        public void ShowLightning()
        {
            Lightning.SetActive(true);
            Destroy(gameObject, LightningSeconds);
        }

        /// <summary>
        /// A matched cloud that leaves the screen before its lightning ends goes at once.
        /// </summary>
        private void OnDisable()
        {
            if (Completed)
            {
                Destroy(gameObject);
            }
        }

        private void OnClick()
        {
            _clickAction(this, _number);
        }
    }
}
