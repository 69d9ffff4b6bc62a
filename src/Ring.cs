/*
 * Bonus that adds circlesBonus times the current circle multiplier to the player's circles and
 * shows that amount rounded; with the default of 5 under a doubled multiplier, this is 10.
 */
using UnityEngine;

public class Ring : Bonuce
{
    public float circlesBonus = 5f;

    public override string GetDescription() 
	{
		return "+" + Mathf.RoundToInt (circlesBonus * GameController.Instance.multiplierCircles);
	}

    public override void OnTake()
    {
        base.OnTake();
        GameController.Instance.ResultBonuses += 1;
		GameController.Instance.currentCircles += circlesBonus * GameController.Instance.multiplierCircles;
        GameController.Instance.UpdateCirclesCounter();
    }

    public override void Reload(float difficulty)
    {

    }
}
