// Stand-in for the Unity engine's runtime services (UnityEngine): time, input, saves, resources, application, screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode
	{
		B, F, H, M, N, P, R, S, U, Alpha1, Alpha2, Alpha3, Alpha4,
		Keypad0, Keypad1, Keypad2, KeypadPlus, KeypadMinus, Return
	}
	public enum TouchPhase { Began, Moved, Stationary }
	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> Held = new HashSet<KeyCode>(), Down = new HashSet<KeyCode>(), Once = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> Previous = new HashSet<KeyCode>();
		internal static bool Button, ButtonDown, ButtonBefore;

		public static bool GetKey(KeyCode key) { return Held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Down.Contains(key); }
		/// <summary>
		/// Only button 0 is tracked, so the right and middle buttons always read as up here.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && Button; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && ButtonDown; }
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Touch input is never reported, whatever the device.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static bool touchSupported { get { return false; } }
		public static Touch[] touches { get { return new Touch[0]; } }
	}

	/// <summary>Kept in a file in the working directory, written on every change.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, string> _values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (_values == null)
					_values = File.Exists(FileName) ? File.ReadAllLines(FileName).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				return _values;
			}
		}
		static void Save() { File.WriteAllLines(FileName, Values.Select(p => p.Key + "\t" + p.Value)); }
		internal static void Reload() { _values = null; }

		/// <summary>
		/// Ints and strings share one table of text, so GetInt throws on a key last set with a
		/// non-number string, and GetString returns an int's digits. Unity keeps the two kinds
		/// apart and returns the default instead.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) { string v; return Values.TryGetValue(key, out v) ? int.Parse(v) : defaultValue; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static string GetString(string key, string defaultValue = "") { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}

	/// <summary>Assets are files under Resources/ in the working directory; a component type with no asset gives a blank placeholder prefab.</summary>
	public static class Resources
	{
		internal static Dictionary<string, Object> Cache = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object
		{
			Object o;
			if (Cache.TryGetValue(path + typeof(T), out o)) return (T)o;
			if (typeof(T) == typeof(AudioClip))
				o = File.Exists("Resources/" + path + ".wav") ? AudioClip.ReadWav("Resources/" + path + ".wav") : null;
			else if (typeof(Component).IsAssignableFrom(typeof(T)))
				o = Host.Prefab(new GameObject(path)).AddComponent(typeof(T));
			return (T)(Cache[path + typeof(T)] = o);
		}
		/// <summary>
		/// Always empty, whatever is under Resources/.
		/// </summary>
		public static Object[] LoadAll(string path, Type systemTypeInstance) { return new Object[0]; }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return new ResourceRequest { asset = Load<T>(path) }; }
	}

	public enum RuntimePlatform { WindowsEditor, LinuxPlayer, Android, IPhonePlayer }
	public enum SystemLanguage { French, Russian, Unknown }

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static bool runInBackground { get; set; }
		public static string loadedLevelName { get; internal set; }

		/// <summary>From the LANG environment variable, as the operating system tells it.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = (Environment.GetEnvironmentVariable("LANG") ?? "").Split('_', '.')[0];
				SystemLanguage l;
				try { return Enum.TryParse(CultureInfo.GetCultureInfo(lang).EnglishName, out l) ? l : SystemLanguage.Unknown; }
				catch (CultureNotFoundException) { return SystemLanguage.Unknown; }
			}
		}

		public static void LoadLevel(string name) { Host.LoadScene(Host.Scenes.FindIndex(s => s.Key == name)); }
		public static void LoadLevel(int index) { Host.LoadScene(index); }
		public static bool CanStreamedLevelBeLoaded(string name) { return Host.Scenes.Exists(s => s.Key == name); }

		/// <summary>No renderer here: writes a blank (black) PNG of the screen size times the factor.</summary>
		public static void CaptureScreenshot(string filename, int superSize = 1)
		{
			int w = Screen.width * Math.Max(superSize, 1), h = Screen.height * Math.Max(superSize, 1);
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				var row = new byte[w * 3 + 1];
				for (int i = 0; i < h; i++) z.Write(row, 0, row.Length);
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			Func<int, byte[]> be = v => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
			Action<string, byte[]> chunk = (type, data) =>
			{
				byte[] td = type.Select(ch => (byte)ch).Concat(data).ToArray();
				uint crc = 0xFFFFFFFF;
				foreach (byte b in td)
				{
					crc ^= b;
					for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ crc >> 1 : crc >> 1;
				}
				png.Write(be(data.Length), 0, 4);
				png.Write(td, 0, td.Length);
				png.Write(be((int)~crc), 0, 4);
			};
			chunk("IHDR", be(w).Concat(be(h)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
			chunk("IDAT", raw.ToArray());
			chunk("IEND", new byte[0]);
			File.WriteAllBytes(filename, png.ToArray());
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 640 by 480, while Unity reports the real window or display size.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 480; } }
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Host.Errors.Add(message + ""); Console.Error.WriteLine("Error: " + message); }
	}

	public static class Gizmos
	{
		/// <summary>No renderer here: nothing is drawn.</summary>
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public enum TransparencySortMode { Default, Perspective }
}
