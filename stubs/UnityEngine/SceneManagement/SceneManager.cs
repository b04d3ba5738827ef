// Stand-in for Unity's scene manager: loads run at the end of the frame (see Engine).
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;

		public string name
		{
			get { return Engine.SceneName(buildIndex); }
		}
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.LoadScene(sceneName);
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			Engine.LoadScene(sceneBuildIndex);
		}

		public static Scene GetActiveScene()
		{
			return new Scene { buildIndex = Engine.activeScene };
		}
	}
}
