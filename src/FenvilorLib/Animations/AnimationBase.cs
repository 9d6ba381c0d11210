using System;
using Assets.FenvilorLib.Unity3D.Animations.EasingFunction;

namespace Assets.FenvilorLib.Unity3D.Animations
{
	/// <summary>
	/// A value that runs from From to To over Duration, starting BeginTime after its storyboard
	/// begins; AutoReverse runs it back again, doubling its length.
	/// </summary>
	public abstract class AnimationBase
	{
		public TimeSpan Duration;
		public TimeSpan BeginTime;
		public bool AutoReverse;
		public EasingFunctionBase EasingFunction;
		public event Action<object> Tick;
		internal bool Ended;

		/// <summary>
		/// Ticks the value at the storyboard's time, in seconds; true once the animation has ended.
		/// </summary>
		internal bool Seek(float time)
		{
			var local = time - (float)BeginTime.TotalSeconds;
			var duration = (float)Duration.TotalSeconds;
			if (local < 0 || Ended)
			{
				return Ended;
			}
			var progress = Math.Min(local / duration, AutoReverse ? 2 : 1);
			if (progress > 1)
			{
				progress = 2 - progress;
			}
			if (EasingFunction != null)
			{
				progress = EasingFunction.Ease(progress);
			}
			if (Tick != null)
			{
				Tick(GetValue(progress));
			}
			Ended = local >= duration * (AutoReverse ? 2 : 1);
			return Ended;
		}

		protected abstract object GetValue(float progress);
	}
}
