// Stand-in for Unity's player loop and static services (UnityEngine): Time, Application, Resources, PlayerPrefs,
// Debug, GUI, Input, ScreenCapture and QualitySettings. Engine is the stand-in's own hook for the host: it runs one
// frame and clears all state for a new run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Pending { public MonoBehaviour target; public string method; public float due, rate; }
		internal static List<Pending> invokes = new List<Pending>();
		internal static List<Object> destroyQueue = new List<Object>();

		public static void Reset()
		{
			foreach (GameObject g in GameObject.all.ToList()) Kill(g);
			invokes.Clear();
			destroyQueue.Clear();
			Time.time = 0;
			PlayerPrefs.prefs.Clear();
			Input.keys.Clear();
			GUI.labels.Clear();
			Application.Reset();
			SceneManagement.SceneManager.Reset();
			Advertisements.Advertisement.Reset();
		}

		// Start for new behaviours, then FixedUpdate, due repeating invokes, Update, LateUpdate and OnGUI; at the end of the
		// frame a pending scene load and the destroyed objects.
		public static void Frame()
		{
			List<MonoBehaviour> list = Behaviours();
			foreach (MonoBehaviour b in list)
				if (b.live && !b.started) { b.started = true; b.Call("Start"); }
			Phase(list, "FixedUpdate");
			foreach (Pending p in invokes.Where(p => p.due <= Time.time + 0.001f && p.target.live).ToList())
			{
				p.due += p.rate;
				p.target.Call(p.method);
			}
			Phase(list, "Update");
			Phase(list, "LateUpdate");
			GUI.labels.Clear();
			Phase(list, "OnGUI");
			Time.time += Time.deltaTime;
			SceneManagement.SceneManager.LoadPending();
			foreach (Object o in destroyQueue.ToList())
			{
				if (o is GameObject g) Kill(g);
				else if (!o.destroyed) { o.destroyed = true; ((Component)o).gameObject.components.Remove((Component)o); }
			}
			destroyQueue.Clear();
			invokes.RemoveAll(p => p.target.destroyed);
		}

		// Every behaviour of every object, in the order they were made.
		internal static List<MonoBehaviour> Behaviours() { return GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList(); }

		static void Phase(List<MonoBehaviour> list, string method)
		{
			foreach (MonoBehaviour b in list)
				if (b.live && b.started) b.Call(method);
		}

		internal static void Kill(GameObject g)
		{
			if (g.destroyed) return;
			foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			g.transform.parent?.children.Remove(g.transform);
			GameObject.all.Remove(g);
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return 1f / 30; } }
		public static float time { get; internal set; }
	}

	public static class Application
	{
		static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "stockcars");
		public static int targetFrameRate;
		public static event Action quitting;

		public static bool isEditor { get { return false; } }

		// The user's local application data; tests point it elsewhere.
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			set { dataPath = value; }
		}

		// No browser: the address is printed.
		public static void OpenURL(string url) { Console.WriteLine("open URL: " + url); }

		public static void Quit()
		{
			foreach (MonoBehaviour b in Engine.Behaviours()) b.Call("OnApplicationQuit");
			quitting?.Invoke();
		}

		internal static void Reset() { quitting = null; }
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public static class Resources
	{
		// From Resources/ beside the program; null when missing. A prefab is a text file naming its scripts, one a line.
		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			if (systemTypeInstance == typeof(Sprite)) return new Sprite { name = Path.GetFileName(path) };
			if (systemTypeInstance != typeof(GameObject)) return null;
			GameObject prefab = new GameObject(Path.GetFileName(path)) { activeSelf = false };
			GameObject.all.Remove(prefab);
			foreach (string line in File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l != ""))
				prefab.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(line)).First(t => t != null));
			prefab.activeSelf = true;
			return prefab;
		}
	}

	// Kept in memory.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static string GetString(string key) { return prefs.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static float GetFloat(string key) { return prefs.TryGetValue(key, out object v) && v is float f ? f : 0; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("log: " + message); }
		public static void LogWarning(object message) { Console.WriteLine("warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
		public static void LogException(Exception e) { Console.WriteLine("exception: " + e.GetType().Name + ": " + e.Message); }
	}

	// The labels drawn in this frame's OnGUI.
	public static class GUI
	{
		internal static List<string> labels = new List<string>();

		public static void Label(Rect position, string text) { labels.Add(text); }
	}

	// The keys that went down in this frame.
	public static class Input
	{
		internal static HashSet<string> keys = new HashSet<string>();

		public static bool GetKeyDown(string name) { return keys.Contains(name); }
	}

	public static class ScreenCapture
	{
		// As on a phone, the path is taken within persistentDataPath. Nothing is rendered, so the file is empty.
		public static void CaptureScreenshot(string filename, int superSize)
		{
			string path = Path.Combine(Application.persistentDataPath, filename);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, new byte[0]);
		}
	}
}
