using System;

namespace Assets.FenvilorLib.Unity3D.Animations.EasingFunction
{
	public enum EasingMode
	{
		EaseIn
	}

	/// <summary>
	/// Shapes an animation's progress, 0 to 1.
	/// </summary>
	public abstract class EasingFunctionBase
	{
		public EasingMode EasingMode;

		public abstract float Ease(float progress);
	}

	/// <summary>
	/// Starts slowly: progress to the fourth power.
	/// </summary>
	public class QuarticEase : EasingFunctionBase
	{
		public override float Ease(float progress)
		{
			return progress * progress * progress * progress;
		}
	}

	/// <summary>
	/// Pulls back a little before it moves.
	/// </summary>
	public class BackEase : EasingFunctionBase
	{
		public override float Ease(float progress)
		{
			return progress * progress * progress - progress * (float)Math.Sin(progress * Math.PI);
		}
	}
}
