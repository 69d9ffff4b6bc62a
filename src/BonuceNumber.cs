using UnityEngine;

/// <summary>
/// The numbered circle. Each digit has its own prefab, so bonusToScore is set on the prefab.
/// </summary>
public class BonuceNumber : Bonuce
{
	public int bonusToScore = 1;

	public int CellX{get; set;}
	public int CellY{get; set;}

	public override string GetDescription ()
	{
		return "+" + Mathf.RoundToInt (bonusToScore * GameController.Instance.multiplierCircles);
	}

	public override void OnTake ()
	{
		base.OnTake ();
		GameController.Instance.currentCircles += bonusToScore * GameController.Instance.multiplierCircles;
		GameController.Instance.UpdateCirclesCounter ();
	}

	public override void Reload (float difficulty)
	{

	}
}
