/*
 * Builds obstacle formations for the second difficulty tier through the shared randomFormation and
 * randomFormation5x5 helpers. FormRandom fills a formation in four passes: blocks, an occasional
 * boost block, fences and numbers. FormPrepared picks a hand-made layout, usually topped with
 * random numbers, and a static flag keeps two prepared layouts with a line from coming one after
 * another. There is no opening stretch of empty formations here, so every Index is filled. Both
 * paths share block values 1–50, numbers 1–5 and a wallLifes range of 3–6.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class FormationDifficulty2 : FormingAlgorithm
{
	/// <summary>
	/// Starts true, so the first prepared formation is line-free. It is static: one value for every
	/// instance of this class, separate from the flags of the other tiers, and it persists across
	/// scene loads.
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
		// A line layout forces a line-free one next; otherwise a coin flip decides. Trace: true
		// gives line-free and sets false, then a flip below 0.5 gives a line layout and sets true,
		// which forces line-free again.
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
		// Int Random.Range excludes its upper bound, so this draws 1 to 100 and succeeds for 1 to
		// 19: a 19% chance of a single boost block.
		if (Random.Range(1, 101) < 20)
		{
			randomFormation.FormRandomBoostBlocks(1);
		}
	}

	public override void FormRandomBlocks()
	{
		// The last two arguments match the prepared block range of 1 to 50.
		randomFormation.FormRandomBlocks(3, 4, 1, 50);
	}

	public override void FormRandomNumbers()
	{
		// Matches the prepared path: numbers 1 to 5, wallLifes 3 to 6.
		randomFormation.FormRandomNumbers(1, 5, 3, 6);
	}

	public override void FormFences()
	{
		// One draw of 1 to 100 picks among three outcomes: 1 to 32 (32%) two fences only; 33 to 65
		// (33%) two small fences and two fences; 66 to 100 (35%) four small fences.
		int randomNumber = Random.Range(1, 101);
		if (randomNumber < 33)
		{
			randomFormation.FormFence(2);
		}
		else if (randomNumber < 66)
		{
			randomFormation.FormFenceSmall(2);
			randomFormation.FormFence(2);
		}
		else
		{
			randomFormation.FormFenceSmall(4);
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
	/// Leaves the flag as a line layout would, guaranteeing the next FormPrepared call builds a
	/// line-free layout.
	/// </summary>
	public static void SetFormationPreviousWithLine()
	{
		formationPreviousWithLine = true;
	}

	#endregion

	#region PRIVATE METHODS

	/// <summary>
	/// Range(1, 19) yields 1 to 18, giving each of the 18 layouts equal odds; the locals hold this
	/// tier's shared ranges.
	/// </summary>
	private void FormPreparedWithoutLine()
	{
		int blockValueMin = 1;
		int blockValueMax = 50;
		int wallLifesMin = 3;
		int wallLifesMax = 6;
		int numberMin = 1;
		int numberMax = 5;

		int random = Random.Range(1, 19);
		switch (random)
		{
			// The trap layouts take the wallLifes range directly and receive no extra random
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
				// Every later case builds the 5x5 layout from the block range alone and then has
				// randomFormation add numbers using the wallLifes range.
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
	/// Range(1, 11) yields 1 to 10, so each of the ten cases has a 10% chance and every case ends
	/// with random numbers.
	/// </summary>
	private void FormPreparedWithLine()
	{
		int blockValueMin = 1;
		int blockValueMax = 50;
		int wallLifesMin = 3;
		int wallLifesMax = 6;
		int numberMin = 1;
		int numberMax = 5;

		int random = Random.Range(1, 11);
		switch (random)
		{
			case 1:
				// Built by randomFormation, unlike the 5x5 line layouts in the other cases.
				randomFormation.FormLineWithCheckpoint(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 2:
				// Cases 2 to 4 call one method, changing only the leading argument 0, 1 or 2, so
				// that method is picked 30% of the time.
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
