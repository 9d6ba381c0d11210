// Stand-in for the Unity engine's value types, assets and services (vectors, colour, maths,
// randomness, screen, time, resources, preferences, sound, log, quitting): Unity can't run here.
// Assets are blank placeholders named by their path; preferences live in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A 2D vector; it widens to a Vector3 with z 0.
	/// </summary>
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 one
		{
			get { return new Vector2(1, 1); }
		}

		public static Vector2 operator *(Vector2 v, float f)
		{
			return new Vector2(v.x * f, v.y * f);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}
	}

	/// <summary>
	/// A 3D vector.
	/// </summary>
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 one
		{
			get { return new Vector3(1, 1, 1); }
		}
	}

	/// <summary>
	/// A colour; only its alpha is used here.
	/// </summary>
	public struct Color
	{
		public float a;
	}

	/// <summary>
	/// Maths helpers.
	/// </summary>
	public static class Mathf
	{
		public static int Min(int a, int b)
		{
			return Math.Min(a, b);
		}

		public static float Min(float a, float b)
		{
			return Math.Min(a, b);
		}
	}

	/// <summary>
	/// Random numbers; the int range excludes its upper bound.
	/// </summary>
	public static class Random
	{
		private static readonly System.Random Generator = new System.Random();

		public static int Range(int min, int max)
		{
			return Generator.Next(min, max);
		}
	}

	/// <summary>
	/// The screen size in pixels.
	/// </summary>
	public static class Screen
	{
		public static readonly int width = 1024;
		public static readonly int height = 768;
	}

	/// <summary>
	/// Frame time, set by Engine.Frame.
	/// </summary>
	public static class Time
	{
		public static float deltaTime;
	}

	/// <summary>
	/// Suspends a coroutine for a number of seconds of frame time.
	/// </summary>
	public class WaitForSeconds
	{
		internal readonly float Seconds;

		public WaitForSeconds(float seconds)
		{
			Seconds = seconds;
		}
	}

	/// <summary>
	/// Marks a non-public field that the inspector sets and Instantiate copies.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	/// <summary>
	/// A material asset (blank placeholder).
	/// </summary>
	public class Material : Object
	{
	}

	/// <summary>
	/// A texture asset (blank placeholder).
	/// </summary>
	public class Texture : Object
	{
	}

	/// <summary>
	/// A sound asset; a blank placeholder is one second of silence.
	/// </summary>
	public class AudioClip : Object
	{
		public float length = 1;
	}

	/// <summary>
	/// Plays sounds: here each one is a line in the log.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			Debug.Log("sound " + clip.name);
		}

		public void Stop()
		{
		}
	}

	/// <summary>
	/// Loads assets by path; every asset exists as a blank placeholder named by its path.
	/// </summary>
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object, new()
		{
			return new T { name = path };
		}

		public static void UnloadAsset(Object assetToUnload)
		{
		}
	}

	/// <summary>
	/// Saved preferences, kept in memory.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return Values.TryGetValue(key, out value) ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return Values.TryGetValue(key, out value) ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
		}
	}

	/// <summary>
	/// The log: each message is a line on standard output.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// The running application.
	/// </summary>
	public static class Application
	{
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.QuitRequested = true;
		}
	}
}
