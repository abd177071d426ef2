using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	public GameObject ButtonPrefab;

	public GameObject GlobalButton;

	public GameObject ArrowParent;
	public GameObject P1Arrow;
	public GameObject P2Arrow;

	public Slider GlobalButtonTimer;

	public Slider P1Slider;
	public Slider P2Slider;
	public Slider GameSlider;

	public Image P1IncorrectImage;
	public Image P2IncorrectImage;

	public GameObject GameOverCanvas;
	public GameObject MainCanvas;
	public Image Player1Win;
	public Image Player2Win;

	private bool GameOver;

	#region GlobalInput

	/// <summary>
	/// Values start at 1, so a default GlobalInput of 0 names no button.
	/// </summary>
	public enum GlobalInput
	{
		A = 1,
		X,
		Y,
		B,
	}

	private GlobalInput GlobalButtonToPress;

	#endregion GlobalInput

	// Start is called before the first frame update
	void Start()
	{
		player1 = new Player();
		player2 = new Player();
		// Static fields survive scene loads, so the speed-up is reset here for each match.
		SpeedIncreaseMultiplierValue = 1;

		GlobalButtonTimer.maxValue = MaxTimeToPressGlobalInput;
		GlobalButtonTimer.value = MaxTimeToPressGlobalInput;
		GlobalButtonTimer.gameObject.SetActive(false);

		P1Slider.maxValue = 400;
		P1Slider.value = player1.Health;

		P2Slider.maxValue = 400;
		P2Slider.value = player2.Health;

		TimeToNextGlobalInput = MaxTimeToNextGlobalInput;

		GameSlider.maxValue = MaxGameTime;
		GameSlider.value = MaxGameTime;

		GameOverCanvas.SetActive(false);
	}

	public static float MinTimeToNextGlobalInput = 5;
	public static float MaxTimeToNextGlobalInput = 10;

	public static float HealthIncreaseForCorrectInput = 15;
	public static float HealthDecreaseForIncorrectInput = 10;

	public float HealthDecreaseOverTime = 10;
	/// <summary>
	/// The speed of the game increeases every frame by this much
	/// </summary>
	public float SpeedIncreaseMultiplierCONST = 0.005f;
	/// <summary>
	/// Similairly to the const, this one changes the speed equilivalently
	/// </summary>
	public static float SpeedIncreaseMultiplierValue = 1;

	private float TimeToNextGlobalInput;
	private bool TimeToNextGlobalInputFound = true;
	private bool GlobalInputPressed;
	private bool GlobalInputActive;

	private float TimeToNotDoublePress;
	private float TimeToPressGlobalInput;

	// Update is called once per frame
	void Update()
	{
		// The first MaxGraceTime seconds (5) pass with no timers, input or game-over check.
		// GameOver is only acted on after that.
		if (CurrentGraceTime > 0)
		{
			CurrentGraceTime -= Time.deltaTime;
		}
		else if (GameOver)
		{
			if (Input.GetButton("P1Start") || Input.GetButton("P2Start"))
			{
				SceneManager.LoadScene("MainMenu");
			}
		}
		else
		{
			IncreaseAllTimes();

			GlobalTimerLogic();

			PlayerInputLogic();

			PlayerLifeLogic();

			CurrentGameTime -= Time.deltaTime;
			// On a tie neither branch runs, so play goes on with the clock below zero. This check
			// then repeats each frame until the healths differ or one reaches zero.
			if (CurrentGameTime <= 0)
			{
				if (player1.Health > player2.Health)
				{
					Debug.Log("Game Over! Player 1 won. Player 1 health: " + player1.Health + ", Player 2 health: " + player2.Health);
					Winner(1);
				}
				else if (player2.Health > player1.Health)
				{
					Debug.Log("Game Over! Player 2 won. Player 1 health: " + player1.Health + ", Player 2 health: " + player2.Health);
					Winner(2);
				}
			}

			// Winner may have run here or in PlayerLifeLogic. Returning stops new buttons being
			// spawned into the cleared lists.
			if (GameOver) return;

			if (CountdownToNextInput <= 0)
			{
				AddNewInput();
			}
			else
			{
				// The multiplier grows by 0.005 per second of play (see IncreaseAllTimes). With
				// MaxCoutdownToNextInput at 1, a button spawns every 1 s at the start and about
				// every 0.77 s after 60 s, when the multiplier is 1.3.
				CountdownToNextInput -= SpeedIncreaseMultiplierValue * Time.deltaTime;
			}

			//We want to always say the input we need to press
			if (player1.InputGameObjects.Count > 0)
			{
				// Only the head of each queue is flagged, and only when the queue is non-empty.
				player1.InputGameObjects[0].GetComponent<InputLogic>().thisIsNextInput = true;
			}
			if (player2.InputGameObjects.Count > 0)
			{
				player2.InputGameObjects[0].GetComponent<InputLogic>().thisIsNextInput = true;
			}


			//If player has no active inputs, they can't lose points anymore
			bool noneColliding = true;
			foreach (GameObject item in player1.InputGameObjects)
			{
				if (item.GetComponent<InputLogic>().Colliding)
				{
					noneColliding = false;
					break;
				}
			}
			// CanScore is cleared when none of the player's buttons is colliding. That makes a
			// press of the required input count as Incorrect in CheckForInput.
			if (noneColliding)
			{
				player1.CanScore = false;
			}
			noneColliding = true;
			foreach (GameObject item in player2.InputGameObjects)
			{
				if (item.GetComponent<InputLogic>().Colliding)
				{
					noneColliding = false;
					break;
				}
			}
			if (noneColliding)
			{
				player2.CanScore = false;
			}

			P1Slider.value = player1.Health;
			P2Slider.value = player2.Health;

			GameSlider.value = CurrentGameTime;



		}
	}

	private void IncreaseAllTimes()
	{
		//Speed up the speed of the output button speed, this is somewhat other game mechanic
		SpeedIncreaseMultiplierValue += SpeedIncreaseMultiplierCONST * Time.deltaTime;
	}

	public float MaxCoutdownToNextInput = 1f;
	private float CountdownToNextInput = 0;

	/// <summary>
	/// Initialised from the consts, so each loaded scene starts with the full 60 s game and 5 s
	/// grace.
	/// </summary>
	private float CurrentGameTime = MaxGameTime;
	private float CurrentGraceTime = MaxGraceTime;

	public const float MaxGameTime = 60;
	public const float MaxGraceTime = 5;

	#region PlayerStates

	public Player player1;

	public Player player2;

	#endregion PlayerStates

	/// <summary>
	/// Destroying every queued button and emptying both queues makes PlayerInputLogic skip further
	/// checks. GameOver then limits Update to waiting for a start button, and the loser's win image
	/// is hidden.
	/// </summary>
	private void Winner(int winningPlayer)
	{
		foreach (GameObject item in player1.InputGameObjects)
		{
			Destroy(item);
		}
		foreach (GameObject item in player2.InputGameObjects)
		{
			Destroy(item);
		}

		player1.InputGameObjects.Clear();
		player2.InputGameObjects.Clear();

		player1.InputsToPress.Clear();
		player2.InputsToPress.Clear();

		GameOver = true;

		if (winningPlayer == 1)
		{
			MainCanvas.SetActive(false);
			GameOverCanvas.SetActive(true);
			Player2Win.enabled = false;
		}
		else
		{
			MainCanvas.SetActive(false);
			GameOverCanvas.SetActive(true);
			Player1Win.enabled = false;
		}
	}

	public enum InputResult
	{
		Incorrect = -1,
		NoInput,
		Correct
	}


	/// <summary>
	/// Adds a new input to both players (should only do under conditions) and also instantiates the buttons in game
	/// </summary>
	private void AddNewInput()
	{
		// Each player draws an independent random input, so the two queues can differ. Index Count
		// - 1 below is the one just added.
		Player.IndividualInput input = Randomizer.GetRandomInput();
		player1.InputsToPress.Add(input);

		input = Randomizer.GetRandomInput();
		player2.InputsToPress.Add(input);

		CountdownToNextInput = MaxCoutdownToNextInput;

		GameObject obj;
		// The scene needs objects tagged Player1SpawnLocation and Player2SpawnLocation, since
		// FindGameObjectWithTag returns null otherwise. The sprite name must equal the enum name,
		// or stringToSprite logs an error and returns null.
		obj = Instantiate(ButtonPrefab, GameObject.FindGameObjectWithTag("Player1SpawnLocation").transform.position, Quaternion.identity);
		obj.GetComponent<SpriteRenderer>().sprite = stringToSprite(player1.InputsToPress[player1.InputsToPress.Count - 1].ToString());
		obj.GetComponent<InputLogic>().player = player1;
		player1.InputGameObjects.Add(obj);

		obj = Instantiate(ButtonPrefab, GameObject.FindGameObjectWithTag("Player2SpawnLocation").transform.position, Quaternion.identity);
		obj.GetComponent<SpriteRenderer>().sprite = stringToSprite(player2.InputsToPress[player2.InputsToPress.Count - 1].ToString());
		obj.GetComponent<InputLogic>().player = player2;
		player2.InputGameObjects.Add(obj);

	}

	#region GlobalInput

	private int PlayerThatPressedGlobalInput;
	private int PlayerToPressGlobalInput;

	#region GlobalValues

	/// <summary>
	/// How long it will taek after not pressing GlobalInput to pressing it
	/// </summary>
	private const float MaxTimeToNotDoublePress = 1;
	/// <summary>
	/// How logn it will take after seeing GlobalInput to actuall press it (not double to teh MaxTimeToNotDoublePressValue
	/// </summary>
	private const float MaxTimeToPressGlobalInput = 3;

	#endregion

	private bool BothPressedGlobalInput;

	/// <summary>
	/// Handles anything to do with GlobalInput here
	/// </summary>
	private void GlobalTimerLogic()
	{
		// Idle phase: draw a delay and a target (1, 2, or 3 for both), then spin the arrows. Below
		// 2 they point at the target, below 1 they are hidden, and at 0 the button is shown.
		// Active phase: with no press, the target has MaxTimeToPressGlobalInput to answer. After a
		// press, the other player has MaxTimeToNotDoublePress before rewards are settled.
		if (!GlobalInputActive)
		{
			if (!TimeToNextGlobalInputFound)
			{
				TimeToNextGlobalInput = Randomizer.TimeToNextGlobalInput();
				TimeToNextGlobalInputFound = true;

				PlayerToPressGlobalInput = Randomizer.GetPlayerToPressGlobalButton();

				BothPressedGlobalInput = false;

				//Arrow stuff
				ArrowParent.SetActive(true);
				P1Arrow.SetActive(true);
				P2Arrow.SetActive(true);
			}
			else if (TimeToNextGlobalInputFound)
			{
				TimeToNextGlobalInput -= SpeedIncreaseMultiplierValue * Time.deltaTime;
				//So that spinning alwyas starts pointing up, looks nice(r)
				if (TimeToNextGlobalInput < 1)
				{
					ArrowParent.SetActive(false);
				}
				else if (TimeToNextGlobalInput < 2)
				{
					// Resetting the rotation before showing the target arrows makes them point the
					// same way every time.
					ArrowParent.transform.rotation = Quaternion.identity;
					switch (PlayerToPressGlobalInput)
					{
						case 1:
							P1Arrow.SetActive(true);
							P2Arrow.SetActive(false);
							break;
						case 2:
							P1Arrow.SetActive(false);
							P2Arrow.SetActive(true);
							break;
						case 3:
							P1Arrow.SetActive(true);
							P2Arrow.SetActive(true);
							break;
					}
				}
				else
				{
					// Turns 10 degrees per frame, so the spin speed follows the frame rate.
					ArrowParent.transform.Rotate(0, 0, 10f);
				}
			}


			if (TimeToNextGlobalInput <= 0)
			{
				GlobalInputPressed = false;
				GlobalInputActive = true;
				GlobalButton.SetActive(true);

				GlobalButtonToPress = Randomizer.GetRandomGlobalInput();
				GlobalButton.GetComponent<Image>().sprite = stringToSprite(GlobalButtonToPress.ToString());

				TimeToPressGlobalInput = MaxTimeToPressGlobalInput;
				TimeToNotDoublePress = MaxTimeToNotDoublePress;
			}
		}
		else
		{
			// 0 means nobody has pressed yet, 1 or 2 the player who pressed first, and 3 both in
			// the same frame.
			if (PlayerThatPressedGlobalInput == 0)
			{
				TimeToPressGlobalInput -= SpeedIncreaseMultiplierValue * Time.deltaTime;
				// The timer bar is shown only while nobody has pressed, counting down from 3 at
				// the speed multiplier.
				GlobalButtonTimer.gameObject.SetActive(true);
				GlobalButtonTimer.value = TimeToPressGlobalInput;
				if (TimeToPressGlobalInput <= 0)
				{
					GlobalButton.SetActive(false);
					PlayerThatPressedGlobalInput = 0;
					GlobalInputActive = false;
					TimeToNextGlobalInputFound = false;
					GlobalButtonTimer.gameObject.SetActive(false);
					GlobalButtonTimer.value = MaxTimeToPressGlobalInput;
					switch (PlayerToPressGlobalInput)
					{
						case 1:
							P1IncorrectImage.gameObject.SetActive(true);
							P1IncorrectImageTimer = MaxTimeForIncorrectImageShown;
							// Missing the global input costs double: 2 × 10 = 20 health for each
							// targeted player. The default branch covers target 3.
							player1.DecreaseHealthBy(HealthDecreaseForIncorrectInput * 2);
							break;
						case 2:
							P2IncorrectImage.gameObject.SetActive(true);
							P2IncorrectImageTimer = MaxTimeForIncorrectImageShown;
							player2.DecreaseHealthBy(HealthDecreaseForIncorrectInput * 2);
							break;
						default:
							P1IncorrectImage.gameObject.SetActive(true);
							P2IncorrectImage.gameObject.SetActive(true);
							P1IncorrectImageTimer = MaxTimeForIncorrectImageShown;
							P2IncorrectImageTimer = MaxTimeForIncorrectImageShown;
							player1.DecreaseHealthBy(HealthDecreaseForIncorrectInput * 2);
							player2.DecreaseHealthBy(HealthDecreaseForIncorrectInput * 2);
							break;
					}
				}
			}
			else
			{
				//If time to not double has already been reached stop decreasing it
				//It will still be negative, but that is okay because we don't need a precise value for it
				//Its only for logical processes, can't say if that's true for time to pressglobalinput
				//but its fairly unlikely to produce any big glitches
				if (PlayerThatPressedGlobalInput != 0)
				{
					TimeToNotDoublePress -= SpeedIncreaseMultiplierValue * Time.deltaTime;
				}
				if (TimeToNotDoublePress <= 0)
				{
					//Stagger the score increase using this method, because if we don't set BothPressedGlobalInput to true
					//then during TimeToNotDoublePress that GlobalInput would not be set to input.
					if (!BothPressedGlobalInput)
					{
						switch (PlayerToPressGlobalInput)
						{
							case 1:
								if (PlayerThatPressedGlobalInput == 1)
								{
									player1.IncreaseHealthBy(HealthIncreaseForCorrectInput);
								}
								break;
							case 2:
								if (PlayerThatPressedGlobalInput == 2)
								{
									player2.IncreaseHealthBy(HealthIncreaseForCorrectInput);
								}
								break;
							default:
								player1.IncreaseHealthBy(HealthIncreaseForCorrectInput);
								player2.IncreaseHealthBy(HealthIncreaseForCorrectInput);
								break;
						}
					}
					GlobalButton.SetActive(false);
					GlobalInputActive = false;
					TimeToNextGlobalInputFound = false;
					GlobalButtonTimer.gameObject.SetActive(false);
					GlobalButtonTimer.value = MaxTimeToPressGlobalInput;
					PlayerThatPressedGlobalInput = 0;
				}
			}
		}
		// GlobalInputPressed starts false, so the first call clears TimeToNextGlobalInputFound and
		// the next idle call draws a random delay in place of the one set in Start. Showing the
		// button also clears it. That changes nothing, because both ways out of the active state
		// clear it again.
		if (!GlobalInputPressed)
		{
			GlobalInputPressed = true;
			if (GlobalInputPressed)
			{
				TimeToNextGlobalInputFound = false;
			}
		}
	}

	#endregion GlobalInput

	#region PlayerInput

	/// <summary>
	/// All the logic that applies to player input, going to complex for category of GlobalTimerLogic, hence this comment
	/// </summary>
	private void PlayerInputLogic()
	{
		#region DecreaseImageTimers
		//If the incorrect input image has been shown for over
		//MaxTimeForIncorrectImageShown then dont display it anymore
		if (P1IncorrectImageTimer > 0)
		{
			P1IncorrectImageTimer -= SpeedIncreaseMultiplierValue * Time.deltaTime;
		}
		else
		{
			P1IncorrectImageTimer = 0;
			P1IncorrectImage.gameObject.SetActive(false);
		}
		if (P2IncorrectImageTimer > 0)
		{
			P2IncorrectImageTimer -= SpeedIncreaseMultiplierValue * Time.deltaTime;
		}
		else
		{
			P2IncorrectImageTimer = 0;
			P2IncorrectImage.gameObject.SetActive(false);
		}
		#endregion

		//Global Input Logic
		if (GlobalInputActive)
		{
			//The two lines below are the part of the code that handles checking to see if
			//they have already pressed othe other players button
			if (PlayerThatPressedGlobalInput == 0)
			{
				// GetButtonDown is true only on the frame of the press, so this branch needs both
				// players in the same frame.
				if(CheckGlobalInputPress(1) && CheckGlobalInputPress(2))
				{
					BothPressedGlobalInput = true;
					PlayerThatPressedGlobalInput = 3;
					switch (PlayerToPressGlobalInput)
					{
						case 1:
							P2IncorrectImage.gameObject.SetActive(true);
							P2IncorrectImageTimer = MaxTimeForIncorrectImageShown;
							player2.DecreaseHealthBy(HealthDecreaseForIncorrectInput);
							break;
						case 2:
							P1IncorrectImage.gameObject.SetActive(true);
							P1IncorrectImageTimer = MaxTimeForIncorrectImageShown;
							player1.DecreaseHealthBy(HealthDecreaseForIncorrectInput);
							break;
						case 3:
							P1IncorrectImage.gameObject.SetActive(true);
							P2IncorrectImage.gameObject.SetActive(true);
							P1IncorrectImageTimer = MaxTimeForIncorrectImageShown;
							P2IncorrectImageTimer = MaxTimeForIncorrectImageShown;
							player1.DecreaseHealthBy(HealthDecreaseForIncorrectInput);
							player2.DecreaseHealthBy(HealthDecreaseForIncorrectInput);
							break;
					}
				}
				else if (CheckGlobalInputPress(1) && !CheckGlobalInputPress(2))
				{
					if (PlayerToPressGlobalInput == 1 || PlayerToPressGlobalInput == 3)
					{
						PlayerThatPressedGlobalInput = 1;
					}
					else
					{
						// A wrong player's press is charged but not recorded, so they are charged
						// again on each further press while the button is active.
						P1IncorrectImage.gameObject.SetActive(true);
						P1IncorrectImageTimer = MaxTimeForIncorrectImageShown;
						player1.DecreaseHealthBy(HealthDecreaseForIncorrectInput);
					}
				}
				else if (!CheckGlobalInputPress(1) && CheckGlobalInputPress(2))
				{
					if (PlayerToPressGlobalInput == 2 || PlayerToPressGlobalInput == 3)
					{
						PlayerThatPressedGlobalInput = 2;
					}
					else
					{
						P2IncorrectImage.gameObject.SetActive(true);
						P2IncorrectImageTimer = MaxTimeForIncorrectImageShown;
						player2.DecreaseHealthBy(HealthDecreaseForIncorrectInput);
					}
				}
			}
			else
			{
				// Reached only within MaxTimeToNotDoublePress after the first press. Target 2
				// never meets player 1 recorded here, since such a press is charged instead of
				// recorded.
				if (PlayerThatPressedGlobalInput == 1 && CheckGlobalInputPress(2))
				{
					BothPressedGlobalInput = true;
					switch (PlayerToPressGlobalInput)
					{
						case 1:
							P2IncorrectImage.gameObject.SetActive(true);
							P2IncorrectImageTimer = MaxTimeForIncorrectImageShown;
							player2.DecreaseHealthBy(HealthDecreaseForIncorrectInput);
							break;
						case 3:
							P1IncorrectImage.gameObject.SetActive(true);
							P2IncorrectImage.gameObject.SetActive(true);
							P1IncorrectImageTimer = MaxTimeForIncorrectImageShown;
							P2IncorrectImageTimer = MaxTimeForIncorrectImageShown;
							player1.DecreaseHealthBy(HealthDecreaseForIncorrectInput);
							player2.DecreaseHealthBy(HealthDecreaseForIncorrectInput);
							break;
					}
				}
				if (PlayerThatPressedGlobalInput == 2 && CheckGlobalInputPress(1))
				{
					BothPressedGlobalInput = true;
					switch (PlayerToPressGlobalInput)
					{
						case 2:
							P1IncorrectImage.gameObject.SetActive(true);
							P1IncorrectImageTimer = MaxTimeForIncorrectImageShown;
							player1.DecreaseHealthBy(HealthDecreaseForIncorrectInput);
							break;
						case 3:
							P1IncorrectImage.gameObject.SetActive(true);
							P2IncorrectImage.gameObject.SetActive(true);
							P1IncorrectImageTimer = MaxTimeForIncorrectImageShown;
							P2IncorrectImageTimer = MaxTimeForIncorrectImageShown;
							player1.DecreaseHealthBy(HealthDecreaseForIncorrectInput);
							player2.DecreaseHealthBy(HealthDecreaseForIncorrectInput);
							break;
					}
				}
			}
		}

		// CheckForInput reads InputsToPress[0], so it is only called with a non-empty queue.
		if (player1.InputsToPress.Count > 0)
		{
			switch (CheckForInput(1))
			{
				case InputResult.Incorrect:
					// Axes report every frame while held, so the penalty is taken only once per
					// hold. The next frame with no press rearms it.
					if (!player1.ButtonPressedRecently)
					{
						player1.DecreaseHealthBy(HealthDecreaseForIncorrectInput);
						P1IncorrectImage.gameObject.SetActive(true);
						P1IncorrectImageTimer = MaxTimeForIncorrectImageShown;
						// Ensuring that we only deduct on first incorrect input
						player1.ButtonPressedRecently = true;
					}
					break;
				case InputResult.NoInput:
					player1.ButtonPressedRecently = false;
					break;
				case InputResult.Correct:
					player1.IncreaseHealthBy(HealthIncreaseForCorrectInput);
					// InputsToPress and InputGameObjects stay parallel: index 0 of each is the
					// same button, so both lose their head together.
					player1.InputsToPress.RemoveAt(0);
					Destroy(player1.InputGameObjects[0]);
					player1.InputGameObjects.RemoveAt(0);
					// Setting this keeps a still-held press from being charged against the new
					// head on the next frame.
					player1.ButtonPressedRecently = true;
					break;
			}
		}

		if (player2.InputsToPress.Count > 0)
		{
			switch (CheckForInput(2))
			{
				case InputResult.Incorrect:
					if (!player2.ButtonPressedRecently)
					{
						player2.DecreaseHealthBy(HealthDecreaseForIncorrectInput);
						P2IncorrectImage.gameObject.SetActive(true);
						P2IncorrectImageTimer = MaxTimeForIncorrectImageShown;
						player2.ButtonPressedRecently = true;
					}
					break;
				case InputResult.NoInput:
					player2.ButtonPressedRecently = false;
					break;
				case InputResult.Correct:
					player2.IncreaseHealthBy(HealthIncreaseForCorrectInput);
					player2.InputsToPress.RemoveAt(0);
					Destroy(player2.InputGameObjects[0]);
					player2.InputGameObjects.RemoveAt(0);
					player2.ButtonPressedRecently = true;
					break;
			}
		}
	}

	#endregion PlayerInput

	#region PlayerLife

	/// <summary>
	/// Handles stuff to do with the players life bar
	/// </summary>
	private void PlayerLifeLogic()
	{
		player1.DecreaseHealthBy(HealthDecreaseOverTime * Time.deltaTime);
		player2.DecreaseHealthBy(HealthDecreaseOverTime * Time.deltaTime);

		if (player1.Health <= 0)
		{
			Winner(2);
		}
		if (player2.Health <= 0)
		{
			Winner(1);
		}
	}

	#endregion PlayerLife

	#region Input

	/// <summary>
	/// How far an axis has to be pushed before it counts as a press
	/// </summary>
	private const float PressDeadzone = 0.2f;

	/// <summary>
	/// Checks for Correct,Incorrect and no inputs
	/// </summary>
	/// <param name="playerCheckingFor"> Which player is being checked</param>
	private InputResult CheckForInput(int playerCheckingFor)
	{
		// Any press other than the head of the queue is checked first. Pressing the required input
		// together with another one in the same frame therefore counts as Incorrect.
		if (CheckIfAnyKeyPress(playerCheckingFor, false)) return InputResult.Incorrect;

		switch (playerCheckingFor)
		{
			case (1):

				//If user has pressed more than one key they aren't allowed to score
				if (!player1.CanScore && CheckIfAnyKeyPress(playerCheckingFor, true)) return InputResult.Incorrect;

				if (HasPlayerClickedInput(playerCheckingFor, player1.InputsToPress[0])) return InputResult.Correct;

				break;
			case 2:

				//If user has pressed more than one key they aren't allowed to score
				if (!player2.CanScore && CheckIfAnyKeyPress(playerCheckingFor, true)) return InputResult.Incorrect;

				if (HasPlayerClickedInput(playerCheckingFor, player2.InputsToPress[0])) return InputResult.Correct;

				break;
			default:

				break;

		}
		//If we have gotten this far then there was no input
		return InputResult.NoInput;
	}

	/// <summary>
	/// Just 30 odd lines of long hand if statments to see if the user has pressed in their required button
	/// </summary>
	private bool HasPlayerClickedInput(int playerNumber, Player.IndividualInput input)
	{
		switch (input)
		{
			case Player.IndividualInput.RT:
				// Axes must be pushed fully, to exactly 1 or -1, to score, while
				// CheckIfAnyKeyPress already reacts at 0.2. A partial push of the required
				// direction therefore returns NoInput. Each "P" + number + name must exist in the
				// Input Manager, since Unity throws for an undefined axis or button.
				if (Input.GetAxis("P" + playerNumber + "RT") == 1) { return true; }
				break;
			case Player.IndividualInput.LT:
				if (Input.GetAxis("P" + playerNumber + "LT") == 1) { return true; }
				break;
			case Player.IndividualInput.RB:
				if (Input.GetButtonDown("P" + playerNumber + "RB")) { return true; }
				break;
			case Player.IndividualInput.LB:
				if (Input.GetButtonDown("P" + playerNumber + "LB")) { return true; }
				break;
			case Player.IndividualInput.LU:
				if (Input.GetAxis("P" + playerNumber + "LeftVertical") == -1) { return true; }
				break;
			case Player.IndividualInput.LL:
				if (Input.GetAxis("P" + playerNumber + "LeftHorizontal") == -1) { return true; }
				break;
			case Player.IndividualInput.LR:
				if (Input.GetAxis("P" + playerNumber + "LeftHorizontal") == 1) { return true; }
				break;
			case Player.IndividualInput.LD:
				if (Input.GetAxis("P" + playerNumber + "LeftVertical") == 1) { return true; }
				break;
			case Player.IndividualInput.LC:
				if (Input.GetButtonDown("P" + playerNumber + "LeftStick")) { return true; }
				break;
			case Player.IndividualInput.RU:
				if (Input.GetAxis("P" + playerNumber + "RightVertical") == -1) { return true; }
				break;
			case Player.IndividualInput.RL:
				if (Input.GetAxis("P" + playerNumber + "RightHorizontal") == -1) { return true; }
				break;
			case Player.IndividualInput.RR:
				if (Input.GetAxis("P" + playerNumber + "RightHorizontal") == 1) { return true; }
				break;
			case Player.IndividualInput.RD:
				if (Input.GetAxis("P" + playerNumber + "RightVertical") == 1) { return true; }
				break;
			case Player.IndividualInput.RC:
				if (Input.GetButtonDown("P" + playerNumber + "RightStick")) { return true; }
				break;
			case Player.IndividualInput.DU:
				// D-pad vertical is inverted against the sticks: DU is +1 where LU and RU are -1.
				if (Input.GetAxis("P" + playerNumber + "DPADVertical") == 1) { return true; }
				break;
			case Player.IndividualInput.DL:
				if (Input.GetAxis("P" + playerNumber + "DPADHorizontal") == -1) { return true; }
				break;
			case Player.IndividualInput.DR:
				if (Input.GetAxis("P" + playerNumber + "DPADHorizontal") == 1) { return true; }
				break;
			case Player.IndividualInput.DD:
				if (Input.GetAxis("P" + playerNumber + "DPADVertical") == -1) { return true; }
				break;
			default:
				Debug.LogError("We could not find the input.");
				break;
		}
		return false;
	}

	/// <summary>
	/// Just a slight variation on CheckForInput, but more generalised for either acceptable or incorrect pressing it doesn't care which
	/// SIMILARLY combines with GlobalInput logic, but less stringently than CheckGlobalInputPress
	/// </summary>
	/// <param name="onlyIncludeRequiredPressOtherwiseDontInclude">Plaintext why</param>
	private bool CheckIfAnyKeyPress(int playerNumber, bool onlyIncludeRequiredPressOtherwiseDontInclude)
	{
		// With the flag false, every input except the head of the queue counts. With it true, only
		// the head counts. Both modes read InputsToPress[0], so the queue must not be empty.
		foreach (var item in Enum.GetNames(typeof(Player.IndividualInput)))
		{
			//If onlyinclude is false we don't want to include it if it IS the input for the player to press
			if (onlyIncludeRequiredPressOtherwiseDontInclude)
			{
				switch (playerNumber)
				{
					case (1):
						if (item != player1.InputsToPress[0].ToString()) continue;
						break;
					case (2):
						if (item != player2.InputsToPress[0].ToString()) continue;
						break;
				}
			}
			else //Spaced out IFs to make it easier to read probably
			{
				switch (playerNumber)
				{
					//If players to press first input is the current input then don't take it as a valid input for onlyinclude==false
					case (1):
						if (item == player1.InputsToPress[0].ToString()) continue;
						break;
					case (2):
						if (item == player2.InputsToPress[0].ToString()) continue;
						break;
				}
			}


			if (item != null)
			{
				switch (item)
				{
					case "RT":
						if (Input.GetAxis("P" + playerNumber + "RT") >= PressDeadzone) { return true; }
						break;
					case "LT":
						if (Input.GetAxis("P" + playerNumber + "LT") >= PressDeadzone) { return true; }
						break;
					case "RB":
						if (Input.GetButtonDown("P" + playerNumber + "RB")) { return true; }
						break;
					case "LB":
						if (Input.GetButtonDown("P" + playerNumber + "LB")) { return true; }
						break;
					case "LU":
						if (Input.GetAxis("P" + playerNumber + "LeftVertical") <= -PressDeadzone) { return true; }
						break;
					case "LL":
						if (Input.GetAxis("P" + playerNumber + "LeftHorizontal") <= -PressDeadzone) { return true; }
						break;
					case "LR":
						if (Input.GetAxis("P" + playerNumber + "LeftHorizontal") >= PressDeadzone) { return true; }
						break;
					case "LD":
						if (Input.GetAxis("P" + playerNumber + "LeftVertical") >= PressDeadzone) { return true; }
						break;
					case "LC":
						if (Input.GetButtonDown("P" + playerNumber + "LeftStick")) { return true; }
						break;
					case "RU":
						if (Input.GetAxis("P" + playerNumber + "RightVertical") <= -PressDeadzone) { return true; }
						break;
					case "RL":
						if (Input.GetAxis("P" + playerNumber + "RightHorizontal") <= -PressDeadzone) { return true; }
						break;
					case "RR":
						if (Input.GetAxis("P" + playerNumber + "RightHorizontal") >= PressDeadzone) { return true; }
						break;
					case "RD":
						if (Input.GetAxis("P" + playerNumber + "RightVertical") >= PressDeadzone) { return true; }
						break;
					case "RC":
						if (Input.GetButtonDown("P" + playerNumber + "RightStick")) { return true; }
						break;
					case "DU":
						if (Input.GetAxis("P" + playerNumber + "DPADVertical") >= PressDeadzone) { return true; }
						break;
					case "DL":
						if (Input.GetAxis("P" + playerNumber + "DPADHorizontal") <= -PressDeadzone) { return true; }
						break;
					case "DR":
						if (Input.GetAxis("P" + playerNumber + "DPADHorizontal") >= PressDeadzone) { return true; }
						break;
					case "DD":
						if (Input.GetAxis("P" + playerNumber + "DPADVertical") <= -PressDeadzone) { return true; }
						break;
				}
			}
		}

		//If we are checking the list without the required input to press in it, check the other button inputs as well
		if (!onlyIncludeRequiredPressOtherwiseDontInclude)
		{
			foreach (var item in Enum.GetNames(typeof(GlobalInput)))
			{
				// GlobalButtonToPress starts at 0, which names no member, so before the first
				// global input all four face buttons count as wrong. Afterwards the last chosen
				// one stays exempt even while no global input is active.
				if (item == GlobalButtonToPress.ToString()) continue;
				if (Input.GetButtonDown("P" + playerNumber + item))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Called when either player clicks anything after GlobalInputActive
	/// </summary>
	private bool CheckGlobalInputPress(int playerNumber)
	{
		// Button names are built as "P1A", "P2Y" and so on, so the Input Manager must define one
		// per player and face button.
		if (Input.GetButtonDown("P" + playerNumber + GlobalButtonToPress.ToString()))
		{
			return true;
		}
		else return false;
	}

	#endregion Input

	/// <summary>
	/// Casts a string to a sprite via a list of elegible sprites loaded in by unity
	/// </summary>
	private Sprite stringToSprite(string SpriteName)
	{
		// Returns the first sprite whose name matches exactly. On no match it logs an error and
		// returns null.
		foreach (var item in ButtonSprites)
		{
			if (item.name == SpriteName)
			{
				return item;
			}
		}
		Debug.LogError("Could not find a sprite with name " + SpriteName);
		return null;
	}

	public Sprite[] ButtonSprites;

	#region IncorrectTextTempraryVisibalBoolsAndTimers

	/// <summary>
	/// The image timers are decremented at the game speed multiplier, so the 0.5 s shortens as play
	/// speeds up: at multiplier 1.3 it lasts about 0.38 s.
	/// </summary>
	public const float MaxTimeForIncorrectImageShown = 0.5f;
	/// <summary>
	/// Temprarily shows that the player has made an incorrect input when no valid user input is there
	/// </summary>
	private float P1IncorrectImageTimer;
	private float P2IncorrectImageTimer;

	#endregion IncorrectTextTempraryVisibalBoolsAndTimers
}
