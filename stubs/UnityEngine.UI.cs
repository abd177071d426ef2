// Stands in for the Unity engine's UI: only the members that the game's scripts and its host call.
namespace UnityEngine.UI
{
	public class Slider : Component
	{
		public float maxValue = 1;
		public float value;
	}

	public class Image : Component
	{
		public Sprite sprite;
		public bool enabled = true;
	}
}
