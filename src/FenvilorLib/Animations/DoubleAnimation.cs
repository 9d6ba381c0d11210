namespace Assets.FenvilorLib.Unity3D.Animations
{
	/// <summary>
	/// Animates a number; ticks a boxed float.
	/// </summary>
	public class DoubleAnimation : AnimationBase
	{
		public float From;
		public float To;

		protected override object GetValue(float progress)
		{
			return From + (To - From) * progress;
		}
	}
}
