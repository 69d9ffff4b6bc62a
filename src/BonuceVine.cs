/*
 * Bonus whose take and reload both do nothing beyond the shared handling.
 */
using UnityEngine;

public class BonuceVine : Bonuce
{
	public override void OnTake ()
	{
	}

	public override void Reload (float difficulty)
	{

	}
}
