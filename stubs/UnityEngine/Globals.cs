// Stand-in for the Unity engine (not the real engine): Time, Screen, Input, Application, Debug, Random, GUI, PlayerPrefs and attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	static class EngineStartup
	{
		// The engine's runtime has the code-page encodings (gb2312 and the like); .NET needs them registered.
#pragma warning disable CA2255 // runs when the game first touches the engine, as the engine's runtime would have them
		[ModuleInitializer]
		internal static void Init()
		{
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		}
#pragma warning restore CA2255
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1;

		internal static void Advance(float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			realtimeSinceStartup += step;
			deltaTime = step * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			deltaTime = unscaledDeltaTime = realtimeSinceStartup = time = 0;
			frameCount = 0;
			timeScale = 1;
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;

		/// <summary>
		/// Width and height change at once and fullscreen is ignored, whereas Unity applies a
		/// resolution switch only when the current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum KeyCode { None, Backspace, Return, Escape, Space, Home, Menu }

	public static class Input
	{
		static HashSet<KeyCode> pending = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		// Host: the key is down during the next frame only.
		public static void SetKeyDown(KeyCode key) { pending.Add(key); }

		internal static void NextFrame()
		{
			down = pending;
			pending = new HashSet<KeyCode>();
		}

		internal static void Reset()
		{
			down.Clear();
			pending.Clear();
		}
	}

	public enum SystemLanguage
	{
		English, Chinese, French, German, Russian, Portuguese, Spanish, Italian, Turkish, Korean, Dutch, Danish,
		Japanese, Unknown
	}

	public static class Application
	{
		public static string loadedLevelName { get; private set; } = "";
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "UnityEngineStandIn");

		// Destroys every root not kept by DontDestroyOnLoad, then runs the level's scene builder.
		public static void LoadLevel(string name)
		{
			foreach (GameObject root in PlayerLoop.Roots())
				if (!root.dontDestroyOnLoad) Object.Destroy(root);
			loadedLevelName = name;
			if (PlayerLoop.scenes.TryGetValue(name, out Action build)) build();
			else Debug.LogError("Level '" + name + "' couldn't be loaded: no scene registered under that name.");
		}

		// As the player quits: OnApplicationQuit to the behaviours of active objects, then PlayerPrefs written.
		public static void Quit()
		{
			foreach (MonoBehaviour b in PlayerLoop.behaviours.ToArray())
				if (!b.destroyed && b.gameObject.activeInHierarchy) PlayerLoop.Message(b, "OnApplicationQuit");
			// Nothing exits here: unlike Unity's Application.Quit, which ends the player, the
			// process keeps running after the prefs are written.
			PlayerPrefs.Save();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(Text(message)); }

		public static void LogError(object message) { Console.WriteLine("Error: " + Text(message)); }

		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}

	public static class Random
	{
		static readonly System.Random rnd = new System.Random();

		// max is exclusive.
		public static int Range(int min, int max) { return max <= min ? min : rnd.Next(min, max); }

		/// <summary>
		/// NextDouble stays below 1, so max itself never comes back, unlike Unity's float Range,
		/// whose max is inclusive.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rnd.NextDouble() * (max - min); }
	}

	public static class GUI
	{
		// Texts drawn by Label in the current frame's OnGUI pass.
		public static List<string> labels = new List<string>();

		/// <summary>
		/// Only records the text: nothing is drawn and position is ignored, whereas Unity's
		/// GUI.Label renders the label.
		/// </summary>
		public static void Label(Rect position, string text) { labels.Add(text); }
	}

	// In memory; Save() writes playerprefs.json under persistentDataPath, read back on first use after a start or Clear().
	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Dictionary<string, object> values;
		static readonly JsonSerializerOptions json = new JsonSerializerOptions
		{
			WriteIndented = true,
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
			NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
		};

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return values;
				try
				{
					Store s = JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), json);
					foreach (var p in s.ints) values[p.Key] = p.Value;
					foreach (var p in s.floats) values[p.Key] = p.Value;
					foreach (var p in s.strings) values[p.Key] = p.Value;
				}
				catch (Exception e) { Debug.LogError("PlayerPrefs: can't read " + FilePath + ": " + e.Message); }
				return values;
			}
		}

		internal static void Forget() { values = null; }

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }

		public static void Save()
		{
			Store s = new Store();
			foreach (var p in Values)
			{
				if (p.Value is int i) s.ints[p.Key] = i;
				else if (p.Value is float f) s.floats[p.Key] = f;
				else s.strings[p.Key] = (string)p.Value;
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(s, json));
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	// AddComponent adds the required component first when the object has none.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent(Type type) { this.type = type; }
	}
}
