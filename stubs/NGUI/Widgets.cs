// Stand-in for NGUI's widgets (a Unity UI library): they hold their values, and the start (example/)
// prints them when it shows the screen.
using UnityEngine;

namespace NGUI.Scripts.UI
{
	/// <summary>
	/// Something drawn on screen.
	/// </summary>
	public class UIWidget : MonoBehaviour
	{
		public int width;
		public int height;
		public Color color;
		public Material material;
	}

	/// <summary>
	/// A sprite, filled in part by fillAmount.
	/// </summary>
	public class UISprite : UIWidget
	{
		public float fillAmount = 1;
	}

	/// <summary>
	/// A texture on screen.
	/// </summary>
	public class UITexture : UIWidget
	{
		public Texture mainTexture;
	}

	/// <summary>
	/// A text label.
	/// </summary>
	public class UILabel : UIWidget
	{
		public string text;
	}
}
