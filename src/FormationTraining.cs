using UnityEngine;

/// <summary>
/// Short tutorial: hints at fixed indices, then at toGame it hands over to a difficulty level.
/// </summary>
public class FormationTraining : FormingAlgorithm
{
	#region CONST

	private const int collectFormation = 5; // Show "collect" formation on this formation Num. ADDITIONAL LOGIC ADD HERE IF CHANGED.
	private const int avoidFormation = 12; // Show "avoid" formation on this formation Num. ADDITIONAL LOGIC ADD HERE IF CHANGED.
	private const int breakSmallest = 19; // Show "break_smallest" formation on this formation Num. ADDITIONAL LOGIC ADD HERE IF CHANGED.
	/// <summary>
	/// Everything past this index depends on the difficulty switch below replacing this algorithm.
	/// </summary>
	private const int toGame = 25; // end of tutorial

	#endregion

	#region PRIVATE METHODS

	/// <summary>
	/// Only the four indices below produce anything. Every other index stays empty.
	/// </summary>
	private void FormTrainingFormation()
	{
		if (Index == collectFormation)
		{
			randomFormation.FormStageCanvas(LocaliseManager.Instance.GetTextForKey("$collect"));
			randomFormation5x5.FormNumber(2, 2, Random.Range(7, 10));
		}
		else if (Index == avoidFormation)
		{
			randomFormation.FormStageCanvas(LocaliseManager.Instance.GetTextForKey("$avoid"));
			randomFormation5x5.Form3SmallWalls6Blocks(1, 3);
		}
		else if (Index == breakSmallest)
		{
			randomFormation.FormStageCanvas(LocaliseManager.Instance.GetTextForKey("$break_smallest"));	
			randomFormation.FormLineWithCheckpoint(2, 1, 5);
		}
		else if (Index == toGame)
		{
			randomFormation.FormStageCanvas(LocaliseManager.Instance.GetTextForKey("$play_stage"));
			var gameController = GameController.Instance;
			// Returns to the previous difficulty, unless there was none or it was training itself.
			// In that case it starts at Difficulty1, so the tutorial does not loop.
			if (gameController.PreviousFormationDifficulty == FormatoinDifficultyType.Empty ||
			    gameController.PreviousFormationDifficulty ==FormatoinDifficultyType.Training)
			{
				gameController.FormationDifficulty = FormatoinDifficultyType.Difficulty1;
			}
			else
			{
				gameController.FormationDifficulty = gameController.PreviousFormationDifficulty;
			}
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
