/*
 * Repeats a hint with a DispatcherTimer added to the given game object. The first tick waits the
 * first interval. Each allowed tick then calls the hint action and restarts the timer for the
 * regular interval plus the length the action returns. Every start resets the tick count to zero.
 */
using System;
using Assets.FenvilorLib.Unity3D.Timer;
using UnityEngine;

namespace math.Scripts
{
	public class RepeatHint
	{
		private TimeSpan _firstInterval;
		private TimeSpan _regularInterval;
		private Func<TimeSpan> _actionWithLength;
		private DispatcherTimer _dt;
		private readonly int _maxRepeatCount;
		private int _currentRepeatCount;

		public RepeatHint(GameObject parentGo, TimeSpan firstInterval, TimeSpan regularInterval,
			int maxRepeatCount, Func<TimeSpan> actionWithLength)
		{
			_firstInterval = firstInterval;
			_regularInterval = regularInterval;
			_maxRepeatCount = maxRepeatCount;
			_actionWithLength = actionWithLength;
			_dt = parentGo.AddComponent<DispatcherTimer>();
			_dt.IsEnabled = true;
			_dt.Interval = firstInterval;
			_dt.DestroyOnDisable = true;
			_dt.StopOnDisable = true;
			_dt.Tick += delegate
			{
				_currentRepeatCount++;
				// With a maxRepeatCount of 2, ticks 1 and 2 run the action and tick 3 stops the
				// timer. So each start runs the action at most maxRepeatCount times.
				if (_currentRepeatCount > _maxRepeatCount)
				{
					_dt.Stop();
					_dt.IsLooped = false;
				}
				else
				{
					_dt.Interval = _regularInterval + _actionWithLength();
					_dt.Stop();
					_dt.Begin();
					_dt.IsLooped = true;
				}
			};
		}

		public void Start()
		{
			StartWithFirstInterval(_firstInterval);
		}

		public void StartWithFirstInterval(TimeSpan firstInterval)
		{
			_dt.Interval = firstInterval;
			_currentRepeatCount = 0;
			_dt.Begin();
		}
		public void Stop()
		{
			_dt.Stop();
		}
	}
}
