// Stand-in for UnityEngine.SceneManagement. A load happens at the end of the frame it is asked in
// (at once outside a frame): the old scene's objects go and sceneLoaded asks the host to build it.
using System;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static Scene active;
		static string pending;

		public static event Action<Scene> sceneLoaded;

		public static Scene GetActiveScene()
		{
			return active;
		}

		public static void LoadScene(string scene_name)
		{
			pending = scene_name;
			if (!EngineLoop.InFrame)
			{
				LoadPending();
			}
		}

		internal static void LoadPending()
		{
			if (pending == null)
			{
				return;
			}
			EngineLoop.Clear();
			active = new Scene { name = pending };
			pending = null;
			Debug.Log("scene: " + active.name);
			sceneLoaded?.Invoke(active);
			EngineLoop.Awake();
		}
	}
}
