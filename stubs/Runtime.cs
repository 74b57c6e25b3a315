// Stands in for the Unity engine: the frame loop, input, time, resources, saved preferences and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public class Application
	{
		public static bool quitRequested;

		/// <summary>The folder named by UNITY_PERSISTENT_DATA_PATH, else ~/.config/unity3d/NuclideGame.</summary>
		public static string persistentDataPath
		{
			get
			{
				return Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "NuclideGame");
			}
		}

		public static void Quit() { quitRequested = true; }

		/// <summary>Runs one frame: Start, pointer events, Update, OnPostRender, OnGUI, coroutines, destroys.</summary>
		public static void RunFrame()
		{
			List<MonoBehaviour> scripts = GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour script in scripts)
				if (!script.started && script.live)
				{
					script.started = true;
					MonoBehaviour.Send(script, "Start");
				}
			scripts = scripts.Where(s => s.started).ToList();
			Input.SendPointerEvents();
			Send(scripts, "Update", s => true);
			Send(scripts, "OnPostRender", s => s.camera is Camera camera && camera.enabled);
			// OnGUI is sent once a frame, where Unity can send it several times a frame, once per
			// GUI event.
			Send(scripts, "OnGUI", s => true);
			// Coroutines resume after OnGUI here, where Unity resumes them right after Update.
			MonoBehaviour.RunCoroutines();
			Object.DestroyPending();
			GL.EndFrame();
			Input.EndFrame();
			// Time moves by a fixed 1/60 s each frame, not by real time, so 60 frames make one
			// second.
			Time.time += Time.deltaTime;
		}

		static void Send(List<MonoBehaviour> scripts, string message, Func<MonoBehaviour, bool> which)
		{
			foreach (MonoBehaviour script in scripts)
				if (script.live && which(script))
					MonoBehaviour.Send(script, message);
		}
	}

	public class Time
	{
		public static float deltaTime = 1 / 60f;
		public static float time;
	}

	public enum KeyCode { Escape, LeftControl }

	public class Input
	{
		/// <summary>The object that the pointer is over, set by the start.</summary>
		public static GameObject pointer;
		static GameObject hovered;
		static HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static bool mousePressed;

		/// <summary>
		/// Always the screen centre, (400, 300, 0) at the default size, where Unity reports the
		/// real pointer position.
		/// </summary>
		public static Vector3 mousePosition { get { return new Vector3(Screen.width / 2, Screen.height / 2, 0); } }

		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static bool GetKey(KeyCode key) { return held.Contains(key) || pressed.Contains(key); }
		/// <summary>
		/// Only the left button, 0, can ever report a press.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mousePressed; }

		public static void PressKey(KeyCode key) { pressed.Add(key); }
		public static void HoldKey(KeyCode key, bool down) { if (down) held.Add(key); else held.Remove(key); }
		public static void PressMouseButton() { mousePressed = true; }

		internal static GameObject underPointer { get { return pointer && pointer.activeInHierarchy && pointer.hittable ? pointer : null; } }

		internal static void SendPointerEvents()
		{
			GameObject target = underPointer;
			if (hovered != target && hovered)
				SendTo(hovered, "OnMouseExit");
			hovered = target;
			if (target == null)
				return;
			SendTo(target, "OnMouseOver");
			if (mousePressed)
				SendTo(target, "OnMouseDown");
		}

		static void SendTo(GameObject target, string message)
		{
			foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
				if (script.started && script.live)
					MonoBehaviour.Send(script, message);
		}

		internal static void EndFrame()
		{
			pressed.Clear();
			mousePressed = false;
		}
	}

	public class Screen
	{
		public static int width = 800;
		public static int height = 600;
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {}

	/// <summary>There is no geometry: a ray hits when the pointer is over an active object that can be hit.</summary>
	public class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			return Input.underPointer != null;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	/// <summary>Loads from the Resources folder beside the build: .txt, .mat, .wav and .guiskin files by name without extension.</summary>
	public class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out Object asset))
				return asset;
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string name = Path.GetFileName(path);
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name) : null;
			switch (file == null ? "" : Path.GetExtension(file))
			{
				case ".txt": asset = new TextAsset { text = File.ReadAllText(file) }; break;
				case ".mat": asset = new Material(name); break;
				case ".wav": asset = new AudioClip(); break;
				case ".guiskin": asset = new GUISkin(); break;
				default: return null;
			}
			asset.name = name;
			return loaded[path] = asset;
		}
	}

	/// <summary>Kept in a file in persistentDataPath, written on each change, so it survives a restart.</summary>
	public class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;

		static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
				return values;
			}
		}

		static void Set(string key, object value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(file, JsonSerializer.Serialize(values));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static int GetInt(string key)
		{
			return Values.TryGetValue(key, out JsonElement value) && value.ValueKind == JsonValueKind.Number ? value.GetInt32() : 0;
		}

		public static string GetString(string key)
		{
			return Values.TryGetValue(key, out JsonElement value) && value.ValueKind == JsonValueKind.String ? value.GetString() : "";
		}
	}
}
