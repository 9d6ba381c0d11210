using Assets.FenvilorLib.Unity3D.Pages;

namespace Assets.FenvilorLib.Unity3D.NGUI.Pages
{
	/// <summary>
	/// A button that a page may lock.
	/// </summary>
	public class UIButtonLockable : UIButtonSimpleBase
	{
	}
}
