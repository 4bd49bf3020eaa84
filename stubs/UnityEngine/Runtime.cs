// Stand-in for Unity's runtime services: Time, Input, Debug, PlayerPrefs (kept in a file), Application,
// Resources and Handheld. The start program sets the clock and the input.
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime => Engine.FrameTime;
		public static float realtimeSinceStartup { get; private set; }
		internal static void Advance(float dt) { time += dt; realtimeSinceStartup += dt; }
		internal static void AdvanceReal(float dt) => realtimeSinceStartup += dt;
		internal static void Reset() { time = 0; realtimeSinceStartup = 0; }
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static bool mouseDown, mouseHeld;
		public static Vector3 mousePosition { get; set; }
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		/// <summary>
		/// Only button 0 is modelled, so any other button always reads false, while Unity also
		/// reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
		/// <summary>For the start program: a key pressed in the coming frame.</summary>
		public static void PressKey(KeyCode key) => down.Add(key);
		/// <summary>For the start program: the primary button goes down in the coming frame.</summary>
		public static void PressMouse(Vector3 position) { mousePosition = position; mouseDown = true; mouseHeld = true; }
		public static void ReleaseMouse() => mouseHeld = false;
		internal static void EndFrame() { down.Clear(); mouseDown = false; }
		internal static void Clear() { EndFrame(); mouseHeld = false; mousePosition = Vector3.zero; }
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print(message?.ToString() ?? "Null");
		/// <summary>
		/// Draws nothing, unlike Unity, which draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Application
	{
		static string dataFolder;
		/// <summary>The user's data folder; a test may point it elsewhere.</summary>
		public static string persistentDataPath
		{
			get => Directory.CreateDirectory(dataFolder ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", "Game")).FullName;
			// Unity's persistentDataPath is read-only; here setting it also drops the loaded
			// PlayerPrefs, so they are read again from the new folder.
			set { dataFolder = value; PlayerPrefs.Reload(); }
		}
		/// <summary>The folder that holds Resources/.</summary>
		public static string dataPath => AppContext.BaseDirectory.TrimEnd('/');
		public static void Quit() { PlayerPrefs.Flush(); Engine.quit = true; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;
		static bool dirty;
		static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values != null) return values;
				values = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, JsonElement>();
				return values;
			}
		}
		internal static void Reload() { values = null; dirty = false; }
		internal static void Flush()
		{
			if (!dirty) return;
			Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Values));
			dirty = false;
		}
		static void Set(string key, JsonElement value)
		{
			if (Values.TryGetValue(key, out JsonElement old) && old.ToString() == value.ToString() && old.ValueKind == value.ValueKind) return;
			Values[key] = value;
			dirty = true;
		}
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) =>
			Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
		public static string GetString(string key, string defaultValue = "") =>
			Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		public static void SetInt(string key, int value) => Set(key, JsonSerializer.SerializeToElement(value));
		public static void SetString(string key, string value) => Set(key, JsonSerializer.SerializeToElement(value));
	}

	public static class Resources
	{
		static readonly Dictionary<string, Func<Object>> makers = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		/// <summary>For the start program: a prefab, made outside the scene on its first load.</summary>
		public static void Register(string path, Action<GameObject> build) => makers[path] = () =>
		{
			var go = new GameObject(path.Split('/').Last(), false);
			build(go);
			return go;
		};
		public static Object Load(string path) => Load<Object>(path);
		/// <summary>A registered prefab; art that nobody registered is a blank placeholder named after the path.</summary>
		public static T Load<T>(string path) where T : Object
		{
			if (!loaded.TryGetValue(path, out Object o))
			{
				// Unity returns null for a path with no asset; here an unregistered Texture,
				// Sprite or Material path gives an empty new object instead.
				if (makers.TryGetValue(path, out Func<Object> make)) o = make();
				else if (typeof(T) == typeof(Texture) || typeof(T) == typeof(Sprite) || typeof(T) == typeof(Material))
					o = (Object)Activator.CreateInstance(typeof(T));
				else return null;
				o.name = path.Split('/').Last();
				loaded[path] = o;
			}
			return o as T;
		}
		internal static void Clear() { makers.Clear(); loaded.Clear(); }
	}

	public static class Handheld
	{
		/// <summary>
		/// Only logs a line where Unity vibrates the device.
		/// </summary>
		public static void Vibrate() => Debug.Log("[device] vibrate");
	}
}
