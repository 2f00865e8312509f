// Stand-in for the Unity engine: SceneManager, running the scene builders the start registers.
using System;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal Scene(int index, string name) { buildIndex = index; this.name = name; }
		public int buildIndex { get; }
		public string name { get; }
	}

	// A load takes effect at the start of the next frame, after the objects not kept with DontDestroyOnLoad are destroyed.
	public static class SceneManager
	{
		internal static Scene s_active = new Scene(-1, "");
		public static Scene GetActiveScene() { return s_active; }

		static int Index(string name)
		{
			foreach (var s in Engine.s_scenes)
				if (s.Value.name == name) return s.Key;
			throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
		}
		static AsyncOperation Queue(int index, LoadSceneMode mode, bool async)
		{
			if (!Engine.s_scenes.ContainsKey(index)) throw new ArgumentException("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings");
			AsyncOperation op = async ? new AsyncOperation() : null;
			Engine.s_pendingScene = (index, mode == LoadSceneMode.Additive, op);
			return op;
		}
		public static void LoadScene(string sceneName) { Queue(Index(sceneName), LoadSceneMode.Single, false); }
		public static void LoadScene(int sceneBuildIndex) { Queue(sceneBuildIndex, LoadSceneMode.Single, false); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return Queue(Index(sceneName), LoadSceneMode.Single, true); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Queue(Index(sceneName), mode, true); }
	}
}
