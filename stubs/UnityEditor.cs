// Stands in for the Unity editor's API, so that `using UnityEditor;` resolves; this is a player build, where it is not used.
namespace UnityEditor
{
	public static class EditorApplication
	{
		public static bool isPlaying;
	}
}
