// Stand-in for the Unity engine's player, device and web classes (Unity 4 API), and Host: the engine's side
// (the frame loop, the screen, keys, the keyboard, levels) that a scene's host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get { return Host.screenWidth; } }
		public static int height { get { return Host.screenHeight; } }
		public static float dpi { get { return Host.screenDpi; } }
	}

	public enum KeyCode { None, Escape, Space, LeftShift, A, D, S, T, W }

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Host.keys.Contains(key); }
		/// <summary>Held now and not at the end of the previous frame.</summary>
		public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key) && !Host.keysBefore.Contains(key); }
	}

	public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, Android, IPhonePlayer, WP8Player }

	public static class Application
	{
		public static RuntimePlatform platform
		{
			get
			{
				if (Host.platform.HasValue)
					return Host.platform.Value;
				return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
			}
		}
		/// <summary>The current objects end at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.levelToLoad = name; }
		public static void OpenURL(string url) { Host.openedURL = url; }
		public static void Quit() { Host.quitCalled = true; }
	}

	public static class SystemInfo
	{
		/// <summary>This machine's memory in MB, unless the host overrides it.</summary>
		public static int systemMemorySize { get { return Host.memorySize ?? (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / 1048576); } }
	}

	public static class QualitySettings
	{
		static int level = 3;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>Kept in a plain text file, one key and value a line, so that a setting survives a restart.</summary>
	public static class PlayerPrefs
	{
		public static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values()
		{
			if (values == null)
			{
				values = new Dictionary<string, string>();
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0)
							values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
			}
			return values;
		}

		public static int GetInt(string key, int defaultValue) { int v; return int.TryParse(GetString(key, null), out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static string GetString(string key, string defaultValue) { string v; return Values().TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Values()[key] = value; }
		public static void DeleteAll() { values = new Dictionary<string, string>(); File.Delete(file); }
		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values())
				lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(file, lines);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	/// <summary>Posts the form over HTTP; a coroutine that yields it resumes when the answer is in.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		public string text = string.Empty;
		public string error;
		public bool isDone { get; private set; }

		public WWW(string url, WWWForm form)
		{
			Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage answer = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
					text = await answer.Content.ReadAsStringAsync();
					if (!answer.IsSuccessStatusCode)
						error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
				}
				catch (Exception ex)
				{
					error = ex.Message;
				}
				isDone = true;
			});
		}
	}

	public enum TouchScreenKeyboardType { Default }

	/// <summary>The host types into the open keyboard (Host.Type).</summary>
	public class TouchScreenKeyboard
	{
		public string text;
		public bool done;
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			Host.keyboard = new TouchScreenKeyboard { text = text ?? string.Empty };
			return Host.keyboard;
		}
	}

	/// <summary>The engine's side, driven by whoever hosts the scripts: frames, screen, keys, keyboard, levels.</summary>
	public static class Host
	{
		internal class Coroutine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			float until;

			/// <summary>Runs the routine to its next yield; false when it has ended.</summary>
			public bool Step()
			{
				try
				{
					if (!routine.MoveNext())
						return false;
				}
				catch (Exception ex)
				{
					Debug.Log(owner.GetType().Name + " coroutine: " + ex);
					return false;
				}
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				until = wait == null ? 0 : Time.time + wait.seconds;
				return true;
			}

			public bool Ready()
			{
				WWW www = routine.Current as WWW;
				return www != null ? www.isDone : Time.time >= until;
			}
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static string levelToLoad;
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static double lastFrame;

		public static int screenWidth = 800, screenHeight = 480;
		public static float screenDpi = 160;
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();
		/// <summary>Analog inputs by name (sticks, triggers): what InputEx reports.</summary>
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static TouchScreenKeyboard keyboard;
		public static string loadedLevel, openedURL;
		public static bool quitCalled;
		public static int? memorySize;
		public static RuntimePlatform? platform;

		/// <summary>An empty world with the engine's defaults.</summary>
		public static void Reset()
		{
			objects.Clear();
			toDestroy.Clear();
			coroutines.Clear();
			keys.Clear();
			keysBefore.Clear();
			axes.Clear();
			levelToLoad = loadedLevel = openedURL = null;
			keyboard = null;
			quitCalled = false;
			memorySize = null;
			platform = null;
			screenWidth = 800;
			screenHeight = 480;
			screenDpi = 160;
			QualitySettings.SetQualityLevel(3);
			AudioListener.volume = 1;
			PlayerPrefs.DeleteAll();
			lastFrame = clock.Elapsed.TotalSeconds;
		}

		public static void Press(KeyCode key) { keys.Add(key); }
		public static void Release(KeyCode key) { keys.Remove(key); }

		/// <summary>Types the text into the open keyboard and closes it.</summary>
		public static void Type(string text)
		{
			keyboard.text = text;
			keyboard.done = true;
		}

		/// <summary>One frame: Start then Update of active scripts, coroutines, destroys, then a level load.</summary>
		public static void Frame()
		{
			double now = clock.Elapsed.TotalSeconds;
			Time.deltaTime = (float)(now - lastFrame);
			Time.time += Time.deltaTime;
			Time.frameCount++;
			lastFrame = now;
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || !b.enabled || b.destroyed || !g.activeInHierarchy)
						continue;
					if (!b.started)
					{
						b.started = true;
						b.Call("Start");
					}
					b.Call("Update");
				}
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy || (co.Ready() && !co.Step()))
					coroutines.Remove(co);
			foreach (Object o in toDestroy.ToArray())
			{
				GameObject g = o as GameObject;
				if (g != null)
					g.Dispose();
				else
				{
					((Component)o).gameObject.components.Remove((Component)o);
					o.destroyed = true;
				}
			}
			toDestroy.Clear();
			if (levelToLoad != null)
			{
				foreach (GameObject g in objects.ToArray())
					g.Dispose();
				coroutines.Clear();
				loadedLevel = levelToLoad;
				levelToLoad = null;
			}
			keysBefore = new HashSet<KeyCode>(keys);
		}

		/// <summary>Runs frames for that many seconds of real time, or until the condition holds.</summary>
		public static void Run(float seconds, Func<bool> until = null)
		{
			double end = clock.Elapsed.TotalSeconds + seconds;
			while (clock.Elapsed.TotalSeconds < end && (until == null || !until()))
			{
				Frame();
				System.Threading.Thread.Sleep(10);
			}
		}
	}
}
