// Stand-in for UnityEngine.SceneManagement: loading a scene by name or build index, at once or in steps.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>At the end of the frame every object goes and the scene's builder runs; names match without regard to case.</summary>
		public static void LoadScene(string sceneName) => Engine.RequestLoad(Engine.SceneIndex(sceneName));
		public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex);
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			int index = Engine.SceneIndex(sceneName);
			if (index < 0) throw new ArgumentException($"Scene '{sceneName}' is not in the build");
			var op = new AsyncOperation(index);
			Engine.loadings.Add(op);
			return op;
		}
	}
}

namespace UnityEngine
{
	public class AsyncOperation
	{
		readonly int scene;
		internal AsyncOperation(int scene) { this.scene = scene; }
		public float progress { get; private set; }
		public bool isDone { get; private set; }
		// Loads over a few frames; progress holds at 0.9 until the scene is switched in.
		internal void Advance()
		{
			progress = Math.Min(0.9f, progress + 0.3f);
			if (progress < 0.9f) return;
			isDone = true;
			Engine.loadings.Remove(this);
			Engine.RequestLoad(scene);
		}
	}
}
