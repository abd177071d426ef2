// Stands in for the Unity engine's editor API, so that `using UnityEditor;` resolves; a player build, as this is, does not use it.
namespace UnityEditor
{
	public static class EditorApplication
	{
		public static bool isPlaying;
	}
}
