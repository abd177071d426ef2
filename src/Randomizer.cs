using UnityEngine;

/// <summary>
/// The game's random picks
/// </summary>
public static class Randomizer
{
	public static Player.IndividualInput GetRandomInput()
	{
		return (Player.IndividualInput)Random.Range(0, System.Enum.GetNames(typeof(Player.IndividualInput)).Length);
	}

	public static GameManager.GlobalInput GetRandomGlobalInput()
	{
		return (GameManager.GlobalInput)Random.Range((int)GameManager.GlobalInput.A, (int)GameManager.GlobalInput.B + 1);
	}

	public static float TimeToNextGlobalInput()
	{
		return Random.Range(GameManager.MinTimeToNextGlobalInput, GameManager.MaxTimeToNextGlobalInput);
	}

	/// <summary>
	/// 1 or 2 for that player, 3 for both
	/// </summary>
	public static int GetPlayerToPressGlobalButton()
	{
		return Random.Range(1, 4);
	}
}
