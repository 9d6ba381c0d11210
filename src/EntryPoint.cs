using Assets.FenvilorLib.Unity3D.Application;

namespace math.Scripts
{
	/// <summary>
	/// The app's entry point, started by the scene. LeapFrog builds hide the Home button.
	/// </summary>
	public class EntryPoint : EntryPointBase
	{
		public bool LeapFrog;
	}
}
