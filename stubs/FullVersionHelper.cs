// Stand-in for the app-store purchase service: it answers unpaid. Only a test's own call sets
// IsFullVersion; nothing in src/ or example/ does.
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.FullVersionHelper
{
	/// <summary>
	/// Store access: whether the full version is bought, and the purchase itself.
	/// </summary>
	public class FullVersionHelperComponentBase : MonoBehaviour
	{
		public enum PageForAioPopup
		{
			CurrentPage
		}

		public bool IsFullVersion;

		public void Buy(bool restore, PageForAioPopup page)
		{
			Debug.Log("store: the purchase did not go through");
		}
	}
}
