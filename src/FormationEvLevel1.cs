/*
 * Plays a fixed sequence keyed entirely on Index: FormPrepared and FormRandom both run the same
 * method, and every other forming step is empty. Indices below 6 and from 80 up produce nothing;
 * in between, bands of Index alternate localised captions with simple numbers, block lines and
 * walls, and set the snake's target speed at chosen indices.
 */
using UnityEngine;

public class FormationEvLevel1 : FormingAlgorithm
{
	#region PRIVATE METHODS

	private void FormTrainingFormation()
	{
		if (Index < 6)
		{
			return;
		}

		if (Index < 20)
		{
			if (Index == 7)
			{
				// Speed changes happen only on exact indices, so they rely on this method running
				// for each Index in turn.
				GameController.Instance.snakeInGame.setTargetSpeedInPercent(0.5f);
			}

			if (Index % 2 == 0)
			{
				randomFormation.FormLineWithOneMin(2, 0, 1, 10);
			}
			else if (Index % 2 == 1)
			{
				randomFormation.FormStageCanvas(LocaliseManager.Instance.GetTextForKey("$avoid"));
			}
		}
		else if (Index < 30)
		{
			if (Index % 2 == 0)
			{
				randomFormation5x5.FormNumber(2, 2, Random.Range(1, 1));
			}
			else if (Index % 2 == 1)
			{
				if (Index % 4 == 1)
				{
					randomFormation.FormStageCanvas(LocaliseManager.Instance.GetTextForKey("$collect"));
				}

				if (Index % 4 == 3)
				{
					randomFormation.FormStageCanvas(LocaliseManager.Instance.GetTextForKey("$thisIsYourLife"));
				}
			}
		}
		else if (Index < 60)
		{
			if (Index == 30)
			{
				GameController.Instance.snakeInGame.setTargetSpeedInPercent(0);
			}

			if (Index % 3 == 0)
			{
				// The same number, 1 to 3, is passed to both calls.
				int number = Random.Range(1, 4);
				randomFormation5x5.FormNumber(2, 0, number);
				randomFormation.FormLineWithOneMin(4, number, 10, 50);
			}
			else if (Index % 3 == 1)
			{
				randomFormation.FormStageCanvas(LocaliseManager.Instance.GetTextForKey("$break_smallest"));
			}
		}
		else if (Index < 80)
		{
			// Runs before the early returns below, so indices 60 to 70 ramp speed in steps: 60
			// gives 0, 65 gives 0.5, 70 gives 1.
			if (Index <= 70)
			{
				GameController.Instance.snakeInGame.setTargetSpeedInPercent((Index - 60) * 0.1f);
			}
			
			if (Index == 60)
			{
				randomFormation5x5.FormNumber(2, 0, Random.Range(4, 9));
				return;
			}

			else if (Index == 61)
			{
				return;
			}
			else if (Index == 65)
			{
				randomFormation5x5.FormNumber(2, 4, Random.Range(4, 9));
				return;
			}
			else if (Index == 66)
			{
				return;
			}
			else if (Index == 70)
			{
				randomFormation5x5.FormNumber(2, 4, Random.Range(4, 9));
				return;
			}
			else if (Index == 71)
			{
				return;
			}
			else if (Index % 4 == 0)
			{
				randomFormation.FormStageCanvas(LocaliseManager.Instance.GetTextForKey("$avoid"));
			}
			else if (Index % 4 == 2)
			{
				randomFormation.FormStageCanvas(LocaliseManager.Instance.GetTextForKey("$break_smallest"));
			}

			// Reached by every index in this band not returned from above; for example 62 gets the
			// break_smallest caption plus walls, 63 only walls.
			randomFormation5x5.Form3SmallWalls6Blocks(1, 3);
		}
	}

	#endregion

	#region IMPLEMENTATION OF FORMING INTERFACE

	public override void FormPrepared()
	{
		FormTrainingFormation();
	}

	public override void FormRandom()
	{
		FormTrainingFormation();
	}

	public override void FormBonuceBlocks()
	{
	}

	public override void FormFences()
	{
	}

	public override void FormLineWithCheckpoint()
	{
	}

	public override void FormRandomBlocks()
	{
	}

	public override void FormRandomNumbers()
	{
	}

	#endregion
}
