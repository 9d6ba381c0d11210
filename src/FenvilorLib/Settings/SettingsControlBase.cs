using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Settings
{
	/// <summary>
	/// A settings control holding one value.
	/// </summary>
	public class SettingsControlBase<T> : MonoBehaviour
	{
		public T Value;

		public virtual void InitValue(T value)
		{
			Value = value;
		}
	}
}
