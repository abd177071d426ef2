/*
 * Drives the game through the stub engine a frame at a time. The constructor resets the
 * global-input timing, points PlayerLoop.buildScene at Scenes.Build and loads the Game scene. Each
 * test then plays frames with Frame or Scenes.Wait and asserts on the sliders, canvases and lane
 * buttons. Presses and Press turn a button's sprite name into the input that player holds for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays the scenes that the example builds a frame at a time, reading the screen's objects and pressing as a player would.
/// The engine's state is static, as Unity's is: the tests of this one class run one at a time, each from a fresh scene.
/// </summary>
public class GameTests
{
	/// <summary>
	/// What a player holds for the input that a button shows: the name GameManager asks Input for, after "P1" or "P2", and its value
	/// </summary>
	private static readonly Dictionary<string, (string, float)> Presses = new Dictionary<string, (string, float)>
	{
		// Keys are the IndividualInput names that Scenes.Build gives the sprites. On both sticks,
		// up is -1 on the vertical axis, while the DPAD's up is +1.
		["RT"] = ("RT", 1), ["LT"] = ("LT", 1), ["RB"] = ("RB", 1), ["LB"] = ("LB", 1), ["LC"] = ("LeftStick", 1), ["RC"] = ("RightStick", 1),
		["LU"] = ("LeftVertical", -1), ["LD"] = ("LeftVertical", 1), ["LL"] = ("LeftHorizontal", -1), ["LR"] = ("LeftHorizontal", 1),
		["RU"] = ("RightVertical", -1), ["RD"] = ("RightVertical", 1), ["RL"] = ("RightHorizontal", -1), ["RR"] = ("RightHorizontal", 1),
		["DU"] = ("DPADVertical", 1), ["DD"] = ("DPADVertical", -1), ["DL"] = ("DPADHorizontal", -1), ["DR"] = ("DPADHorizontal", 1),
	};

	/// <summary>
	/// Kept so that a test that leaves the scene can still read this manager after Scenes.Game
	/// becomes null.
	/// </summary>
	private readonly GameManager game;

	public GameTests()
	{
		// Tests below overwrite these static bounds with 2.5 or 100, and the values would
		// otherwise carry into the next test.
		GameManager.MinTimeToNextGlobalInput = 5;
		GameManager.MaxTimeToNextGlobalInput = 10;
		// LoadScene calls buildScene, so it must be set first. LoadScene also clears
		// PlayerLoop.scene, so no earlier test's objects remain.
		PlayerLoop.buildScene = Scenes.Build;
		SceneManager.LoadScene("Game");
		game = Scenes.Game;
	}

	private static void Frame(params (string name, float value)[] held)
	{
		// ToDictionary throws on a repeated name. GetButtonDown compares with the previous frame's
		// set, so a name held over several Frame calls reads as one press.
		PlayerLoop.Step(Scenes.FrameStep, held.ToDictionary(input => input.name, input => input.value));
	}

	private static (string, float) Press(int player, SpriteRenderer button)
	{
		(string name, float value) = Presses[button.sprite.name];
		// A button with sprite "LU" for player 2 gives ("P2LeftVertical", -1).
		return ("P" + player + name, value);
	}

	private Slider Bar(int player)
	{
		// Any player number other than 1 reads player 2's bar.
		return player == 1 ? game.P1Slider : game.P2Slider;
	}

	/// <summary>
	/// Plays the grace time, up to the frame where the first buttons come
	/// </summary>
	private static void StartPlaying()
	{
		// Scenes.Build takes the button prefab out of the scene, so only spawned buttons end this
		// loop.
		while (Scenes.Lane(1).Count == 0)
		{
			Frame();
		}
	}

	/// <summary>
	/// Plays until the global button shows, and returns the player that the arrows stopped on: 1, 2, or 3 for both
	/// </summary>
	private int WaitForGlobalButton()
	{
		int chosen = 0;
		while (!game.GlobalButton.activeSelf)
		{
			Frame();
			Assert.False(game.GameOverCanvas.activeSelf);
			// Quaternion is a struct, so Equals compares its Euler angles field by field. The
			// arrows count as stopped on a frame whose rotation is exactly zero, and the last such
			// frame before the button shows decides the result.
			if (game.ArrowParent.activeSelf && game.ArrowParent.transform.rotation.Equals(Quaternion.identity))
			{
				chosen = (game.P1Arrow.activeSelf ? 1 : 0) + (game.P2Arrow.activeSelf ? 2 : 0);
			}
		}
		// Stays 0 if no frame had the arrows at zero rotation.
		return chosen;
	}

	[Fact]
	public void MatchStartsWithFullTimerAndHalfHealthAndNothingHappensInTheGrace()
	{
		Frame();
		Assert.Equal(400, game.P1Slider.maxValue);
		Assert.Equal(400, game.P2Slider.maxValue);
		Assert.Equal(200, game.P1Slider.value);
		Assert.Equal(200, game.P2Slider.value);
		Assert.Equal(60, game.GameSlider.value);
		Assert.False(game.GameOverCanvas.activeSelf);

		Frame(("P1A", 1), ("P2RT", 1));
		// With the two frames above, this plays MaxGraceTime in all, and the presses in it must
		// leave both healths at 200.
		Scenes.Wait(GameManager.MaxGraceTime - 0.2f);
		Assert.Empty(Scenes.Lane(1));
		Assert.Empty(Scenes.Lane(2));
		Assert.Equal(200, game.player1.Health);
		Assert.Equal(200, game.player2.Health);
		Assert.False(game.GlobalButton.activeSelf);
	}

	[Fact]
	public void ButtonsComeOneASecondAtTheSpawnPointsAndFasterAsTheGameSpeedsUp()
	{
		StartPlaying();
		Assert.Equal(GameObject.FindGameObjectWithTag("Player1SpawnLocation").transform.position, Scenes.Lane(1)[0].transform.position);
		Assert.Equal(GameObject.FindGameObjectWithTag("Player2SpawnLocation").transform.position, Scenes.Lane(2)[0].transform.position);
		Assert.Contains(Scenes.Lane(1)[0].sprite.name, Presses.Keys);

		// Nine frames still show one button. Three more show a second, so the next one arrives
		// between 1.0 and 1.2 s after the first.
		Scenes.Wait(0.9f);
		Assert.Single(Scenes.Lane(1));
		Scenes.Wait(0.3f);
		Assert.Equal(2, Scenes.Lane(1).Count);
		Assert.Equal(2, Scenes.Lane(2).Count);
		Assert.Equal(Color.yellow, Scenes.Lane(1)[0].color);
		Assert.Equal(Color.white, Scenes.Lane(1)[1].color);

		GameManager.SpeedIncreaseMultiplierValue = 2;
		float y = Scenes.Lane(1)[1].transform.position.y;
		Scenes.Wait(0.7f);
		Assert.Equal(3, Scenes.Lane(1).Count);
		// Speed 2 times multiplier 2 over seven 0.1 s frames moves the button down 2.8, checked to
		// one decimal.
		Assert.Equal(y - 0.7f * 2 * 2, Scenes.Lane(1)[1].transform.position.y, 1);
	}

	[Fact]
	public void RightPressInTheHitAreaGains15AndWrongOrEarlyOrLatePressesCost10Once()
	{
		InputLogic hitArea = game.ButtonPrefab.GetComponent<InputLogic>();
		StartPlaying();
		Frame(Press(1, Scenes.Lane(1)[0]));
		// Comparing the two bars cancels the drain that both players share. The early press leaves
		// player 1 ten behind.
		Assert.Equal(-10, game.P1Slider.value - game.P2Slider.value, 3);
		Assert.True(game.P1IncorrectImage.gameObject.activeSelf);
		Scenes.Wait(0.6f);
		Assert.False(game.P1IncorrectImage.gameObject.activeSelf);

		// Picks an input that differs from the head button's. Held for ten frames, it reads as a
		// single press, so the gap grows only to -20.
		string wrong = Press(1, Scenes.Lane(1)[0]).Item1 == "P1RT" ? "P1LT" : "P1RT";
		for (int frame = 0; frame < 10; frame++)
		{
			Frame((wrong, 1));
		}
		Assert.Equal(-20, game.P1Slider.value - game.P2Slider.value, 3);

		SpriteRenderer button = Scenes.Lane(1)[0];
		while (button.transform.position.y > hitArea.HitAreaTop)
		{
			Frame();
		}
		// At the top edge of the hit area, the right press gives +15: -20 becomes -5.
		Frame(Press(1, button));
		Assert.Equal(-5, game.P1Slider.value - game.P2Slider.value, 3);
		Assert.DoesNotContain(button, Scenes.Lane(1));

		// Lets the next head button fall 0.3 below the hit area, so this press is late and the gap
		// goes from -5 to -15.
		while (Scenes.Lane(1)[0].transform.position.y > hitArea.HitAreaBottom - 0.3f)
		{
			Frame();
		}
		Frame(Press(1, Scenes.Lane(1)[0]));
		Assert.Equal(-15, game.P1Slider.value - game.P2Slider.value, 3);
	}

	[Fact]
	public void GlobalButtonPressedByTheChosenPlayerGains15AfterTheDoublePressWindow()
	{
		// Turning the drain off leaves the bars changed only by the global button.
		game.HealthDecreaseOverTime = 0;
		int chosen = WaitForGlobalButton();
		string button = game.GlobalButton.GetComponent<Image>().sprite.name;
		Assert.Contains(button, Enum.GetNames(typeof(GameManager.GlobalInput)));
		Frame();
		Assert.True(game.GlobalButtonTimer.gameObject.activeSelf);
		Assert.Equal(3, game.GlobalButtonTimer.maxValue);

		// Chosen 3, meaning both players, is pressed by player 1.
		int presser = chosen == 2 ? 2 : 1;
		Frame(("P" + presser + button, 1));
		Scenes.Wait(0.5f);
		Assert.Equal(200, Bar(presser).value);
		// Health is still 200 half a second after the press, and 215 a second later.
		Scenes.Wait(1);
		Assert.Equal(215, Bar(presser).value);
		Assert.False(game.GlobalButton.activeSelf);
	}

	[Fact]
	public void GlobalButtonCostsTheOtherPlayer10AndEachChosenPlayer20WhenNobodyPressesItAndBothPressingAtOnceEndsIt()
	{
		game.HealthDecreaseOverTime = 0;
		// Equal bounds of 2.5 s bring global buttons quickly.
		GameManager.MinTimeToNextGlobalInput = GameManager.MaxTimeToNextGlobalInput = 2.5f;
		int chosen;
		// A round where both are chosen and nobody presses costs each player 20, then the loop
		// waits for the next button.
		while ((chosen = WaitForGlobalButton()) == 3)
		{
			float both = game.P1Slider.value;
			Scenes.Wait(3.5f);
			Assert.Equal(both - 20, game.P1Slider.value);
			Assert.Equal(both - 20, game.P2Slider.value);
		}

		// Gives 2 for chosen 1 and 1 for chosen 2.
		int other = 3 - chosen;
		float start = Bar(other).value;
		Frame(("P" + other + game.GlobalButton.GetComponent<Image>().sprite.name, 1));
		Assert.Equal(start - 10, Bar(other).value);
		Scenes.Wait(3.5f);
		Assert.Equal(start - 10, Bar(other).value);
		Assert.Equal(start - 20, Bar(chosen).value);

		chosen = WaitForGlobalButton();
		float p1 = game.P1Slider.value, p2 = game.P2Slider.value;
		string global = game.GlobalButton.GetComponent<Image>().sprite.name;
		// Pushes the next global button 100 s away, so none shows during the wait below.
		GameManager.MinTimeToNextGlobalInput = GameManager.MaxTimeToNextGlobalInput = 100;
		// With both pressing in one frame, only a player who was not chosen loses 10.
		Frame(("P1" + global, 1), ("P2" + global, 1));
		Scenes.Wait(3.5f);
		Assert.False(game.GlobalButton.activeSelf);
		Assert.Equal(p1 - (chosen == 1 ? 0 : 10), game.P1Slider.value);
		Assert.Equal(p2 - (chosen == 2 ? 0 : 10), game.P2Slider.value);
	}

	[Fact]
	public void HealthDrains10ASecondAndThePlayerAt0Loses()
	{
		StartPlaying();
		float start = game.P1Slider.value;
		Scenes.Wait(1);
		Assert.Equal(start - 10, game.P1Slider.value, 3);

		Frame(("P1A", 1));
		// Player 1 is already behind after the stray press, so at 100 a second player 1 is
		// expected to reach 0 first.
		game.HealthDecreaseOverTime = 100;
		while (game.MainCanvas.activeSelf)
		{
			Frame();
		}
		Assert.True(game.GameOverCanvas.activeSelf);
		Assert.True(game.Player2Win.enabled);
		Assert.False(game.Player1Win.enabled);
		Assert.Empty(Scenes.Lane(1));
		Assert.Empty(Scenes.Lane(2));
	}

	[Fact]
	public void AtTimeUpThePlayerWithMoreHealthWins()
	{
		game.HealthDecreaseOverTime = 0;
		GameManager.MinTimeToNextGlobalInput = GameManager.MaxTimeToNextGlobalInput = 100;
		StartPlaying();
		// Player 2's stray press leaves player 2 behind when time runs out.
		Frame(("P2A", 1));
		// Stops with under half a second left. Game over is expected only after one more second.
		while (game.GameSlider.value > 0.5f)
		{
			Frame();
		}
		Assert.False(game.GameOverCanvas.activeSelf);
		Scenes.Wait(1);
		Assert.True(game.GameOverCanvas.activeSelf);
		Assert.True(game.Player1Win.enabled);
		Assert.False(game.Player2Win.enabled);
	}

	[Fact]
	public void StartAfterGameOverOpensTheMainMenuAndTheNextMatchStartsAtFirstSpeed()
	{
		StartPlaying();
		// Start during a match must keep the same scene.
		Frame(("P1Start", 1));
		Assert.Same(game, Scenes.Game);

		game.HealthDecreaseOverTime = 1000;
		while (!game.GameOverCanvas.activeSelf)
		{
			Frame();
		}
		// After game over, Start loads the main menu, where Scenes.Build leaves Game null.
		Frame(("P2Start", 1));
		Assert.Null(Scenes.Game);
		Assert.NotNull(Scenes.Cube);
		Assert.DoesNotContain(game.gameObject, PlayerLoop.scene);

		// Another match in the same run of the player
		SceneManager.LoadScene("Game");
		Frame();
		// An earlier test set the multiplier to 2, and a new match is expected to reset it to 1.
		Assert.Equal(1, GameManager.SpeedIncreaseMultiplierValue);
	}

	[Fact]
	public void CubeSpinsAndMovesOnlyToMusicBetween60And250Hz()
	{
		// 120 Hz lies in the range, so the cube reaches z 1 in one second. At 44100 Hz it stays
		// put and turns 75 degrees, which is 7.5 a frame.
		Scenes.MusicFrequency = 120;
		SceneManager.LoadScene("MainMenu");
		Scenes.Wait(1);
		Assert.Equal(1, Scenes.Cube.transform.position.z, 3);

		Scenes.MusicFrequency = 44100;
		SceneManager.LoadScene("MainMenu");
		Scenes.Wait(1);
		Assert.Equal(0, Scenes.Cube.transform.position.z);
		Assert.Equal(75, Scenes.Cube.transform.rotation.eulerAngles.z, 3);
	}

	[Fact]
	public void QuitButtonEndsThePlayer()
	{
		SceneManager.LoadScene("MainMenu");
		bool quit = false;
		Action ended = () => quit = true;
		Application.quitting += ended;
		Scenes.QuitButton.Quit();
		// quitting is static, so the handler is removed before later tests run.
		Application.quitting -= ended;
		Assert.True(quit);
	}

	[Fact]
	public void RandomizerPicksEveryValueInItsRange()
	{
		HashSet<Player.IndividualInput> inputs = new HashSet<Player.IndividualInput>();
		HashSet<GameManager.GlobalInput> globals = new HashSet<GameManager.GlobalInput>();
		HashSet<int> players = new HashSet<int>();
		for (int draw = 0; draw < 1000; draw++)
		{
			inputs.Add(Randomizer.GetRandomInput());
			globals.Add(Randomizer.GetRandomGlobalInput());
			players.Add(Randomizer.GetPlayerToPressGlobalButton());
			Assert.InRange(Randomizer.TimeToNextGlobalInput(), GameManager.MinTimeToNextGlobalInput, GameManager.MaxTimeToNextGlobalInput);
		}
		// GetValues is ordered by value, so the drawn set is sorted to compare.
		Assert.Equal(Enum.GetValues<Player.IndividualInput>(), inputs.OrderBy(input => input));
		Assert.Equal(Enum.GetValues<GameManager.GlobalInput>(), globals.OrderBy(global => global));
		Assert.Equal(new[] { 1, 2, 3 }, players.OrderBy(player => player));
	}
}
