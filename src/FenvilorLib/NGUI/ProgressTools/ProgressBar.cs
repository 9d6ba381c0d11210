using System;
using System.Collections.Generic;
using Assets.FenvilorLib.Unity3D.Animations;
using Assets.FenvilorLib.Unity3D.StandardClassesExtended;
using NGUI.Scripts.UI;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.NGUI.ProgressTools
{
	/// <summary>
	/// A row of ItemsCount items filled by a share of the whole; an item may be filled in part. A
	/// new fill or a redraw ends the fill in progress.
	/// </summary>
	public class ProgressBar : MonoBehaviour
	{
		public int ItemsCount;
		public UISprite ItemPrefab;
		public float ItemsOffset = 60;
		private readonly List<UISprite> _items = new List<UISprite>();
		private float _filledItems;
		private Storyboard _storyboard;

		public void DrawProgressItems()
		{
			Destroy(_storyboard);
			foreach (var item in _items)
			{
				Destroy(item.gameObject);
			}
			_items.Clear();
			for (int i = 0; i < ItemsCount; i++)
			{
				var item = gameObject.AddChildByComponent(ItemPrefab, true);
				item.transform.localPosition = new Vector3(i * ItemsOffset, 0, 0);
				_items.Add(item);
			}
			SetFilledItems(0);
		}

		/// <summary>
		/// Fills share x ItemsCount items, share being 0 to 1; with animate the fill is tweened.
		/// </summary>
		public void FillProgress(float share, bool animate)
		{
			if (!animate)
			{
				SetFilledItems(share * ItemsCount);
				return;
			}
			var animation = new DoubleAnimation { From = _filledItems, To = share * ItemsCount, Duration = TimeSpan.FromSeconds(0.4) };
			animation.Tick += value => SetFilledItems((float)value);
			Destroy(_storyboard);
			_storyboard = gameObject.AddComponent<Storyboard>();
			_storyboard.Children.Add(animation);
			_storyboard.Begin();
		}

		private void SetFilledItems(float filledItems)
		{
			_filledItems = filledItems;
			for (int i = 0; i < _items.Count; i++)
			{
				_items[i].fillAmount = Math.Max(0, Math.Min(1, filledItems - i));
			}
		}
	}
}
