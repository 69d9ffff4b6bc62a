/*
 * Bonus that takes a rounded third of the player's circles; GetDescription shows the amount from
 * the last take, e.g. 10 circles lose 3.
 */
using UnityEngine;

public class BonuceMine: Bonuce
{
	public float circlesBonus = 5f;
	private int damage;

	public override string GetDescription ()
	{
		// Reads the value set by OnTake, so it is meaningful only after a take.
		return "Mine! " + "-" + damage;
	}

	public override void OnTake ()
	{
		base.OnTake ();
		GameController.Instance.ResultBonuses += 1;
		damage = Mathf.RoundToInt (GameController.Instance.currentCircles / 3f);
		GameController.Instance.currentCircles -= damage;
		GameController.Instance.UpdateCirclesCounter ();
	}

	public override void Reload (float difficulty)
	{

	}
}
