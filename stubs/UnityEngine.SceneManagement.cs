// Stands in for the Unity engine's scene loading: the host builds the scenes (see PlayerLoop.buildScene).
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// Takes the current scene's objects away and has the host build the named scene
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			PlayerLoop.scene.Clear();
			PlayerLoop.buildScene(sceneName);
		}
	}
}
