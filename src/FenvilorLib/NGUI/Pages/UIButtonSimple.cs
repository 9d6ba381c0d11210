using Assets.FenvilorLib.Unity3D.Pages;

namespace Assets.FenvilorLib.Unity3D.NGUI.Pages
{
	/// <summary>
	/// A plain button.
	/// </summary>
	public class UIButtonSimple : UIButtonSimpleBase
	{
	}
}
