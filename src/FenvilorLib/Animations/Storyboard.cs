using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Animations
{
	/// <summary>
	/// Runs its child animations on frame time from Begin; Completed is raised once all have ended.
	/// </summary>
	public class Storyboard : MonoBehaviour
	{
		public List<AnimationBase> Children = new List<AnimationBase>();
		public event EventHandler Completed;
		private float _time;
		private bool _running;

		public void Begin()
		{
			_time = 0;
			_running = true;
			Seek();
		}

		private void Update()
		{
			if (_running)
			{
				_time += Time.deltaTime;
				Seek();
			}
		}

		private void Seek()
		{
			var ended = true;
			foreach (var child in Children)
			{
				ended &= child.Seek(_time);
			}
			if (ended)
			{
				_running = false;
				if (Completed != null)
				{
					Completed(this, EventArgs.Empty);
				}
			}
		}
	}
}
