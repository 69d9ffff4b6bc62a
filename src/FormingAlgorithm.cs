/*
 * Base for the per-mode formation builders: outside code supplies grid size, cell maps, element
 * lists and the two layout helpers through setters, and sets Index and FormationType before
 * calling the abstract forming methods. The helpers must be assigned first, since the subclasses
 * call them without null checks.
 */
using System.Collections.Generic;

public abstract class FormingAlgorithm
{
	protected int xMax;
	protected int zMax;
	protected bool[,] cells;
	protected bool[,] fenceCells;
	protected RandomFormation randomFormation;
	protected Formation5x5 randomFormation5x5;
	protected FormationElementsPool elementsPool;
	protected List<Blocker> blockersList;
	protected List<BonuceNumber> bonuceNumbersList;
	protected List<Fence> fences;
	protected List<FenceSmall> fencesSmall;
	protected List<Border> border;

	#region PROPERTIES

	public int Index { get; set; }

	public FormationTypes FormationType { get; set; }

	/// <summary>
	/// These properties have setters only, so assigned values are readable just by subclasses
	/// through the protected fields.
	/// </summary>
	public int XMax
	{
		set => xMax = value;
	}

	public int ZMax
	{
		set => zMax = value;
	}

	public bool[,] Cells
	{
		set => cells = value;
	}

	public bool[,] FenceCells
	{
		set => fenceCells = value;
	}

	public RandomFormation RandomFormation
	{
		set => randomFormation = value;
	}

	public Formation5x5 Formation5x5
	{
		set => randomFormation5x5 = value;
	}

	public FormationElementsPool ElementsPool
	{
		set => elementsPool = value;
	}

	public List<Blocker> BlockersList
	{
		set => blockersList = value;
	}

	public List<BonuceNumber> BonuceNumbersList
	{
		set => bonuceNumbersList = value;
	}

	public List<Fence> Fences
	{
		set => fences = value;
	}

	public List<FenceSmall> FencesSmall
	{
		set => fencesSmall = value;
	}

	public List<Border> Border
	{
		set => border = value;
	}

	#endregion

	#region FUNCTIONS

	/// <summary>
	/// Each subclass implements all seven; modes that do not use a step leave its body empty.
	/// </summary>
	public abstract void FormRandom();
	public abstract void FormPrepared();
	public abstract void FormRandomNumbers();
	public abstract void FormLineWithCheckpoint();
	public abstract void FormRandomBlocks();
	public abstract void FormBonuceBlocks();
	public abstract void FormFences();

	#endregion
}
