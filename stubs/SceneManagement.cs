// Stand-in for Unity's scene manager (UnityEngine.SceneManagement). A load takes effect at the end of the frame:
// the objects not kept by DontDestroyOnLoad go, the scene becomes active, and sceneLoaded lets the host build it.
// scenesInBuild plays the build settings: a name not in it is reported and nothing is loaded.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }

	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static List<string> scenesInBuild = new List<string>();
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		static Scene active;
		static string pending;

		public static Scene GetActiveScene() { return active; }

		public static void LoadScene(string sceneName)
		{
			if (scenesInBuild.Contains(sceneName)) pending = sceneName;
			else Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
		}

		internal static void LoadPending()
		{
			if (pending == null) return;
			foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToList()) Engine.Kill(g);
			active = new Scene { name = pending };
			pending = null;
			sceneLoaded?.Invoke(active, LoadSceneMode.Single);
		}

		internal static void Reset()
		{
			scenesInBuild.Clear();
			sceneLoaded = null;
			active = new Scene { name = "" };
			pending = null;
		}
	}
}
