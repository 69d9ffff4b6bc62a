/*
 * Bonus that counts a pickup and doubles circle pickups through the snake for five seconds.
 */
using UnityEngine;

public class BonuceCarrot : Bonuce
{
	private float _difficulty = 1f;

	public override void OnTake ()
	{
		GameController.Instance.ResultBonuses += 1;
		GameController.Instance.snakeInGame.StartCirclesMultiplier(_difficulty);
	}

	public override void Reload (float difficulty)
	{
	}
}
