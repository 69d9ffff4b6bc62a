/*
 * Builds obstacle formations for the first difficulty tier through the shared randomFormation and
 * randomFormation5x5 helpers. FormRandom fills a formation in four passes: blocks, an occasional
 * boost block, fences and numbers. FormPrepared picks one hand-made layout, usually topped with
 * random numbers, and a static flag keeps two prepared layouts with a line from coming one after
 * another. Both entry points place nothing while Index is 5 or less. Both paths use the same
 * ranges: block values 1–20, numbers 1–3 and wallLifes 1–3.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class FormationDifficulty1 : FormingAlgorithm
{
	#region CONST

	/// <summary>
	/// The check is Index &lt;= 5, so Index 5 itself is still empty; changing this value moves that
	/// boundary for both FormRandom and FormPrepared.
	/// </summary>
	private const int firstEmptyFormations = 5; // Minimal formations that are SHOWN to the player. ADDITIONAL LOGIC ADD HERE IF CHANGED.

	#endregion

	/// <summary>
	/// Starts true, so the first prepared formation after the empty ones is always line-free. Being
	/// static, it is one value shared by every instance of this class and it outlives scene loads;
	/// the other difficulty classes keep their own separate flags.
	/// </summary>
	private static bool formationPreviousWithLine = true; // this is made so that formations with line always appear between simple formations • is static so that it is possible to change it for Checkpoint formations as well — by static method SetFormationPreviousWithLine() in this class

	#region IMPLEMENTATION OF FORMING INTERFACE

	public override void FormRandom()
	{
		if (Index <= firstEmptyFormations)
		{
			return;
		}

		FormRandomBlocks();
		FormBonuceBlocks();
		FormFences();
		FormRandomNumbers();
	}

	public override void FormPrepared()
	{
		// Returning here also leaves formationPreviousWithLine untouched, so the alternation
		// starts only with the first non-empty formation.
		if (Index <= firstEmptyFormations)
		{
			return;
		}

		// After a line layout the next is forced line-free; after a line-free one there is an even
		// chance of either. Trace from the start: flag true gives line-free and sets false, then a
		// flip below 0.5 gives a line and sets true, which forces line-free next.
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
		// Random.Range with int arguments excludes its upper bound, so this draws 1 to 100 and the
		// test passes for 1 to 19: a 19% chance of one boost block, otherwise none.
		if (Random.Range(1, 101) < 20)
		{
			randomFormation.FormRandomBoostBlocks(1);
		}
	}

	public override void FormRandomBlocks()
	{
		// The last two arguments equal blockValueMin and blockValueMax in the prepared methods (1
		// and 20), keeping both paths on the same value range.
		randomFormation.FormRandomBlocks(2, 3, 1, 20);
	}

	public override void FormRandomNumbers()
	{
		// Same arguments the prepared layouts pass: numberMin 1, numberMax 3, wallLifesMin 1,
		// wallLifesMax 3.
		randomFormation.FormRandomNumbers(1, 3, 1, 3);
	}

	public override void FormFences()
	{
		// Draws 1 to 100; values 1 to 49 (49%) give one fence plus one small fence, 50 to 100
		// (51%) give three small fences.
		if (Random.Range(1, 101) < 50)
		{
			randomFormation.FormFence(1);
			randomFormation.FormFenceSmall(1);
		}
		else
		{
			randomFormation.FormFenceSmall(3);
		}
	}

	/// <summary>
	/// Places nothing; line-with-checkpoint layouts come only from FormPreparedWithLine calling
	/// randomFormation directly.
	/// </summary>
	public override void FormLineWithCheckpoint()
	{
	}

	#endregion

	#region METHODS

	/// <summary>
	/// Puts the flag in the state a line layout leaves, so the next FormPrepared call is guaranteed
	/// to build a line-free layout.
	/// </summary>
	public static void SetFormationPreviousWithLine()
	{
		formationPreviousWithLine = true;
	}

	#endregion

	#region PRIVATE METHODS

	/// <summary>
	/// Picks one of 18 layouts with equal odds, since Range(1, 19) yields 1 to 18. The locals
	/// mirror the ranges used by FormRandomBlocks and FormRandomNumbers.
	/// </summary>
	private void FormPreparedWithoutLine()
	{
		int blockValueMin = 1;
		int blockValueMax = 20;
		int wallLifesMin = 1;
		int wallLifesMax = 3;
		int numberMin = 1;
		int numberMax = 3;

		int random = Random.Range(1, 19);
		switch (random)
		{
			// The two trap layouts take the wallLifes range themselves and get no extra random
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
				// From case 3 on, the 5x5 layout receives only the block range and randomFormation
				// then adds numbers with the wallLifes range.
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
	/// Range(1, 11) yields 1 to 10, so each of the ten cases has a 10% chance, and every case ends
	/// with random numbers.
	/// </summary>
	private void FormPreparedWithLine()
	{
		int blockValueMin = 1;
		int blockValueMax = 20;
		int wallLifesMin = 1;
		int wallLifesMax = 3;
		int numberMin = 1;
		int numberMax = 3;

		int random = Random.Range(1, 11);
		switch (random)
		{
			case 1:
				randomFormation.FormLineWithCheckpoint(blockValueMin, blockValueMax);
				randomFormation.FormRandomNumbers(numberMin, numberMax, wallLifesMin, wallLifesMax);
				break;
			case 2:
				// Cases 2 to 4 call one method and differ only in its leading argument 0, 1 or 2,
				// so that method is picked 30% of the time.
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
