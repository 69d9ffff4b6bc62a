/*
 * Builds obstacle formations for the third and hardest tier shown here, through the shared
 * randomFormation and randomFormation5x5 helpers. FormRandom runs four passes in turn: blocks, a
 * possible boost block, fences, then numbers. FormPrepared chooses a hand-made layout, mostly
 * followed by random numbers, and a static flag stops two prepared line layouts from appearing
 * back to back. Every Index is filled, with no empty opening formations. Both paths use block
 * values 1–99, numbers 1–5 and wallLifes 6–9.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class FormationDifficulty3 : FormingAlgorithm
{
	/// <summary>
	/// Starts true, so the first prepared formation is always line-free. As a static it is shared
	/// by all instances of this class, is independent of the other tiers' flags, and survives scene
	/// loads.
	/// </summary>
	private static bool formationPreviousWithLine = true; // this is made so that formations with line always appear between simple formations • is static so that it is possible to change it for Checkpoint formations as well — by static method SetFormationPreviousWithLine() in this class

	#region IMPLEMENTATION OF FORMING INTERFACE

	public override void FormRandom()
	{
		FormRandomBlocks();
		FormBonuceBlocks();
		FormFences();
		FormRandomNumbers();
	}

	public override void FormPrepared()
	{
		// A line layout always forces a line-free one next; after a line-free one a coin flip
		// decides. Trace: true gives line-free and sets false, a later flip below 0.5 gives a line
		// and sets true, so the following call is line-free again.
		if (formationPreviousWithLine)
		{
			formationPreviousWithLine = false;
			FormPreparedWithoutLine();
		}
		else
		{
			if (Random.value < 0.5f)
			{
				formationPreviousWithLine = true;
				FormPreparedWithLine();
			}
			else
			{
				formationPreviousWithLine = false;
				FormPreparedWithoutLine();
			}
		}
	}

	public override void FormBonuceBlocks()
	{
		// The int overload of Random.Range excludes its upper bound, so this draws 1 to 100 and
		// the test holds for 1 to 19, a 19% chance of one boost block.
		if (Random.Range(1, 101) < 20)
		{
			randomFormation.FormRandomBoostBlocks(1);
		}
	}

	public override void FormRandomBlocks()
	{
		// The last two arguments match the prepared block range of 1 to 99.
		randomFormation.FormRandomBlocks(4, 5, 1, 99);
	}

	public override void FormRandomNumbers()
	{
		// Same ranges as the prepared path: numbers 1 to 5, wallLifes 6 to 9.
		randomFormation.FormRandomNumbers(1, 5, 6, 9);
	}

	public override void FormFences()
	{
		// One draw of 1 to 100 selects the fences: 1 to 32 (32%) one small fence and two fences;
		// 33 to 65 (33%) three small fences and one fence; 66 to 100 (35%) five small fences.
		int randomNumber = Random.Range(1, 101);
		if (randomNumber < 33)
		{
			randomFormation.FormFenceSmall(1);
			randomFormation.FormFence(2);
		}
		else if (randomNumber < 66)
		{
			randomFormation.FormFenceSmall(3);
			randomFormation.FormFence(1);
		}
		else
		{
			randomFormation.FormFenceSmall(5);
		}
	}

	/// <summary>
	/// Places nothing; line-with-checkpoint layouts come only from FormPreparedWithLine.
	/// </summary>
	public override void FormLineWithCheckpoint()
	{
	}

	#endregion

	#region METHODS

	/// <summary>
	/// Sets the flag as a line layout would, so the next FormPrepared call is certain to build a
	/// line-free layout.
	/// </summary>
	public static void SetFormationPreviousWithLine()
	{
		formationPreviousWithLine = true;
	}

	#endregion

	#region PRIVATE METHODS

	/// <summary>
	/// Range(1, 19) yields 1 to 18, one equal chance per layout; the locals hold the ranges this
	/// tier also uses on the random path.
	/// </summary>
	private void FormPreparedWithoutLine()
	{
		int blockValueMin = 1;
		int blockValueMax = 99;
		int wallLifesMin = 6;
		int wallLifesMax = 9;
		int numberMin = 1;
		int numberMax = 5;

		int random = Random.Range(1, 19);
		switch (random)
		{
			// The trap layouts take the wallLifes range themselves and are not followed by random
			// numbers.
			case 1:
				randomFormation5x5.FormLeftTrapBlockWall(blockValueMin, blockValueMax,
					wallLifesMin, wallLifesMax);
				break;
			case 2:
				randomFormation5x5.FormRightTrapBlockWall(blockValueMin, blockValueMax,
					wallLifesMin, wallLifesMax);
				break;
			case 3:
				// Every case after the traps passes only the block range to the 5x5 layout and
				// then adds numbers through randomFormation with the wallLifes range.
				randomFormation5x5.FormTwoBlocksSmallWallRight(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 4:
				randomFormation5x5.FormTwoBlocksSmallWallLeft(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 5:
				randomFormation5x5.Form2BlocksWith3SmallWalls(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 6:
				randomFormation5x5.Form4BlocksWith3Walls(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 7:
				randomFormation5x5.Form3Blocks3SmallWalls1Wall(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 8:
				randomFormation5x5.FormBoostBlock2Blocks2SmallWalls3Wall(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 9:
				randomFormation5x5.FormBoostBlock2WallsLeft(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 10:
				randomFormation5x5.FormBoostBlock2WallsRight(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 11:
				randomFormation5x5.FormBoostBlock2SmallWallsLeft(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 12:
				randomFormation5x5.FormBoostBlock2SmallWallsRight(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 13:
				randomFormation5x5.FormBoostBlock2SmallWallsLeftRight(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 14:
				randomFormation5x5.FormBoostBlock2SmallWallsRightLeft(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 15:
				randomFormation5x5.Form3SmallWalls6Blocks(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 16:
				randomFormation5x5.Form1BoostBlock5Blocks2SmallWalls(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 17:
				randomFormation5x5.Form4Block2SmallWalls2Walls(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 18:
				randomFormation5x5.Form4Block2SmallWalls(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			default:
				randomFormation5x5.Form4Block2SmallWalls(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
		}
	}

	/// <summary>
	/// Range(1, 11) yields 1 to 10, a 10% chance per case, and each case finishes by adding random
	/// numbers.
	/// </summary>
	private void FormPreparedWithLine()
	{
		int blockValueMin = 1;
		int blockValueMax = 99;
		int wallLifesMin = 6;
		int wallLifesMax = 9;
		int numberMin = 1;
		int numberMax = 5;

		int random = Random.Range(1, 11);
		switch (random)
		{
			case 1:
				// The one line layout built by randomFormation rather than randomFormation5x5.
				randomFormation.FormLineWithCheckpoint(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 2:
				// Cases 2 to 4 share one method and vary only its leading argument 0, 1 or 2, so
				// it is chosen 30% of the time.
				randomFormation5x5.FormBlockLineWithTwoWallsAndBlock(0, blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 3:
				randomFormation5x5.FormBlockLineWithTwoWallsAndBlock(1, blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 4:
				randomFormation5x5.FormBlockLineWithTwoWallsAndBlock(2, blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 5:
				randomFormation5x5.FormBlockLineWith4SmallWallsAnd3Blocks(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 6:
				randomFormation5x5.FormBlockLineWith2SmallWallsAnd4Blocks(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 7:
				randomFormation5x5.FormBlockLineWith4Walls(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 8:
				randomFormation5x5.FormBlockLineWith3SmallWalls2Walls1Block(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 9:
				randomFormation5x5.FormBlockLine1Block1SmallWall2Walls(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 10:
				randomFormation5x5.FormBottomBlockLine4SmallWalls3Blocks(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			default:
				randomFormation.FormLineWithCheckpoint(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
		}
	}

	#endregion
}
