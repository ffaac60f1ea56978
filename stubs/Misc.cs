// Stand-in for Unity's engine: small types (Vector3, Rect, Time, Application, Input, Debug, Random, assets, AudioSource).
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", x, y, z);
		}
	}

	public struct Rect
	{
		/// <summary>
		/// The arguments are dropped and no fields exist, unlike Unity's Rect, which keeps position
		/// and size.
		/// </summary>
		public Rect(float x, float y, float width, float height)
		{
		}
	}

	// A frame is 1/30 s of unscaled time.
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime = 1 / 30f;
		public static float time;

		// Reached, allowing for the rounding of the summed frames.
		internal static bool Due(float at)
		{
			return time + 0.0001f >= at;
		}
	}

	public enum RuntimePlatform { WindowsEditor, Android }

	public static class Application
	{
		private static string mPersistentDataPath = Path.Combine(AppContext.BaseDirectory, "persistent");
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;

		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(mPersistentDataPath); return mPersistentDataPath; }
			// Unity's persistentDataPath has no setter; here it can be set, and reading it creates
			// the folder.
			set { mPersistentDataPath = value; }
		}

		public static void Quit()
		{
			Engine.IsQuit = true;
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKey(KeyCode key)
		{
			return Engine.mKeyList.Contains(key);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Random
	{
		private static System.Random mRandom = new System.Random();

		public static int Range(int min, int max)
		{
			return mRandom.Next(min, max);
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioClip : Object
	{
	}

	// The sound device's stand-in: logs what it plays.
	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip, float volume = 1)
		{
			Debug.Log(string.Format(CultureInfo.InvariantCulture, "PlayOneShot {0} volume {1}", clip.name, volume));
		}
	}
}
