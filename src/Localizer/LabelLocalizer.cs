using NGUI.Scripts.UI;
using UnityEngine;

namespace math.Scripts.Localizer
{
	public enum Category
	{
		Numbers,
		Size,
		Balloons
	}

	/// <summary>
	/// Sets a label's text to the title of a settings category.
	/// </summary>
	public class LabelLocalizer : MonoBehaviour
	{
		public void Init(UILabel label, Category category)
		{
			label.text = category.ToString();
		}
	}
}
