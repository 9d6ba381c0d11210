using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Animations
{
	/// <summary>
	/// Animates a vector; ticks a boxed Vector3.
	/// </summary>
	public class Vector3Animation : AnimationBase
	{
		public Vector3 From;
		public Vector3 To;

		protected override object GetValue(float progress)
		{
			return new Vector3(From.x + (To.x - From.x) * progress, From.y + (To.y - From.y) * progress,
				From.z + (To.z - From.z) * progress);
		}
	}
}
