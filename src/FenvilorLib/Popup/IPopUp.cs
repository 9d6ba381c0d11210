namespace Assets.FenvilorLib.Unity3D.Popup
{
	/// <summary>
	/// Something a page closes on Back before it leaves.
	/// </summary>
	public interface IPopUp
	{
		void Close();
	}
}
