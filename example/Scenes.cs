// The host's part of the Unity engine: Unity would load these scenes from its scene files and wire the scripts' fields
// from the editor; here they are built in code, with blank placeholder sprites and music, and the screen is printed as text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// How long one frame, one typed line, lasts in seconds
	/// </summary>
	public const float FrameStep = 0.1f;

	/// <summary>
	/// The sample rate of the main menu's music clip, which decides whether the cube moves
	/// </summary>
	public static int MusicFrequency = 44100;

	public static GameManager Game;
	public static CubeSpin Cube;
	public static EndScript QuitButton;

	/// <summary>
	/// Builds the named scene into the running scene, as Unity would load it
	/// </summary>
	public static void Build(string sceneName)
	{
		Game = null;
		Cube = null;
		QuitButton = null;
		if (sceneName == "MainMenu")
		{
			GameObject music = new GameObject("Music");
			music.AddComponent<AudioSource>().clip = new AudioClip { name = "Music", frequency = MusicFrequency };
			Cube = new GameObject("Cube").AddComponent<CubeSpin>();
			Cube.musicM = music;
			QuitButton = new GameObject("QuitButton").AddComponent<EndScript>();
			return;
		}

		Game = new GameObject("GameManager").AddComponent<GameManager>();

		GameObject prefab = new GameObject("Button");
		PlayerLoop.scene.Remove(prefab);
		prefab.AddComponent<SpriteRenderer>();
		prefab.AddComponent<InputLogic>();
		Game.ButtonPrefab = prefab;

		new GameObject("Player1SpawnLocation") { tag = "Player1SpawnLocation" }.transform.position = new Vector3(-2, 6, 0);
		new GameObject("Player2SpawnLocation") { tag = "Player2SpawnLocation" }.transform.position = new Vector3(2, 6, 0);

		Game.MainCanvas = new GameObject("MainCanvas");
		Game.GlobalButton = Add<Image>("GlobalButton", false).gameObject;
		Game.GlobalButtonTimer = Add<Slider>("GlobalButtonTimer", true);
		Game.ArrowParent = new GameObject("ArrowParent");
		Game.ArrowParent.SetActive(false);
		Game.P1Arrow = new GameObject("P1Arrow");
		Game.P2Arrow = new GameObject("P2Arrow");
		Game.P1Slider = Add<Slider>("P1Slider", true);
		Game.P2Slider = Add<Slider>("P2Slider", true);
		Game.GameSlider = Add<Slider>("GameSlider", true);
		Game.P1IncorrectImage = Add<Image>("P1IncorrectImage", false);
		Game.P2IncorrectImage = Add<Image>("P2IncorrectImage", false);

		Game.GameOverCanvas = new GameObject("GameOverCanvas");
		Game.Player1Win = Add<Image>("Player1Win", true);
		Game.Player2Win = Add<Image>("Player2Win", true);

		Game.ButtonSprites = Enum.GetNames(typeof(Player.IndividualInput)).Concat(Enum.GetNames(typeof(GameManager.GlobalInput)))
			.Select(spriteName => new Sprite { name = spriteName }).ToArray();
	}

	private static T Add<T>(string objectName, bool active) where T : Component, new()
	{
		GameObject obj = new GameObject(objectName);
		obj.SetActive(active);
		return obj.AddComponent<T>();
	}

	/// <summary>
	/// Plays this many seconds of frames with nothing held
	/// </summary>
	public static void Wait(float seconds)
	{
		double frames = Math.Round(seconds / FrameStep);
		for (int frame = 0; frame < frames; frame++)
		{
			PlayerLoop.Step(FrameStep, new Dictionary<string, float>());
		}
	}

	/// <summary>
	/// The buttons in a player's lane, the oldest first
	/// </summary>
	public static List<SpriteRenderer> Lane(int player)
	{
		return PlayerLoop.scene.Select(obj => obj.GetComponent<SpriteRenderer>())
			.Where(button => button != null && (button.transform.position.x < 0) == (player == 1)).ToList();
	}

	/// <summary>
	/// The screen, read from the scene's objects as a renderer would draw them
	/// </summary>
	public static string Screen()
	{
		StringBuilder screen = new StringBuilder();
		if (Game == null)
		{
			screen.AppendLine("Main menu: cube at " + Cube.transform.position + ", rotation " + Cube.transform.rotation.eulerAngles);
			screen.AppendLine("[Quit] (type quit)");
			return screen.ToString();
		}

		if (Game.MainCanvas.activeSelf)
		{
			screen.AppendLine("Time " + Game.GameSlider.value.ToString("F1") + "  P1 health " + Game.P1Slider.value.ToString("F1") + "/" + Game.P1Slider.maxValue
				+ "  P2 health " + Game.P2Slider.value.ToString("F1") + "/" + Game.P2Slider.maxValue);
			if (Game.ArrowParent.activeSelf)
			{
				screen.AppendLine("Arrows at " + Game.ArrowParent.transform.rotation.eulerAngles.z % 360 + " degrees:" + (Game.P1Arrow.activeSelf ? " P1" : "") + (Game.P2Arrow.activeSelf ? " P2" : ""));
			}
			if (Game.GlobalButton.activeSelf)
			{
				screen.AppendLine("Global button " + Game.GlobalButton.GetComponent<Image>().sprite.name
					+ (Game.GlobalButtonTimer.gameObject.activeSelf ? ", " + Game.GlobalButtonTimer.value.ToString("F1") + " s left" : ""));
			}
			if (Game.P1IncorrectImage.gameObject.activeSelf || Game.P2IncorrectImage.gameObject.activeSelf)
			{
				screen.AppendLine("Incorrect:" + (Game.P1IncorrectImage.gameObject.activeSelf ? " P1" : "") + (Game.P2IncorrectImage.gameObject.activeSelf ? " P2" : ""));
			}
		}

		InputLogic hitArea = Game.ButtonPrefab.GetComponent<InputLogic>();
		screen.AppendLine("Hit area: y from " + hitArea.HitAreaBottom + " to " + hitArea.HitAreaTop);
		for (int player = 1; player <= 2; player++)
		{
			screen.Append("P" + player + " lane:");
			foreach (SpriteRenderer button in Lane(player))
			{
				screen.Append(" " + button.sprite.name + " at y " + button.transform.position.y.ToString("F3") + (button.color.Equals(Color.white) ? "" : " tinted " + button.color) + ";");
			}
			screen.AppendLine();
		}

		if (Game.GameOverCanvas.activeSelf)
		{
			screen.AppendLine("GAME OVER:" + (Game.Player1Win.enabled ? " Player 1 wins" : "") + (Game.Player2Win.enabled ? " Player 2 wins" : "")
				+ ". Press P1Start or P2Start");
		}
		return screen.ToString();
	}
}
