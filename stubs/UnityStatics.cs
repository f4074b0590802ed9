// Stand-in for the Unity engine's static services: Time, Input, Application, PlayerPrefs, Resources,
// Debug, SceneManager, and the plainest forms of Gizmos, LayerMask, NavMesh and the attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
	}

	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10,
		French = 14,
		German = 15,
		Japanese = 22,
		Korean = 23,
		ChineseSimplified = 40,
		ChineseTraditional = 41,
		Unknown = 42,
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		/// Unscaled: the sum of the frame steps.
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Input
	{
		/// True during the frame after the host pressed the key.
		public static bool GetKeyDown(KeyCode key) { return Engine.s_keysDown.Contains(key); }
	}

	public static class Application
	{
		/// Ends the host's loop.
		public static void Quit()
		{
			Console.WriteLine("[app] quit");
			Engine.hasQuit = true;
		}

		public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }

		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "en": return SystemLanguage.English;
					case "ko": return SystemLanguage.Korean;
					case "ja": return SystemLanguage.Japanese;
					case "zh": return SystemLanguage.Chinese;
					case "fr": return SystemLanguage.French;
					case "de": return SystemLanguage.German;
				}
				return SystemLanguage.Unknown;
			}
		}

		/// The folder that holds Resources/: the program's own.
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
	}

	/// Kept in one file beside the program, written on Save.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_values;
		static string path { get { return Path.Combine(Application.dataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> values
		{
			get
			{
				if (s_values != null)
					return s_values;
				s_values = new Dictionary<string, string>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0)
							s_values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
					}
				return s_values;
			}
		}

		// Each value keeps its type as a prefix: i, f or s.
		static string Get(string key, char type)
		{
			string v;
			return values.TryGetValue(key, out v) && v[0] == type ? v.Substring(2) : null;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v = Get(key, 'i');
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			string v = Get(key, 'f');
			return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Get(key, 's') ?? defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = "i:" + value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { values[key] = "f:" + value.ToString("R", CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { values[key] = "s:" + value; }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in values)
				lines.Add(Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value));
			File.WriteAllLines(path, lines);
		}

		public static void DeleteAll()
		{
			values.Clear();
			File.Delete(path);
		}
	}

	/// Reads the files under the Resources folder beside the program, names compared without case:
	/// .bytes as TextAsset, .wav as AudioClip. No prefabs, textures or sprites are shipped.
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }

		public static Object Load(string path, Type type)
		{
			string root = Path.Combine(Application.dataPath, "Resources");
			if (!Directory.Exists(root))
				return null;
			foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
			{
				string rel = Path.GetRelativePath(root, file).Replace('\\', '/');
				string ext = Path.GetExtension(rel).ToLowerInvariant();
				if (!string.Equals(rel.Substring(0, rel.Length - ext.Length), path, StringComparison.OrdinalIgnoreCase))
					continue;
				Object asset = null;
				if (ext == ".bytes")
					asset = new TextAsset { m_bytes = File.ReadAllBytes(file) };
				else if (ext == ".wav")
					asset = new AudioClip { m_length = WavLength(File.ReadAllBytes(file)) };
				if (asset != null && type.IsInstanceOfType(asset))
				{
					asset.name = Path.GetFileNameWithoutExtension(file);
					return asset;
				}
			}
			return null;
		}

		/// Seconds of sound: the data chunk's size over the format's bytes per second.
		static float WavLength(byte[] wav)
		{
			int byteRate = 0;
			for (int i = 12; i + 8 <= wav.Length; )
			{
				string id = System.Text.Encoding.ASCII.GetString(wav, i, 4);
				int size = BitConverter.ToInt32(wav, i + 4);
				if (id == "fmt ")
					byteRate = BitConverter.ToInt32(wav, i + 16);
				else if (id == "data" && byteRate > 0)
					return (float)size / byteRate;
				i += 8 + size + (size & 1);
			}
			return 0f;
		}
	}

	/// Prints to the console; there is no renderer to draw on.
	public static class Debug
	{
		public static bool developerConsoleVisible { get; set; }
		public static bool isDebugBuild { get { return true; } }
		public static void Break() { }
		public static void ClearDeveloperConsole() { }
		public static void DebugBreak() { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = true) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f, bool depthTest = true) { }
		public static void Log(object message, Object context = null) { Console.WriteLine(message); }
		public static void LogWarning(object message, Object context = null) { Console.WriteLine("[warning] " + message); }
		public static void LogError(object message, Object context = null) { Console.WriteLine("[error] " + message); }
		public static void LogException(Exception exception, Object context = null) { Console.WriteLine("[exception] " + exception); }
	}

	/// No renderer: drawing does nothing.
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public static class LayerMask
	{
		static readonly string[] s_layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static int NameToLayer(string layerName) { return Array.IndexOf(s_layers, layerName); }
	}

	public class NavMeshPath
	{
		public Vector3[] corners = new Vector3[0];
	}

	/// No navigation mesh: every path is the straight line from start to end.
	public static class NavMesh
	{
		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
		{
			path.corners = new Vector3[] { sourcePosition, targetPosition };
			return true;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// Takes effect at the end of the frame.
		public static void LoadScene(string sceneName) { Engine.s_pendingScene = sceneName; }
	}
}
