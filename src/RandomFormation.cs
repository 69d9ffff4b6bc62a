/*
 * Lays out one randomly generated formation of pooled pieces (blockers, bonus numbers, fences,
 * stage captions and borders) on a grid whose size comes from elementsPool. Activate sizes the
 * grids on first use, then returns anything still held to the pool and clears the occupancy grids,
 * so the Form* methods always start from an empty layout. Each Form* method picks cells, marks
 * them in the occupancy grid, takes an element from the pool, positions it with
 * Get2DCellCoordinates and records it in a list. The Deactivate* methods walk those lists to hand
 * elements back to the pool. Blocks and numbers share the cells grid, so they never stack on the
 * same cell, while fences track their own grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RandomFormation : Formation
{
    /// <summary>
    /// Source and sink for every element this formation places, and the source of grid size and
    /// placement offsets; each element taken from it is kept in one of the lists below so it can be
    /// handed back.
    /// </summary>
    public FormationElementsPool elementsPool;

    protected List<Blocker> blockersList = new List<Blocker>();
    /// <summary>
    /// Scratch list for ToDeactivateHalfBlockers; blockersList cannot be edited while a foreach
    /// walks it, so removals are collected here first.
    /// </summary>
    protected List<Blocker> blockersToRemoveInList = new List<Blocker>();
    protected List<BonuceNumber> bonuceNumbersList = new List<BonuceNumber>();
    protected List<Fence> fences = new List<Fence>();
    protected List<FenceSmall> fencesSmall = new List<FenceSmall>();
    protected List<StageCanvas> stageCanvasList = new List<StageCanvas>();
    protected List<Border> borderList = new List<Border>();
    protected int xMax;
    protected int zMax;

    /// <summary>
    /// Occupancy shared by blocks and bonus numbers, indexed [column, row]; a true cell is skipped
    /// by the random placers.
    /// </summary>
    protected bool[,] cells;
    protected bool[,] blockCells;
    /// <summary>
    /// Occupancy for fences only, kept apart from cells so a fence can stand on a cell already
    /// holding a block or number.
    /// </summary>
    protected bool[,] fenceCells;
    /// <summary>
    /// Half the grid size, used to center indices: with 5 columns cellDX is 2, so column 2 lands on
    /// the formation's own x.
    /// </summary>
    protected int cellDX;
    protected int cellDZ;

    private bool init = false;

    // ========================================================================

    public override void Start()
    {
    }

    protected bool IsInited
    {
        get
        {
            return init;
        }
    }

    /// <summary>
    /// Runs only once per instance, guarded by init; later calls keep the first grid size even if
    /// the pool's rows or columns change.
    /// </summary>
    protected void InitFormation()
    {
        if (init)
        {
            return;
        }

        init = true;

        xMax = elementsPool.formationColumns;
        zMax = elementsPool.formationRows;

        cellDX = xMax / 2;
        cellDZ = zMax / 2;

        cells = new bool[xMax, zMax];
        blockCells = new bool[xMax, zMax];
        fenceCells = new bool[xMax, zMax];
    }

    public override bool IsEmpty()
    {
        return false;
    }

    // === Activation/Deactivation ===

    public override void Activate()
    {
        InitFormation();

        // Deactivate returns whatever a previous activation left in the lists to the pool before a
        // fresh layout is built.
        Deactivate();

        ClearElementsLists();
        ClearCells();
        ClearAllFences();

        activated = true;
    }

    public override void Deactivate()
    {
        // Every placed element goes back to the pool and its list is emptied; the occupancy grids
        // are then cleared so the next layout starts blank.
        ToDeactivateBlockers();

        if (bonuceNumbersList.Count > 0)
        {
            // The list is typed BonuceNumber, and the cast back matches what ReturnBonuceNumber
            // takes.
            foreach (Bonuce element in bonuceNumbersList)
            {
                elementsPool.ReturnBonuceNumber(element as BonuceNumber);
            }

            bonuceNumbersList.Clear();
        }

        ToDeactivateFences();

        if (stageCanvasList.Count > 0)
        {
            foreach (StageCanvas element in stageCanvasList)
            {
                elementsPool.ReturnStageCanvas(element);
            }

            stageCanvasList.Clear();
        }

        if (borderList.Count > 0)
        {
            foreach (Border element in borderList)
            {
                elementsPool.ReturnBorder(element);
            }

            borderList.Clear();
        }

        ClearElementsLists();
        ClearCells();
        ClearAllFences();

        activated = false;
    }
    

    /// <summary>
    /// Returns blockers and fences but keeps bonus numbers, stage canvases and borders in place;
    /// clearing cells lets new blocks or numbers reuse the freed cells.
    /// </summary>
    public override void DeactivateBlocks()
    {
        ClearCells();
        ToDeactivateBlockers();
        ToDeactivateFences();

        activated = false;
    }

    /// <summary>
    /// Removes about half the blockers, leaving numbers and fences untouched.
    /// </summary>
    public override void DeactivateHalfBlocks()
    {
        ClearCells();
        ToDeactivateHalfBlockers();

        activated = false;
    }


    protected void ToDeactivateBlockers()
    {
        if (blockersList.Count > 0)
        {
            foreach (Blocker element in blockersList)
            {
                // Boost blockers go back through their own pool method so each subtype returns to
                // the matching pool.
                BoostBlocker boostBlocker = element as BoostBlocker;

                if (boostBlocker != null)
                {
                    elementsPool.ReturnBoostBlock(boostBlocker);
                }
                else
                {
                    elementsPool.ReturnBlock(element);
                }
            }

            blockersList.Clear();
        }
    }

    protected void ToDeactivateFences()
    {
        if (fences != null && fences.Count > 0)
        {
            foreach (Fence element in fences)
            {
                elementsPool.ReturnFence(element);
            }

            fences.Clear();
        }

        if (fencesSmall != null && fencesSmall.Count > 0)
        {
            foreach (FenceSmall element in fencesSmall)
            {
                elementsPool.ReturnFenceSmall(element);
            }

            fencesSmall.Clear();
        }
    }

    /// <summary>
    /// With three or more blockers, the counter starts at 10 and is incremented before the test, so
    /// list positions 0, 2, 4... (n = 11, 13, 15) are returned. Five blockers lose positions 0, 2
    /// and 4 and keep 1 and 3. With two or fewer nothing is removed.
    /// </summary>
    protected void ToDeactivateHalfBlockers()
    {
        if (blockersList.Count > 2)
        {
            blockersToRemoveInList.Clear();

            int n = 10;

            foreach (Blocker element in blockersList)
            {
                n += 1;

                if (n % 2 != 0)
                {
                    blockersToRemoveInList.Add(element);

                    BoostBlocker boostBlocker = element as BoostBlocker;

                    if (boostBlocker != null)
                    {
                        elementsPool.ReturnBoostBlock(boostBlocker);
                    }
                    else
                    {
                        elementsPool.ReturnBlock(element);
                    }
                }
            }

            // Removal happens after the walk, because changing blockersList inside its own foreach
            // would throw.
            foreach (Blocker element in blockersToRemoveInList)
            {
                blockersList.Remove(element);
            }

            blockersToRemoveInList.Clear();
        }
    }
    
    
    /// <summary>
    /// Resets both occupancy grids; the null check lets Deactivate run before InitFormation has
    /// allocated them.
    /// </summary>
    protected void ClearCells()
    {
        if (cells == null || fenceCells == null)
        {
            return;
        }
        
        for (int i = 0; i < cells.GetLength(0); i++)
        {
            for (int j = 0; j < cells.GetLength(1); j++)
            {
                cells[i, j] = false;
                fenceCells[i, j] = false;
            }
        }
    }

    protected void ClearAllFences()
    {
        fences.Clear();
        fencesSmall.Clear();
    }


    /// <summary>
    /// Turns grid indices into a world position centered on this transform. With 5 columns and cell
    /// width 1, column 0 maps to center.x - 2 and column 4 to center.x + 2. Height adds the pool's
    /// base offset to the caller's deltaY, and depth adds cellsZShift. Indices outside the grid are
    /// allowed, as FormBorder relies on, since no array is read.
    /// </summary>
    public Vector3 Get2DCellCoordinates(int x, int z, float deltaY)
    {
        x = x - cellDX;
        z = z - cellDZ;

        Vector3 formationCenter = transform.position;
        Vector3 cellDelta = elementsPool.cellXYZDelta;
        float cellsZShift = elementsPool.cellsZShift;

        return new Vector3(formationCenter.x + x * cellDelta.x,
            formationCenter.y + cellDelta.y + deltaY,
            formationCenter.z + cellsZShift + z * cellDelta.z
        );
    }


    /// <summary>
    /// Empties the lists without returning anything to the pool, so it belongs after the pool
    /// returns in Deactivate.
    /// </summary>
    protected void ClearElementsLists()
    {
        blockersList.Clear();
        bonuceNumbersList.Clear();
        stageCanvasList.Clear();
        borderList.Clear();
    }


    // === Numbre circles ===
    
    public override void ChangeNumbers()
    {
        // Number cycling only happens in quest mode.
        if (!QuestController.Instance.IsQuest())
        {
            return;
        }

        // blockers
        
        foreach (Blocker element in blockersList)
        {
            // Blockers currently taking damage keep their number.
            if (element.OnDamage)
            {
                continue;
            }

            int circles = element.Circles;

            // Each call moves a blocker one step and wraps: with a quest maximum of 3 the sequence
            // is 1, 2, 3, 1.
            if (circles < QuestController.Instance.QuestBlockMaxNumber())
            {
                circles++;
            }
            else
            {
                circles = 1;
            }

            element.SetNumber(circles);
        }
    }
    

    // ========================================================================
    //
    // === Bonuce numbers ===
    //
    // ========================================================================

    public void FormRandomNumbers(int countMin, int countMax, int valueMin, int valueMax)
    {
        if (QuestController.Instance.IsQuest() && QuestController.Instance.IsNumbersOff())
        {
            return ;
        }

        // Caps the loop at 16 tries, counting hits and misses alike, so on a crowded grid fewer
        // numbers than requested may appear.
        int protection = 16;

        // Random.Range with ints excludes the upper bound, so the +1 makes countMax reachable.
        int count = UnityEngine.Random.Range(countMin, countMax + 1);

        while (count > 0)
        {
            int x = UnityEngine.Random.Range(0, xMax);
            int z = UnityEngine.Random.Range(0, zMax);

            if (!cells[x, z])
            {
                count = count - 1;
                cells[x, z] = true;

                BonuceNumber element = elementsPool.GetBonuceNumber(UnityEngine.Random.Range(valueMin, valueMax + 1));

                element.CellX = x;
                element.CellY = z;

                element.transform.position = Get2DCellCoordinates(x, z, elementsPool.numberDeltaY);

                bonuceNumbersList.Add(element);
            }

            protection = protection - 1;

            if (protection <= 0)
            {
                Debug.Log("FormRandomNumbers protection.");
                break;
            }
        }
    }


    // ========================================================================
    //
    // === Blockers ===
    //
    // ========================================================================

    public void FormRandomBlocks(int countMin, int countMax, int valueMin, int valueMax)
    {
        // No try limit here: the loop keeps sampling until count free cells are found, so count
        // must not exceed the free cells left in the grid or the loop does not end.
        int count = UnityEngine.Random.Range(countMin, countMax + 1);

        while (count > 0)
        {
            int x = UnityEngine.Random.Range(0, xMax);
            int z = UnityEngine.Random.Range(0, zMax);

            if (!cells[x, z])
            {
                count = count - 1;
                cells[x, z] = true;

                Blocker element = elementsPool.GetBlockWithRandomNumber(valueMin, valueMax);

                element.CellX = x;
                element.CellY = z;

                element.transform.position = Get2DCellCoordinates(x, z, elementsPool.blockDeltaY);

                blockersList.Add(element);
            }
        }
    }


    public void FormLineWithCheckpoint(int valueMin, int valueMax)
    {
        // Integer Random.Range excludes its maximum, so the row falls in 1 to zMax - 2 and never
        // on the first or last row.
        int y = UnityEngine.Random.Range(1, zMax - 1);

        FormLineWithCheckpoint(y, valueMin, valueMax);
    }

    /// <summary>
    /// Fills the whole row y with blocks except for one random column, which gets a block weak
    /// enough to pass. Every cell in the row is marked occupied, including a passable column left
    /// empty.
    /// </summary>
    public void FormLineWithCheckpoint(int y, int valueMin, int valueMax)
    {
        int passableX = UnityEngine.Random.Range(0, xMax);

        for (int x = 0; x < xMax; x++)
        {
            cells[x, y] = true;
            Blocker element;

            if (x == passableX)
            {
                // The passable block is sized from the absolute value of the game's current
                // circles, with a maximum of circles - 1 (at least 1). With 5 circles it draws
                // from 1 to 4; with 0 circles the column is left with no block at all.
                int circles = (int)(Mathf.Abs(GameController.Instance.currentCircles));

                if (circles == 0)
                {
                    continue;
                }

                int blockNumberMax = (circles >= 2) ? circles - 1 : 1;
                element = elementsPool.GetBlockWithRandomNumber(1, blockNumberMax);
            }
            else
            {
                element = elementsPool.GetBlockWithRandomNumber(valueMin, valueMax);
            }

            element.CellX = x;
            element.CellY = y;

            element.transform.position = Get2DCellCoordinates(x, y, elementsPool.blockDeltaY);

            blockersList.Add(element);
        }
    }


    /// <summary>
    /// Like FormLineWithCheckpoint but with fixed values: the passable column gets exactly
    /// valueMin, or stays empty when valueMin is 0, and the rest draw from valueMedium to valueMax.
    /// </summary>
    public void FormLineWithOneMin(int y, int valueMin, int valueMedium, int valueMax)
    {
        int passableX = UnityEngine.Random.Range(0, xMax);

        for (int x = 0; x < xMax; x++)
        {
            cells[x, y] = true;
            Blocker element;

            if (x == passableX)
            {
                if (valueMin == 0)
                {
                    continue;
                }

                element = elementsPool.GetBlockWithNumber(valueMin);
            }
            else
            {
                element = elementsPool.GetBlockWithRandomNumber(valueMedium, valueMax);
            }

            element.CellX = x;
            element.CellY = y;

            element.transform.position = Get2DCellCoordinates(x, y, elementsPool.blockDeltaY);

            blockersList.Add(element);
        }
    }
    

    public void FormRandomNumbers(int number)
    {
        if (QuestController.Instance.IsQuest() && QuestController.Instance.IsNumbersOff())
        {
            return ;
        }

        // Requests above 10 place nothing. As in FormRandomBlocks there is no try limit, so number
        // must fit in the free cells.
        if (number > 10)
        {
            return;
        }

        while (number > 0)
        {
            int x = UnityEngine.Random.Range(0, xMax);
            int z = UnityEngine.Random.Range(0, zMax);

            if (!cells[x, z])
            {
                number = number - 1;
                cells[x, z] = true;

                // Integer Random.Range excludes 10, so each value is from 1 to 9.
                BonuceNumber element = elementsPool.GetBonuceNumber(UnityEngine.Random.Range(1, 10));

                element.CellX = x;
                element.CellY = z;

                element.transform.position = Get2DCellCoordinates(x, z, elementsPool.numberDeltaY);

                bonuceNumbersList.Add(element);
            }
        }
    }



    /// <summary>
    /// Places plain pool blocks with no number chosen here, at most 10, each on a free cell.
    /// </summary>
    public void FormRandomBlocks(int number)
    {
        if (number > 10)
        {
            return;
        }

        while (number > 0)
        {
            int x = UnityEngine.Random.Range(0, xMax);
            int z = UnityEngine.Random.Range(0, zMax);

            if (!cells[x, z])
            {
                number = number - 1;
                cells[x, z] = true;

                Blocker element = elementsPool.GetBlock();

                element.CellX = x;
                element.CellY = z;

                element.transform.position = Get2DCellCoordinates(x, z, elementsPool.blockDeltaY);

                blockersList.Add(element);
            }
        }
    }

    public void FormRandomBoostBlocks(int number)
    {
        if (number > 10)
        {
            return;
        }

        while (number > 0)
        {
            int x = UnityEngine.Random.Range(0, xMax);
            int z = UnityEngine.Random.Range(0, zMax);

            if (!cells[x, z])
            {
                number = number - 1;
                cells[x, z] = true;

                // The boost chance grows with the snake's boost index and is capped at 95: index 0
                // gives 25, index 3 gives 40, and index 14 or above gives 95.
                int boostIndex = GameController.Instance.snakeInGame.BoostIndex;
                int percent = 25 + boostIndex * 5;
                percent = (percent < 95) ? percent : 95;

                Blocker element = elementsPool.GetBoostBlock(percent);

                element.CellX = x;
                element.CellY = z;

                element.transform.position = Get2DCellCoordinates(x, z, elementsPool.blockDeltaY);

                blockersList.Add(element);
            }
        }
    }

    // ========================================================================
    //
    // === Fences ===
    //
    // ========================================================================

    public void FormFences()
    {
        // Splits the roll 40/40/20: one small fence, one full fence, or a pair of adjacent fences.
        int randomValue = UnityEngine.Random.Range(0, 100);

        if (randomValue < 40)
        {
            FormFenceSmall(1);
        }
        else if (randomValue < 80)
        {
            FormFence(1);
        }
        else
        {
            FormFencePair();
        }
    }


    public void FormFence(int count)
    {
        int protection = 16;

        while (count > 0)
        {
            // Columns start at 1 and rows at 2, so fences never use column 0 or the first two
            // rows; only fenceCells is checked, so a fence may share a cell with a block.
            int x = UnityEngine.Random.Range(1, xMax);
            int z = UnityEngine.Random.Range(2, zMax);

            if (!fenceCells[x, z])
            {
                count = count - 1;
                fenceCells[x, z] = true;

                Fence element = elementsPool.GetFence();

                element.CellX = x;
                element.CellY = z;

                Vector3 position = Get2DCellCoordinates(x, z, elementsPool.fenceDeltaY);
                position.x = position.x + elementsPool.fenceDeltaX;

                element.transform.position = position;

                fences.Add(element);
            }

            protection = protection - 1;

            if (protection <= 0)
            {
                Debug.Log("FormFence protection.");
                break;
            }
        }
    }


    /// <summary>
    /// Places small fences only where neither the chosen cell nor the cell to its left holds a
    /// block or number, so a gap for passing stays open.
    /// </summary>
    public void FormFenceSmall(int count)
    {
        int protection = 16;

        while (count > 0)
        {
            int x = UnityEngine.Random.Range(1, xMax);
            int z = UnityEngine.Random.Range(2, zMax);

            if (!fenceCells[x, z])
            {
                // count drops on any new fence cell even if the spot turns out blocked, so a
                // blocked spot uses up the request without placing a fence.
                count = count - 1;

                //small space for go through
                bool free = true;

                if (x == 0)
                {
                    if (cells[x, z])
                    {
                        free = false;
                    }
                }
                else if (cells[x, z] || cells[x - 1, z])
                {
                    free = false;
                }

                if (free)
                {
                    fenceCells[x, z] = true;

                    FenceSmall element = elementsPool.GetFenceSmall();

                    element.CellX = x;
                    element.CellY = z;

                    Vector3 position = Get2DCellCoordinates(x, z, elementsPool.fenceDeltaY);
                    position.x = position.x + elementsPool.fenceDeltaX;
                    // Small fences are shifted in depth by their own offset, on top of the x shift
                    // shared with full fences.
                    position.z = position.z + elementsPool.fenceSmallDeltaZ;

                    element.transform.position = position;

                    fencesSmall.Add(element);
                }
            }

            protection = protection - 1;

            if (protection <= 0)
            {
                Debug.Log("FormFenceSmall protection.");
                break;
            }
        }
    }


    /// <summary>
    /// Places two fences side by side at x and x + 1 in one row. The column is drawn from 1 to xMax
    /// - 2, so x + 1 stays inside the grid. The row is drawn from 2 to zMax - 3. If the first cell
    /// already holds a fence, nothing is placed, and the second cell is not checked.
    /// </summary>
    public void FormFencePair()
    {
        int x = UnityEngine.Random.Range(1, xMax - 1);
        int z = UnityEngine.Random.Range(2, zMax - 2);

        if (!fenceCells[x, z])
        {
            fenceCells[x, z] = true;
            Fence element = elementsPool.GetFence();
            element.CellX = x;
            element.CellY = z;
            Vector3 position = Get2DCellCoordinates(x, z, elementsPool.fenceDeltaY);
            position.x = position.x + elementsPool.fenceDeltaX;
            element.transform.position = position;
            fences.Add(element);

            x = x + 1;
            fenceCells[x, z] = true;
            Fence element2 = elementsPool.GetFence();
            element2.CellX = x;
            element2.CellY = z;
            Vector3 position2 = Get2DCellCoordinates(x, z, elementsPool.fenceDeltaY);
            position2.x = position2.x + elementsPool.fenceDeltaX;
            element2.transform.position = position2;
            fences.Add(element2);
        }
    }


    // ========================================================================
    //
    // === Stage info ===
    //
    // ========================================================================

    public void FormStageCanvas()
    {
        // Places the caption with no text, so it keeps whatever text it already had.
        FormStageCanvas(string.Empty);
    }

    public void FormStageCanvas(string text)
    {
        StageCanvas element = elementsPool.GetStageCanvas();

        if (!string.IsNullOrEmpty(text))
        {
            element.SetText(text);
        }

        // The caption always sits at grid cell (2, 2) at the formation's base height.
        Vector3 position = Get2DCellCoordinates(2, 2, 0);
        element.transform.position = position;

        stageCanvasList.Add(element);
    }
    

    // ========================================================================
    //
    // === Form service objects ===
    //
    // ========================================================================

    protected void FormBlocks()
    {
        for (int i = 0; i < cells.GetLength(0); i++)
        {
            for (int j = 0; j < cells.GetLength(1); j++)
            {
                Blocker element = elementsPool.GetBlock();

                element.CellX = i;
                element.CellY = j;

                element.transform.position = Get2DCellCoordinates(i, j, elementsPool.blockDeltaY);

                blockersList.Add(element);
            }
        }
    }
    

    /// <summary>
    /// Lays a number on every cell, in order column by column, with values cycling 1 through 9 and
    /// back to 1; cells are not marked as occupied.
    /// </summary>
    protected void FormNumbers()
    {
        if (QuestController.Instance.IsQuest() && QuestController.Instance.IsNumbersOff())
        {
            return ;
        }

        int value = 1;

        for (int x = 0; x < cells.GetLength(0); x++)
        {
            for (int z = 0; z < cells.GetLength(1); z++)
            {
                BonuceNumber element = elementsPool.GetBonuceNumber(value);
                value = value + 1;
                if (value > 9)
                {
                    value = 1;
                }

                element.CellX = x;
                element.CellY = z;

                element.transform.position = Get2DCellCoordinates(x, z, elementsPool.numberDeltaY);

                bonuceNumbersList.Add(element);
            }
        }
    }

    /// <summary>
    /// Puts two borders in row 2, one at column -1 and one at column 5. Get2DCellCoordinates
    /// accepts these out-of-grid indices because it only does arithmetic on them.
    /// </summary>
    protected void FormBorder()
    {
        Border element = elementsPool.GetBorder();

        int x = -1;
        int z = 2;

        element.CellX = x;
        element.CellY = z;

        element.transform.position = Get2DCellCoordinates(x, z, 0);

        borderList.Add(element);

        Border element2 = elementsPool.GetBorder();

        x = 5;

        element2.CellX = x;
        element2.CellY = z;

        element2.transform.position = Get2DCellCoordinates(x, z, 0);

        borderList.Add(element2);
    }
}
