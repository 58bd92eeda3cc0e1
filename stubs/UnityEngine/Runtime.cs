// Stand-in for Unity's engine (UnityEngine): the player's static services. Levels change at the
// end of the frame (Host), settings are kept in a file, the screen is blank, and calls to the
// phone's native code are printed, as there is no device here.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public static class Time
	{
		public static float time { get { return (float)Host.time; } }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get { return Host.frame; } }
	}

	public static class Random
	{
		internal static System.Random generator = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
		/// <summary>
		/// NextDouble is below 1, so max is never returned, unlike Unity's float Range, which
		/// includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
		/// <summary>
		/// The value lies in [0, 1) here, unlike Unity, whose Random.value can also be 1.
		/// </summary>
		public static float value { get { return (float)generator.NextDouble(); } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Host.LogError(Convert.ToString(message)); }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 800 by 480 unless code assigns it, unlike Unity, which reports the
		/// device's screen.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && Host.touching; }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// Android is reported on every machine.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		/// <summary>A folder on this machine: $PERSISTENT_DATA_PATH, else one under the user's data.</summary>
		public static string persistentDataPath
		{
			get
			{
				var path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-player");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void LoadLevel(int index)
		{
			Console.WriteLine("Application.LoadLevel(" + index + ")");
			Host.pendingLevel = index;
		}

		/// <summary>
		/// The URL is only printed, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL: " + url); }

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Host.quit = true;
		}

		public static void CaptureScreenshot(string filename)
		{
			var file = Path.Combine(persistentDataPath, filename);
			File.WriteAllBytes(file, new Texture2D(Screen.width, Screen.height).EncodeToPNG());
			Console.WriteLine("Application.CaptureScreenshot: " + file);
		}
	}

	/// <summary>Kept in PlayerPrefs.json under persistentDataPath, written on every change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string File_ { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(File_)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(File_))
						: new Dictionary<string, string>();
				return values;
			}
		}

		static void Set(string key, string value) { Values[key] = value; Save(); }
		static string Get(string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }

		public static void Save() { File.WriteAllText(File_, JsonSerializer.Serialize(Values)); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { values = new Dictionary<string, string>(); Save(); }

		public static void SetInt(string key, int value) { Set(key, "i" + value); }
		public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s" + value); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			var v = Get(key);
			return v != null && v[0] == 'i' ? int.Parse(v.Substring(1)) : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0)
		{
			var v = Get(key);
			return v != null && v[0] == 'f' ? float.Parse(v.Substring(1), System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			var v = Get(key);
			return v != null && v[0] == 's' ? v.Substring(1) : defaultValue;
		}
	}

	public class WWW
	{
		/// <summary>Escapes a string for a URL; a space becomes "+".</summary>
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, object>> fields = new List<KeyValuePair<string, object>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, object>(fieldName, value)); }
		/// <summary>
		/// The file name is dropped and only the bytes are kept, unlike Unity, which sends the name
		/// with the data.
		/// </summary>
		public void AddBinaryData(string fieldName, byte[] contents, string fileName)
		{
			fields.Add(new KeyValuePair<string, object>(fieldName, contents));
		}
	}

	/// <summary>A texture of the blank screen: ReadPixels reads black, EncodeToPNG writes a real PNG.</summary>
	public class Texture2D : Object
	{
		public readonly int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				var row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var header = new byte[13];
			BigEndian(header, 0, width);
			BigEndian(header, 4, height);
			header[8] = 8; header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			var len = new byte[4];
			BigEndian(len, 0, data.Length);
			s.Write(len, 0, 4);
			var body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			s.Write(body, 0, body.Length);
			uint crc = 0xFFFFFFFF;
			foreach (var b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			var c = new byte[4];
			BigEndian(c, 0, (int)~crc);
			s.Write(c, 0, 4);
		}
	}

	/// <summary>The phone's native code is a device and not rebuilt: each call is printed.</summary>
	public class AndroidJavaObject
	{
		readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		public void Call(string methodName, params object[] args)
		{
			Console.WriteLine("Android native " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}
}
