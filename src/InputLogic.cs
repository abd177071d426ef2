using UnityEngine;

/// <summary>
/// The script on the button prefab: moves the button from its spawn point down through the players' hit area
/// </summary>
public class InputLogic : MonoBehaviour
{
	public Player player;
	/// <summary>
	/// Set by GameManager on the first button of its player's queue, which is then tinted
	/// </summary>
	public bool thisIsNextInput;

	public float Speed = 2;
	/// <summary>
	/// The hit area is between these heights: the engine has no physics here, so the button checks its own position
	/// </summary>
	public float HitAreaTop = 0.5f;
	public float HitAreaBottom = -0.5f;

	public bool Colliding;

	// Update is called once per frame
	void Update()
	{
		transform.Translate(0, -Speed * GameManager.SpeedIncreaseMultiplierValue * Time.deltaTime, 0);

		Colliding = transform.position.y <= HitAreaTop && transform.position.y >= HitAreaBottom;
		if (Colliding)
		{
			player.CanScore = true;
		}

		if (thisIsNextInput)
		{
			GetComponent<SpriteRenderer>().color = Color.yellow;
		}
	}
}
