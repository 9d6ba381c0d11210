// Stand-in for the cross-promotion service: there are no promotions to show.
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Application
{
	/// <summary>
	/// Cross-promotion popups.
	/// </summary>
	public class PromoNotifyManager
	{
		public void ShowPopUps()
		{
			Debug.Log("promo: no promotions");
		}
	}
}
