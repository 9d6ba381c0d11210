using System;
using UnityEngine;

namespace math.Scripts.Application
{
	/// <summary>
	/// Plays the app's sounds through one audio source; spoken sounds come from the language folder.
	/// </summary>
	public static class AppMediaPlayer
	{
		private const string SoundsPath = "Sounds/";
		private const string LocalizedSoundsPath = "Sounds/en/";
		private static AudioSource _audioSource;

		private static AudioSource AudioSource
		{
			get
			{
				if (_audioSource == null)
				{
					_audioSource = new GameObject("AppMediaPlayer").AddComponent<AudioSource>();
				}
				return _audioSource;
			}
		}

		public static void PlaySoundEffect(string name, bool stopOthers)
		{
			if (stopOthers)
			{
				StopAllSounds();
			}
			AudioSource.PlayOneShot(Resources.Load<AudioClip>(SoundsPath + name));
		}

		/// <summary>
		/// Plays a spoken sound and returns its length.
		/// </summary>
		public static TimeSpan PlayLocalizedSound(string name)
		{
			var clip = Resources.Load<AudioClip>(LocalizedSoundsPath + name);
			AudioSource.PlayOneShot(clip);
			return TimeSpan.FromSeconds(clip.length);
		}

		public static void StopAllSounds()
		{
			AudioSource.Stop();
		}
	}
}
