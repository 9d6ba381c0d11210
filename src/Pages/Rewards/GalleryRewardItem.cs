using System;
using NGUI.Scripts.UI;
using UnityEngine;

namespace math.Scripts.Pages.Rewards
{
	/// <summary>
	/// A reward in the gallery: blocked (grey, locked, a tap calls back), enabled (a tap calls back)
	/// or disabled (grey, a tap does nothing). The callback gets the reward's name.
	/// </summary>
	public class GalleryRewardItem : MonoBehaviour
	{
		public string RewardName;
		public UITexture Texture;
		public GameObject LockedObject;
		private Action<string> _clickAction;

		public void SetBlocked(Action<string> clickAction, Material grayScaleMaterial)
		{
			Set(clickAction, grayScaleMaterial, true);
		}

		public void SetEnabled(Action<string> clickAction)
		{
			Set(clickAction, null, false);
		}

		public void SetDisabled(Material grayScaleMaterial)
		{
			Set(null, grayScaleMaterial, false);
		}

		private void Set(Action<string> clickAction, Material material, bool locked)
		{
			_clickAction = clickAction;
			Texture.material = material;
			LockedObject.SetActive(locked);
		}

		private void OnClick()
		{
			if (_clickAction != null)
			{
				_clickAction(RewardName);
			}
		}
	}
}
