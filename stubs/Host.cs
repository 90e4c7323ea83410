// Stand-in for the Unity engine's host-facing services (UnityEngine): screen, input fed by the host,
// PlayerPrefs kept in memory and in a file, Resources read from the Resources folder beside the
// program, and the scene manager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
	}

	public enum KeyCode
	{
		W,
		A,
		S,
		D
	}

	public enum TouchPhase
	{
		Began,
		Moved
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>
	/// The host fills heldKeys and touches before each frame.
	/// </summary>
	public static class Input
	{
		public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
		public static readonly List<Touch> touches = new List<Touch>();

		public static bool multiTouchEnabled { get; set; }

		public static int touchCount
		{
			get { return touches.Count; }
		}

		public static bool GetKey(KeyCode key)
		{
			return heldKeys.Contains(key);
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}
	}

	/// <summary>
	/// Kept in memory; load reads the file that Save writes, one "key=value" a line.
	/// </summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		private static string path;

		public static void load(string file)
		{
			path = file;
			values.Clear();
			if (File.Exists(file))
			{
				foreach (string[] parts in File.ReadAllLines(file).Select(l => l.Split('=')).Where(p => p.Length == 2))
				{
					values[parts[0]] = int.Parse(parts[1]);
				}
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			values.Clear();
		}

		public static void Save()
		{
			if (path != null)
			{
				File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
			}
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}

	public class Texture2D : Object
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public int width { get; private set; }
		public int height { get; private set; }
	}

	/// <summary>
	/// Loads Resources/path.txt as a TextAsset and Resources/path.png as a Texture2D named after the
	/// file, its size read from the PNG header; anything else is null.
	/// </summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".txt"))
			{
				return new TextAsset(File.ReadAllText(file + ".txt")) { name = Path.GetFileName(path) };
			}
			if (File.Exists(file + ".png"))
			{
				byte[] header = new byte[24];
				using (FileStream stream = File.OpenRead(file + ".png"))
				{
					stream.ReadExactly(header, 0, header.Length);
				}
				return new Texture2D(bigEndian(header, 16), bigEndian(header, 20)) { name = Path.GetFileName(path) };
			}
			return null;
		}

		private static int bigEndian(byte[] bytes, int offset)
		{
			return (bytes[offset] << 24) | (bytes[offset + 1] << 16) | (bytes[offset + 2] << 8) | bytes[offset + 3];
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// The scene is loaded at the end of the frame.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			Runtime.requestScene(sceneName);
		}
	}
}
