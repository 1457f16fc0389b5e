// Stand-in for the Unity engine: Application, PlayerPrefs, Resources, Time, Input, Camera, Screen,
// Debug, SystemInfo, the plain asset and renderer types (TextAsset, Texture, Sprite, SpriteRenderer,
// ParticleSystem) and the Android bridge (AndroidJavaObject/AndroidJavaClass, plain: no device).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public enum TextureWrapMode
	{
		Repeat,
		Clamp
	}

	public static class Application
	{
		public static NetworkReachability internetReachability
		{
			// Always reports a local network, unlike Unity, which reports the device's real
			// reachability.
			get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		// env GAME_DATA_DIR, default ./UserData under the working folder
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir))
				{
					dir = Path.Combine(Directory.GetCurrentDirectory(), "UserData");
				}
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static RuntimePlatform platform
		{
			// Fixed to Android, whatever the host.
			get { return RuntimePlatform.Android; }
		}

		public static void OpenURL(string url)
		{
			// Only prints the address; nothing is opened, unlike Unity.
			Console.WriteLine("Application.OpenURL: " + url);
		}

		public static void LoadLevel(string name)
		{
			Engine.LoadScene(name);
		}

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			foreach (GameObject go in Engine.RootObjects())
			{
				go.BroadcastMessage("OnApplicationQuit");
			}
			Engine.QuitRequested = true;
		}
	}

	// Saved to PlayerPrefs.txt under Application.persistentDataPath on every change:
	// one key a line, "type<TAB>key<TAB>value" with type i/f/s and \t \n \\ escaped.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> _values;
		static string _file;

		static Dictionary<string, object> Values
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
				if (_values == null || file != _file)
				{
					_file = file;
					_values = new Dictionary<string, object>();
					if (File.Exists(file))
					{
						foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
						{
							string[] parts = line.Split('\t');
							if (parts.Length != 3)
							{
								continue;
							}
							string key = Unescape(parts[1]);
							string value = Unescape(parts[2]);
							if (parts[0] == "i")
							{
								_values[key] = int.Parse(value, CultureInfo.InvariantCulture);
							}
							else if (parts[0] == "f")
							{
								_values[key] = float.Parse(value, CultureInfo.InvariantCulture);
							}
							else
							{
								_values[key] = value;
							}
						}
					}
				}
				return _values;
			}
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string value = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			File.WriteAllText(_file, sb.ToString(), Encoding.UTF8);
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			Save();
		}

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}

		public static int GetInt(string key)
		{
			return Get(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Get(key, defaultValue);
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return Get(key, defaultValue);
		}

		public static void SetString(string key, string value)
		{
			Set(key, value);
		}

		public static string GetString(string key)
		{
			return Get(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			return Get(key, defaultValue);
		}

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key))
			{
				Save();
			}
		}
	}

	// Text assets come from the files copied beside the program (Resources/<path>.xml/.txt/.json/.bytes);
	// a prefab registered under that name (Engine.RegisterPrefab) is built as an asset; anything else
	// is a blank placeholder asset of the asked type, the same one for the same path.
	public static class Resources
	{
		static readonly string[] _extensions = { ".xml", ".txt", ".json", ".bytes", "" };
		static Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = path + "|" + systemTypeInstance.FullName;
			Object asset;
			if (_loaded.TryGetValue(key, out asset) && asset != null)
			{
				return asset;
			}
			string name = path.Substring(path.LastIndexOf('/') + 1);
			string file = null;
			if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(TextAsset))
			{
				foreach (string ext in _extensions)
				{
					string candidate = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
					if (File.Exists(candidate))
					{
						file = candidate;
						break;
					}
				}
			}
			if (file == null && systemTypeInstance == typeof(TextAsset))
			{
				return null;
			}
			// A missing non-text path gives a placeholder or prefab instead of the null that
			// Unity's Resources.Load returns.
			asset = file != null ? new TextAsset(name, File.ReadAllText(file, Encoding.UTF8)) : Placeholder(name, systemTypeInstance);
			_loaded[key] = asset;
			return asset;
		}

		internal static Object Placeholder(string name, Type type)
		{
			GameObject prefab = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) ? Engine.LoadPrefab(name) : null;
			if (prefab != null)
			{
				return type == typeof(Object) || type == typeof(GameObject) ? prefab : prefab.GetComponent(type);
			}
			if (type == typeof(Object) || type == typeof(GameObject))
			{
				return Engine.CreateAsset(name);
			}
			if (typeof(Component).IsAssignableFrom(type))
			{
				return Engine.CreateAsset(name).GetComponent(type);
			}
			Object asset = (Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}
	}

	// Simulated clock: every frame lasts 1/30 s; nothing sleeps.
	public static class Time
	{
		internal static double _time;

		public static float time
		{
			get { return (float)_time; }
		}

		public static float deltaTime
		{
			get { return 1f / 30f; }
		}

		public static float realtimeSinceStartup
		{
			// Follows the simulated clock, not wall time as in Unity.
			get { return (float)_time; }
		}
	}

	// Set by the player through Engine.SetMouse/PressKey; a change shows during the next frame.
	public static class Input
	{
		public static Vector3 mousePosition
		{
			get { return Engine._mouse; }
		}

		public static bool GetMouseButtonDown(int button)
		{
			// Only the left button (0) is ever seen; buttons 1 and 2 always read false.
			return button == 0 && Engine._mouseDownFrame == Engine._frame;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && Engine._mouseUpFrame == Engine._frame;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			int frame;
			return Engine._keyDownFrame.TryGetValue(key, out frame) && frame == Engine._frame;
		}
	}

	// The one camera: a 640x960 screen (origin bottom-left) onto world units centred on the screen.
	public class Camera : Behaviour
	{
		static Camera _main;

		public static Camera main
		{
			get
			{
				// Builds a camera on first use, where Unity returns null if no camera is tagged
				// MainCamera.
				if (_main == null)
				{
					GameObject go = new GameObject("Main Camera", true);
					go.tag = "MainCamera";
					_main = go.AddComponent<Camera>();
				}
				return _main;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			// Ignores the camera's position and size and uses a fixed one-unit-per-pixel offset,
			// unlike Unity.
			return new Vector3(position.x - Screen.width / 2, position.y - Screen.height / 2, position.z);
		}
	}

	public static class Screen
	{
		public static int width
		{
			// Fixed size, not a real display.
			get { return 640; }
		}

		public static int height
		{
			get { return 960; }
		}

		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	// Log/LogWarning print only with env GAME_LOG=1, to keep the player's output readable; LogError always.
	public static class Debug
	{
		static bool Enabled
		{
			get { return Environment.GetEnvironmentVariable("GAME_LOG") == "1"; }
		}

		public static void Log(object message)
		{
			if (Enabled)
			{
				Console.WriteLine(message);
			}
		}

		public static void LogWarning(object message)
		{
			if (Enabled)
			{
				Console.Error.WriteLine(message);
			}
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class SystemInfo
	{
		// A stable id kept in DeviceId.txt under persistentDataPath, so a second start is the same device.
		public static string deviceUniqueIdentifier
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, "DeviceId.txt");
				if (!File.Exists(file))
				{
					File.WriteAllText(file, Guid.NewGuid().ToString("N"));
				}
				return File.ReadAllText(file).Trim();
			}
		}
	}

	public class TextAsset : Object
	{
		string _text;

		internal TextAsset(string name, string text)
		{
			_name = name;
			_text = text;
		}

		public string text
		{
			get { return _text; }
		}

		public override string ToString()
		{
			return _text;
		}
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
		public int anisoLevel { get; set; }
		public TextureWrapMode wrapMode { get; set; }
	}

	public class Texture2D : Texture
	{
	}

	public class Sprite : Object
	{
	}

	public class Renderer : Component
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
		public Sprite sprite { get; set; }
	}

	public class ParticleSystem : Component
	{
	}

	// The Android bridge, plain: calls do nothing, answers are default values (a new object where an
	// AndroidJavaObject is asked for, so chained calls work).
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args)
		{
		}

		internal AndroidJavaObject()
		{
		}

		static T Answer<T>()
		{
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T);
		}

		public void Call(string methodName, params object[] args)
		{
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return Answer<T>();
		}

		public T Get<T>(string fieldName)
		{
			return Answer<T>();
		}

		// No device: the call (e.g. a local notice scheduled or cancelled) only shows in the log.
		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log("Android: " + methodName + " " + string.Join(" ", args));
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return Answer<T>();
		}

		public T GetStatic<T>(string fieldName)
		{
			return Answer<T>();
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
		}
	}
}
