using System;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Timer
{
	/// <summary>
	/// Raises Tick every Interval of frame time while enabled. Unless IsLooped it ticks once: it
	/// stops itself before raising Tick, so a handler may Begin it again.
	/// </summary>
	public class DispatcherTimer : MonoBehaviour
	{
		public TimeSpan Interval;
		public bool IsLooped;
		public bool DestroyOnDisable;
		public bool StopOnDisable;
		public event EventHandler Tick;
		private float _elapsed;

		public bool IsEnabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		public void Begin()
		{
			_elapsed = 0;
			enabled = true;
		}

		public void Stop()
		{
			enabled = false;
		}

		private void Update()
		{
			_elapsed += Time.deltaTime;
			if (_elapsed < Interval.TotalSeconds)
			{
				return;
			}
			_elapsed = 0;
			if (!IsLooped)
			{
				Stop();
			}
			if (Tick != null)
			{
				Tick(this, EventArgs.Empty);
			}
		}

		private void OnDisable()
		{
			if (StopOnDisable)
			{
				Stop();
			}
			if (DestroyOnDisable)
			{
				Destroy(this);
			}
		}
	}
}
