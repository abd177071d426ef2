using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One player's state: their health, the inputs they still have to press and those inputs' buttons in game
/// </summary>
public class Player
{
	public enum IndividualInput
	{
		RT,
		LT,
		RB,
		LB,
		LU,
		LL,
		LR,
		LD,
		LC,
		RU,
		RL,
		RR,
		RD,
		RC,
		DU,
		DL,
		DR,
		DD,
	}

	/// <summary>
	/// Starts at half of the health bar's 400, so that it can rise and fall
	/// </summary>
	public float Health = 200;

	public bool CanScore;
	public bool ButtonPressedRecently;

	public List<IndividualInput> InputsToPress = new List<IndividualInput>();
	public List<GameObject> InputGameObjects = new List<GameObject>();

	public void IncreaseHealthBy(float amount)
	{
		Health += amount;
	}

	public void DecreaseHealthBy(float amount)
	{
		Health -= amount;
	}
}
