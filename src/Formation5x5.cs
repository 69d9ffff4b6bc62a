/*
 * Builds the content of one 5x5 cell section. Activate tears down the previous layout and redraws
 * the border. It then advances a static activation counter shared by all instances and, unless
 * stage handling says the section must stay empty, has the algorithm chosen for the current
 * difficulty fill it with random or prepared content. FormStageText compares the section's z
 * distance from the start position with stage start coordinates to mark stages walked, show stage
 * captions and place the level finish line. After placement, wall forefronts are shown or hidden
 * from a map of block cells, and walls are tinted from nearby blocks; the public Form* methods
 * each lay out one pattern through the private placement helpers.
 */
using System;

using SWS;

using UnityEngine;

public class Formation5x5 : RandomFormation
{
    /// <summary>
    /// Static, so it counts activations across every Formation5x5 instance; Activate bumps it
    /// before forming, wraps it to 0 once it passes 10000 and copies it to the current algorithm's
    /// Index.
    /// </summary>
    private static int formationIndex;

    /// <summary>
    /// Difficulty whose algorithm is held in currentAlgorithm; SetDifficulty compares against it
    /// and swaps algorithms only when it changes.
    /// </summary>
    private FormatoinDifficultyType currentDifficulty;

    /// <summary>
    /// Algorithm Activate forms with; SetDifficulty sets it to one of the five algorithm fields
    /// below.
    /// </summary>
    private FormingAlgorithm currentAlgorithm;

    /// <summary>
    /// Each of these five algorithms is created once in FormAlgorithms and linked to this
    /// formation's grid and element lists.
    /// </summary>
    private FormingAlgorithm training;

    private FormingAlgorithm level1FormingAlgorithm;

    private FormingAlgorithm difficulty1;

    private FormingAlgorithm difficulty2;

    private FormingAlgorithm difficulty3;

    /// <summary>
    /// Activation index at which FormStageText shows the start-stage caption.
    /// </summary>
    private const int firstEmptyFormations = 5;

    /// <summary>
    /// Static flag shared by all instances: once FormStageText reports completion, every later
    /// Activate skips both the stage checks and pattern forming, leaving only the border, until
    /// ResetIndex clears it.
    /// </summary>
    private static bool levelCompleted;

    /// <summary>
    /// Algorithms are created only on the first call, defaulting to Difficulty1, and the
    /// GameController difficulty, when present, overrides that on every call. Teardown and
    /// FormBorder come first; SwitchWallForefronts and SetWallColorFromNearBlock come last because
    /// they read blockersList, fences and fencesSmall as the pattern left them.
    /// </summary>
    public override void Activate()
    {
        if (!this.IsInited)
        {
            this.InitFormation();
            this.FormAlgorithms();
            this.SetDifficulty(FormatoinDifficultyType.Difficulty1);
        }

        GameController instance = GameController.Instance;

        if (instance != null)
        {
            this.SetDifficulty(instance.FormationDifficulty);
        }

        this.Deactivate();

        this.ClearElementsLists();

        this.ClearCells();

        this.ClearAllFences();

        this.FormBorder();

        // Example: at 10000 the increment gives 10001, which is reset to 0, so this activation
        // gets Index 0 and the next one gets 1.
        Formation5x5.formationIndex++;

        if (Formation5x5.formationIndex > 10000)
        {
            Formation5x5.formationIndex = 0;
        }

        this.currentAlgorithm.Index = Formation5x5.formationIndex;

        bool isEmptyFormation = false;

        // Stage captions and the finish line are handled only outside quests; in a quest
        // isEmptyFormation stays false, so a pattern is formed unless levelCompleted is already
        // set.
        if (!QuestController.Instance.IsQuest() && !Formation5x5.levelCompleted)
        {
            Formation5x5.levelCompleted = this.FormStageText(out isEmptyFormation);
        }

        // A completed level, or the section that carries the finish line, gets no pattern, so the
        // finish line stands alone.
        if (!Formation5x5.levelCompleted && !isEmptyFormation)
        {
            FormationTypesTo formationTypeTo = this.FormationTypeTo;

            if (formationTypeTo == FormationTypesTo.Randomly)
            {
                // Random.value lies in 0..1, so Randomly resolves to ToRandom about half the time
                // and to ToPrepared otherwise.
                formationTypeTo = (UnityEngine.Random.value < 0.5f) ? FormationTypesTo.ToRandom : FormationTypesTo.ToPrepared;
            }

            // Any value other than ToRandom takes the prepared branch.
            if (formationTypeTo == FormationTypesTo.ToRandom)
            {
                this.FormationType = FormationTypes.Random;

                // The algorithm is given the chosen type before it forms.
                this.currentAlgorithm.FormationType = this.FormationType;

                this.currentAlgorithm.FormRandom();
            }
            else
            {
                this.FormationType = FormationTypes.Prepared;

                this.currentAlgorithm.FormationType = this.FormationType;

                this.currentAlgorithm.FormPrepared();
            }
        }

        this.SwitchWallForefronts();

        this.SetWallColorFromNearBlock();

        this.activated = true;
    }

    /// <summary>
    /// Creates one instance of each algorithm and links it. It runs once, right after
    /// InitFormation, so LinkAlgorithm reads whatever InitFormation left in the grid size and
    /// collection fields.
    /// </summary>
    private void FormAlgorithms()
    {
        this.training = new FormationTraining();

        this.LinkAlgorithm(this.training);

        this.level1FormingAlgorithm = new FormationEvLevel1();

        this.LinkAlgorithm(this.level1FormingAlgorithm);

        this.difficulty1 = new FormationDifficulty1();

        this.LinkAlgorithm(this.difficulty1);

        this.difficulty2 = new FormationDifficulty2();

        this.LinkAlgorithm(this.difficulty2);

        this.difficulty3 = new FormationDifficulty3();

        this.LinkAlgorithm(this.difficulty3);
    }

    /// <summary>
    /// Hands an algorithm this formation's grid bounds, cell and fence grids, element pool and
    /// element lists, plus a reference back to this formation under both of its types.
    /// </summary>
    private void LinkAlgorithm(FormingAlgorithm algorithm)
    {
        algorithm.XMax = this.xMax;

        algorithm.ZMax = this.zMax;

        algorithm.Cells = this.cells;

        algorithm.RandomFormation = this;

        algorithm.Formation5x5 = this;

        algorithm.ElementsPool = this.elementsPool;

        algorithm.FenceCells = this.fenceCells;

        algorithm.BlockersList = this.blockersList;

        algorithm.BonuceNumbersList = this.bonuceNumbersList;

        algorithm.Fences = this.fences;

        algorithm.FencesSmall = this.fencesSmall;

        algorithm.Border = this.borderList;
    }

    /// <summary>
    /// Maps a difficulty to its algorithm. Nothing happens when the value equals currentDifficulty;
    /// a value with no case still updates currentDifficulty but leaves currentAlgorithm as it was.
    /// </summary>
    public override void SetDifficulty(FormatoinDifficultyType difficulty)
    {
        if (this.currentDifficulty != difficulty)
        {
            this.currentDifficulty = difficulty;

            switch (this.currentDifficulty)
            {
                case FormatoinDifficultyType.Training:
                    {
                        this.currentAlgorithm = this.training;

                        break;
                    }

                case FormatoinDifficultyType.Level1:
                    {
                        this.currentAlgorithm = this.level1FormingAlgorithm;

                        break;
                    }

                case FormatoinDifficultyType.Difficulty1:
                    {
                        this.currentAlgorithm = this.difficulty1;

                        break;
                    }

                case FormatoinDifficultyType.Difficulty2:
                    {
                        this.currentAlgorithm = this.difficulty2;

                        break;
                    }

                case FormatoinDifficultyType.Difficulty3:
                    {
                        this.currentAlgorithm = this.difficulty3;

                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Restarts the shared activation count at 0 and clears the completed flag, so the next
    /// Activate gets Index 1 and runs the stage checks again.
    /// </summary>
    public static void ResetIndex()
    {
        Formation5x5.formationIndex = 0;

        Formation5x5.levelCompleted = false;
    }

    /// <summary>
    /// Calls SetFormationPreviousWithLine on the three difficulty algorithm types, then does the
    /// same reset as ResetIndex.
    /// </summary>
    public static void ResetFormationIndexes()
    {
        FormationDifficulty1.SetFormationPreviousWithLine();

        FormationDifficulty2.SetFormationPreviousWithLine();

        FormationDifficulty3.SetFormationPreviousWithLine();

        ResetIndex();
    }

    /// <summary>
    /// Shows the caption for the level's first stage only when the level starts at a stage,
    /// StageIndexClamped is 0 and the difficulty is not Training. Example: LevelStartStageIndex 2
    /// shows stage 3; the &gt; 0 check skips LevelStartStageIndex values below 0.
    /// </summary>
    private void FormStartStageCanvas()
    {
        PlayerData playerData = PlayerData.Instance;

        if (playerData == null)
        {
            return;
        }

        if (playerData.LevelStartStage && playerData.StageIndexClamped == 0 && this.currentDifficulty != FormatoinDifficultyType.Training)
        {
            int canvasStageNumber = PlayerData.Instance.LevelStartStageIndex + 1;

            if (canvasStageNumber > 0)
            {
                this.FormStageCanvas(LocaliseManager.Instance.GetTextForStage(canvasStageNumber));
            }
        }
    }

    /// <summary>
    /// Returns whether the level is complete and sets emptyFormation when the finish line goes on
    /// this section. It walks stage indexes upward while the section's z distance from the start is
    /// at least that stage's start coordinate, marking each passed, unwalked stage as walked.
    /// Stages below StageIndexClamped are marked without output and the loop goes on; the first
    /// newly walked stage at or above it shows a caption or completion and ends the loop.
    /// </summary>
    private bool FormStageText(out bool emptyFormation)
    {
        emptyFormation = false;

        bool levelCompleted = false;

        // Only index 5 shows the start-stage caption; every index goes on to the distance check
        // below.
        if (Formation5x5.formationIndex <= firstEmptyFormations)
        {
            if (Formation5x5.formationIndex == firstEmptyFormations)
            {
                this.FormStartStageCanvas();
            }
        }
        
        GameController instance = GameController.Instance;

        PlayerData playerData = PlayerData.Instance;

        if (playerData != null && instance != null)
        {
            // Distance is measured along z only, from the position the game started at.
            float dist = Mathf.Abs(this.transform.position.z - instance.InitialStartPosition.z);

            // This array must hold at least StageLineCount entries; the first entry greater than
            // dist stops the loop.
            var stagesStartZCoordinate = instance.gameParameters.stagesStartZCoordinate;

            for (int i = 0; i < playerData.StageLineCount; i++)
            {
                if (dist < stagesStartZCoordinate[i])
                {
                    break;
                }

                if (!playerData.IsStageTrackWalked(i))
                {
                    playerData.SetStageTrackWalked(i, true);

                    // Stages whose index is below StageIndexClamped fall through here after being
                    // marked walked.
                    if (playerData.StageIndexClamped <= i)
                    {
                        if (i < playerData.StageCount)
                        {
                            // Example: LevelStartStageIndex 3 and i 2 give caption number 6. Stage
                            // 0 gets no caption here, since FormStartStageCanvas shows that same
                            // number.
                            int canvasStageNumber = PlayerData.Instance.LevelStartStageIndex + i + 1;

                            if (i > 0)
                            {
                                this.FormStageCanvas(LocaliseManager.Instance.GetTextForStage(canvasStageNumber));
                            }

                            // display "last line" line when stage is completed

                            if (i == playerData.StageIndexClamped + 1)
                            {
                                // Example: StageIndexClamped 1 and i 2 end the level; the finish
                                // line is put at cell (2,4) with no height offset and the section
                                // gets no pattern.
                                levelCompleted = true;

                                this.elementsPool.GetLevelFinishLine().transform.position = this.Get2DCellCoordinates(2, 4, 0f);

                                emptyFormation = true;
                            }

                            // Only one stage is announced per call, even if the section has passed
                            // several.
                            break;
                        }
                        else
                        {
                            // An index at or past StageCount means every stage is done, so the
                            // completion text replaces a stage caption and the finish line goes to
                            // the same cell.
                            this.FormStageCanvas(LocaliseManager.Instance.GetTextForKey("$level_completed"));

                            levelCompleted = true;

                            this.elementsPool.GetLevelFinishLine().transform.position = this.Get2DCellCoordinates(2, 4, 0f);

                            emptyFormation = true;

                            break;
                        }
                    }
                }
            }
        }

        return levelCompleted;
    }

    /// <summary>
    /// Rebuilds blockCells from scratch as a map of cells holding a block from blockersList, boost
    /// blocks included, then uses it to show or hide each wall's forefront. It must run after every
    /// block of this section is placed, since both passes read only this map.
    /// </summary>
    private void SwitchWallForefronts()
    {
        for (int x = 0; x < this.blockCells.GetLength(0); x++)
        {
            for (int y = 0; y < this.blockCells.GetLength(1); y++)
            {
                this.blockCells[x, y] = false;
            }
        }

        foreach (Blocker block in this.blockersList)
        {
            blockCells[block.CellX, block.CellY] = true;
        }

        this.SwitchSmallWallForefront();

        this.SwitchWallForefront();
    }

    /// <summary>
    /// A small wall at column x is checked against cells x and x-1 in its own row, and its
    /// forefront is hidden if either holds a block; at column 0 only its own cell is checked, since
    /// x-1 would be out of range. Example: a small wall at (3,2) is hidden if (2,2) or (3,2) holds
    /// a block.
    /// </summary>
    private void SwitchSmallWallForefront()
    {
        foreach (var wall in fencesSmall)
        {
            int leftCellX = wall.CellX - 1;          

            if (leftCellX >= 0)
            {
                if (this.blockCells[wall.CellX, wall.CellY] || this.blockCells[leftCellX, wall.CellY])
                {
                    wall.forefront.gameObject.SetActive(false);
                }
                else
                {
                    wall.forefront.gameObject.SetActive(true);
                }
            }
            else
            {
                if (this.blockCells[wall.CellX, wall.CellY])
                {
                    wall.forefront.gameObject.SetActive(false);
                }
                else
                {
                    wall.forefront.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Same rule as for small walls, but against the row below, y-1; a wall in row 0 has no row
    /// below and always shows its forefront. Example: a wall at (1,4) is hidden if (0,3) or (1,3)
    /// holds a block.
    /// </summary>
    private void SwitchWallForefront()
    {
        foreach (var wall in fences)
        {
            int leftCellX = wall.CellX - 1;

            int lowerCellY = wall.CellY - 1;

            if (lowerCellY < 0)
            {
                wall.forefront.gameObject.SetActive(true);
            }
            else
            {
                if (leftCellX >= 0)
                {
                    if (this.blockCells[wall.CellX, lowerCellY] || this.blockCells[leftCellX, lowerCellY])
                    {
                        wall.forefront.gameObject.SetActive(false);
                    }
                    else
                    {
                        wall.forefront.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (this.blockCells[wall.CellX, lowerCellY])
                    {
                        wall.forefront.gameObject.SetActive(false);
                    }
                    else
                    {
                        wall.forefront.gameObject.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tints each wall, large then small, with the BaseColor of the first non-boost block in
    /// blockersList closer than WallColorDistance. Boost blocks in range are skipped and the search
    /// goes on. When none qualifies, the wall gets the DefaultColor of the last block visited, or
    /// WallDefaultColor if blockersList is empty. A wall without mainRenderer is left untouched.
    /// </summary>
    private void SetWallColorFromNearBlock()
    {
        foreach (var wall in fences)
        {
            bool found = false;

            Color blockColor = GameController.Instance.gameSceneParameters.WallDefaultColor;

            foreach (var block in blockersList)
            {
                // Updated on every visited block, so the fallback colour is that of the block
                // where the loop stopped.
                blockColor = block.DefaultColor;

                if (Vector3.Distance(wall.gameObject.transform.position, block.gameObject.transform.position) < GameController.Instance.gameSceneParameters.WallColorDistance)
                {
                    if (block as BoostBlocker != null)
                    {
                        continue;
                    }

                    if (wall.mainRenderer != null)
                    {
                        found = true;

                        wall.mainRenderer.material.color = block.BaseColor;
                    }

                    break;
                }
            }

            if (!found && wall.mainRenderer != null)
            {
                wall.mainRenderer.material.color = blockColor;
            }
        }

        // Same search for small walls.
        foreach (var wall in fencesSmall)
        {
            bool found = false;

            Color blockColor = GameController.Instance.gameSceneParameters.WallDefaultColor;

            foreach (var block in blockersList)
            {
                blockColor = block.DefaultColor;

                if (Vector3.Distance(wall.gameObject.transform.position, block.gameObject.transform.position) < GameController.Instance.gameSceneParameters.WallColorDistance)
                {
                    if (block as BoostBlocker != null)
                    {
                        continue;
                    }

                    if (wall.mainRenderer != null)
                    {
                        found = true;

                        wall.mainRenderer.material.color = block.BaseColor;
                    }

                    break;
                }
            }

            if (!found && wall.mainRenderer != null)
            {
                wall.mainRenderer.material.color = blockColor;
            }
        }
    }

    /// <summary>
    /// Integer Random.Range excludes its upper bound, so the +1 makes valueMax and numberValueMax
    /// reachable: valueMin 2 and valueMax 4 give 2, 3 or 4. Places a block at (0,4), a wall at
    /// (1,3) and a number at (0,0).
    /// </summary>
    public void FormLeftTrapBlockWall(int valueMin, int valueMax, int numberValueMin, int numberValueMax)
    {
        this.FormBlock(0, 4, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormFence(1, 3);

        this.FormNumber(0, 0, UnityEngine.Random.Range(numberValueMin, numberValueMax + 1));
    }

    /// <summary>
    /// Mirror of the left version on column 4, with the wall at (4,3).
    /// </summary>
    public void FormRightTrapBlockWall(int valueMin, int valueMax, int numberValueMin, int numberValueMax)
    {
        this.FormBlock(4, 4, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormFence(4, 3);

        this.FormNumber(4, 0, UnityEngine.Random.Range(numberValueMin, numberValueMax + 1));
    }

    /// <summary>
    /// Clamping leftMiddleRight to 0..2 keeps both walls within columns 1..4: value 2 puts the
    /// walls at columns 3 and 4 and the checkpoint block at (3,1), under a checkpoint line on row
    /// 4.
    /// </summary>
    public void FormBlockLineWithTwoWallsAndBlock(int leftMiddleRight, int valueMin, int valueMax)
    {
        this.FormLineWithCheckpoint(4, valueMin, valueMax);

        leftMiddleRight = Mathf.Clamp(leftMiddleRight, 0, 2);

        this.FormFence(1 + leftMiddleRight, 3);

        this.FormFence(2 + leftMiddleRight, 3);

        this.FormSmallCheckPointBlock(1 + leftMiddleRight, 1);
    }

    /// <summary>
    /// x in 0..2 keeps the small wall at x+1 within column 3, and y in 2..4 keeps the second block
    /// at y-2 on row 0 or above. Example: x 1, y 4 give blocks at (1,4) and (1,2) and a small wall
    /// at (2,3).
    /// </summary>
    public void FormTwoBlocksSmallWallRight(int valueMin, int valueMax)
    {
        int x = UnityEngine.Random.Range(0, 3);

        int y = UnityEngine.Random.Range(2, 5);

        this.FormBlock(x, y, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormFenceSmall(x + 1, y - 1);

        this.FormBlock(x, y - 2, UnityEngine.Random.Range(valueMin, valueMax + 1));
    }

    /// <summary>
    /// x in 1..4 puts the small wall in the blocks' own column, which SwitchSmallWallForefront
    /// treats as bordering cells x-1 and x.
    /// </summary>
    public void FormTwoBlocksSmallWallLeft(int valueMin, int valueMax)
    {
        int x = UnityEngine.Random.Range(1, 5);

        int y = UnityEngine.Random.Range(2, 5);

        this.FormBlock(x, y, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormFenceSmall(x, y - 1);

        this.FormBlock(x, y - 2, UnityEngine.Random.Range(valueMin, valueMax + 1));
    }

    /// <summary>
    /// x is 2 or 3, so x+1 stays within column 4. The checkpoint block at (x,2) sits between small
    /// walls on rows 3 and 1, with a block at (x,0) and another at (0,0) behind a small wall at
    /// (1,1).
    /// </summary>
    public void FormBlockLineWith4SmallWallsAnd3Blocks(int valueMin, int valueMax)
    {
        this.FormLineWithCheckpoint(4, valueMin, valueMax);

        int x = UnityEngine.Random.Range(2, 4);

        this.FormFenceSmall(x, 3); 

        this.FormFenceSmall(x + 1, 3);     

        this.FormSmallCheckPointBlock(x, 2);

        this.FormFenceSmall(x + 1, 1);

        this.FormBlock(x, 0, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormFenceSmall(1, 1);

        this.FormBlock(0, 0, UnityEngine.Random.Range(valueMin, valueMax + 1));
    }

    /// <summary>
    /// x in 0..2 keeps the small walls at x+1 and x+2 within column 4, and the checkpoint block at
    /// (x,4) never takes the cell of the block at (4,4).
    /// </summary>
    public void FormBlockLineWith2SmallWallsAnd4Blocks(int valueMin, int valueMax)
    {
        int x = UnityEngine.Random.Range(0, 3);

        this.FormSmallCheckPointBlock(x, 4);

        this.FormBlock(4, 4, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormLineWithCheckpoint(2, valueMin, valueMax);

        this.FormFenceSmall(x + 1, 3);

        this.FormFenceSmall(x + 2, 3);

        this.FormBlock(0, 0, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormBlock(3, 0, UnityEngine.Random.Range(valueMin, valueMax + 1));
    }

    /// <summary>
    /// x is 2 or 3, so the small walls at x-1..x+1 stay within columns 1..4 and the lower block
    /// lands at column 1 or 2.
    /// </summary>
    public void Form2BlocksWith3SmallWalls(int valueMin, int valueMax)
    {
        int x = UnityEngine.Random.Range(2, 4);

        this.FormBlock(x, 3, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormFenceSmall(x + 1, 2);

        this.FormFenceSmall(x, 2);

        this.FormFenceSmall(x - 1, 2);

        this.FormBlock(x - 1, 1, UnityEngine.Random.Range(valueMin, valueMax + 1));
    }

    /// <summary>
    /// Walls at columns 2 and 4 on row 4 and at columns 1 and 3 on row 1 surround a checkpoint line
    /// on row 2.
    /// </summary>
    public void FormBlockLineWith4Walls(int valueMin, int valueMax)
    {
        this.FormFence(4, 4);

        this.FormFence(2, 4);
     
        this.FormLineWithCheckpoint(2, valueMin, valueMax);
      
        this.FormFence(1, 1);
    
        this.FormFence(3, 1);
    }

    /// <summary>
    /// x is 0 or 1, so x+3 stays within column 4.
    /// </summary>
    public void Form4BlocksWith3Walls(int valueMin, int valueMax)
    {
        int x = UnityEngine.Random.Range(0, 2);

        this.FormBlock(x, 3, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormBlock(x + 3, 3, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormFence(x + 1, 2);

        this.FormFence(x + 2, 2);

        this.FormFence(x + 3, 2);

        this.FormBlock(x + 1, 0, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormBlock(x + 3, 0, UnityEngine.Random.Range(valueMin, valueMax + 1));
    }

    /// <summary>
    /// x is drawn twice: first to put the second top wall at column 4 or 3, then to shift the three
    /// small walls to columns 1..3 or 2..4. The last block may take any column on row 0.
    /// </summary>
    public void FormBlockLineWith3SmallWalls2Walls1Block(int valueMin, int valueMax)
    {
        int x = UnityEngine.Random.Range(0, 2);

        this.FormFence(1, 4);

        this.FormFence(4 - x, 4);

        this.FormLineWithCheckpoint(2, valueMin, valueMax);

        x = UnityEngine.Random.Range(0, 2);

        this.FormFenceSmall(1 + x, 1);

        this.FormFenceSmall(2 + x, 1);

        this.FormFenceSmall(3 + x, 1);

        this.FormBlock(UnityEngine.Random.Range(0, 5), 0, UnityEngine.Random.Range(valueMin, valueMax + 1));
    }

    /// <summary>
    /// y here is a column index, 1 or 2, so the three small walls cover columns y..y+2 within 1..4.
    /// The row 2 blocks land at columns 0 and 3 or 1 and 4.
    /// </summary>
    public void Form3Blocks3SmallWalls1Wall(int valueMin, int valueMax)
    {
        this.FormFence(UnityEngine.Random.Range(1, 5), 4);

        int x = UnityEngine.Random.Range(0, 2);

        this.FormBlock(x, 2, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormBlock(3 + x, 2, UnityEngine.Random.Range(valueMin, valueMax + 1));

        int y = UnityEngine.Random.Range(1, 3);

        this.FormFenceSmall(y, 1);

        this.FormFenceSmall(y + 1, 1);

        this.FormFenceSmall(y + 2, 1);

        this.FormBlock(UnityEngine.Random.Range(0, 5), 0, UnityEngine.Random.Range(valueMin, valueMax + 1));
    }

    /// <summary>
    /// Fixed cells except the row 2 block's column, which may be any of 0..4; the boost block is
    /// always at (2,0).
    /// </summary>
    public void FormBoostBlock2Blocks2SmallWalls3Wall(int valueMin, int valueMax)
    {
        FormFence(1, 4);

        FormFence(2, 4);

        FormFence(4, 4);

        FormBlock(UnityEngine.Random.Range(0, 5), 2, UnityEngine.Random.Range(valueMin, valueMax + 1));

        FormFenceSmall(2, 1);

        FormFenceSmall(3, 1);

        FormBoostBlock(2, 0);

        FormBlock(4, 0, UnityEngine.Random.Range(valueMin, valueMax + 1));
    }

    /// <summary>
    /// x is 1 or 2, so the wall at x+2 stays within column 4; the checkpoint line fills row 0.
    /// </summary>
    public void FormBlockLine1Block1SmallWall2Walls(int valueMin, int valueMax)
    {
        int x = UnityEngine.Random.Range(1, 3);

        FormFenceSmall(x + 1, 4);

        FormBlock(x, 3, UnityEngine.Random.Range(valueMin, valueMax + 1));

        FormFence(x + 1, 2);

        FormFence(x + 2, 2);

        FormLineWithCheckpoint(0, valueMin, valueMax);
    }

    /// <summary>
    /// x in 1..4 puts both walls, on rows 4 and 1, in the boost block's own column.
    /// </summary>
    public void FormBoostBlock2WallsLeft(int valueMin, int valueMax)
    {
        int x = UnityEngine.Random.Range(1, 5);

        this.FormFence(x, 4);

        this.FormBoostBlock(x, 2);

        this.FormFence(x, 1);
    }

    /// <summary>
    /// x in 0..3 keeps the walls at x+1 within column 4.
    /// </summary>
    public void FormBoostBlock2WallsRight(int valueMin, int valueMax)
    {
        int x = UnityEngine.Random.Range(0, 4);

        this.FormFence(x + 1, 4);

        this.FormBoostBlock(x, 2);

        this.FormFence(x + 1, 1);
    }

    /// <summary>
    /// Same as the left wall version with small walls on rows 3 and 1.
    /// </summary>
    public void FormBoostBlock2SmallWallsLeft(int valueMin, int valueMax)
    {
        int x = UnityEngine.Random.Range(1, 5);

        this.FormFenceSmall(x, 3);

        this.FormBoostBlock(x, 2);

        this.FormFenceSmall(x, 1);
    }

    /// <summary>
    /// Same as the right wall version with small walls on rows 3 and 1.
    /// </summary>
    public void FormBoostBlock2SmallWallsRight(int valueMin, int valueMax)
    {
        int x = UnityEngine.Random.Range(0, 4);

        this.FormFenceSmall(x + 1, 3);

        this.FormBoostBlock(x, 2);

        this.FormFenceSmall(x + 1, 1);
    }

    /// <summary>
    /// x in 1..3 lets the upper small wall sit at x+1 and the lower one at x, both within columns
    /// 1..4.
    /// </summary>
    public void FormBoostBlock2SmallWallsLeftRight(int valueMin, int valueMax)
    {
        int x = UnityEngine.Random.Range(1, 4);

        this.FormFenceSmall(x + 1, 3);

        this.FormBoostBlock(x, 2);

        this.FormFenceSmall(x, 1);
    }

    /// <summary>
    /// Same range as the previous method, with the sides of the two small walls swapped.
    /// </summary>
    public void FormBoostBlock2SmallWallsRightLeft(int valueMin, int valueMax)
    {
        int x = UnityEngine.Random.Range(1, 4);

        this.FormFenceSmall(x, 3);

        this.FormBoostBlock(x, 2);

        this.FormFenceSmall(x + 1, 1);
    }

    /// <summary>
    /// Fixed cells with random block values; the checkpoint line fills row 0.
    /// </summary>
    public void FormBottomBlockLine4SmallWalls3Blocks(int valueMin, int valueMax)
    {
        this.FormBlock(2, 4, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormFenceSmall(2, 3);

        this.FormFenceSmall(4, 3);

        this.FormBlock(0, 2, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormBlock(3, 2, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormFenceSmall(1, 1);

        this.FormFenceSmall(4, 1);

        this.FormLineWithCheckpoint(0, valueMin, valueMax);
    }

    /// <summary>
    /// Fixed cells; only the block values are random.
    /// </summary>
    public void Form3SmallWalls6Blocks(int valueMin, int valueMax)
    {
        this.FormBlock(2, 4, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormBlock(4, 4, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormFenceSmall(2, 3);

        this.FormFenceSmall(4, 3);

        this.FormBlock(1, 2, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormBlock(4, 2, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormFenceSmall(1, 1);

        this.FormBlock(0, 0, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormBlock(3, 0, UnityEngine.Random.Range(valueMin, valueMax + 1));
    }

    /// <summary>
    /// Fixed cells; the boost block at (0,2) takes its value from FormBoostBlock.
    /// </summary>
    public void Form1BoostBlock5Blocks2SmallWalls(int valueMin, int valueMax)
    {
        this.FormBlock(0, 4, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormBlock(2, 4, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormFenceSmall(4, 3);

        this.FormBoostBlock(0, 2);

        this.FormBlock(4, 2, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormFenceSmall(3, 1);

        this.FormBlock(1, 0, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormBlock(4, 0, UnityEngine.Random.Range(valueMin, valueMax + 1));
    }

    /// <summary>
    /// Fixed cells; only the block values are random.
    /// </summary>
    public void Form4Block2SmallWalls2Walls(int valueMin, int valueMax)
    {
        this.FormFence(1, 4);

        this.FormFence(4, 4);

        this.FormBlock(1, 2, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormBlock(3, 2, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormFenceSmall(2, 1);

        this.FormFenceSmall(3, 1);

        this.FormBlock(1, 0, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormBlock(3, 0, UnityEngine.Random.Range(valueMin, valueMax + 1));
    }

    /// <summary>
    /// Fixed cells; only the block values are random.
    /// </summary>
    public void Form4Block2SmallWalls(int valueMin, int valueMax)
    {
        this.FormBlock(1, 3, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormBlock(3, 3, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormFenceSmall(2, 2);

        this.FormFenceSmall(3, 2);

        this.FormBlock(1, 1, UnityEngine.Random.Range(valueMin, valueMax + 1));

        this.FormBlock(3, 1, UnityEngine.Random.Range(valueMin, valueMax + 1));
    }

    /// <summary>
    /// The checkpoint block shares row 3 with its two small walls, x being 2 or 3.
    /// </summary>
    public void FormSmallWallsTesting(int valueMin, int valueMax)
    {
        int x = UnityEngine.Random.Range(2, 4);

        this.FormFenceSmall(x, 3);

        this.FormFenceSmall(x + 1, 3);

        this.FormSmallCheckPointBlock(x, 3);
    }

    /// <summary>
    /// Same as FormBlockLineWithTwoWallsAndBlock except that the checkpoint block goes to row 2.
    /// </summary>
    public void FormWallsTesting(int leftMiddleRight, int valueMin, int valueMax)
    {
        this.FormLineWithCheckpoint(4, valueMin, valueMax);

        leftMiddleRight = Mathf.Clamp(leftMiddleRight, 0, 2);

        this.FormFence(1 + leftMiddleRight, 3);

        this.FormFence(2 + leftMiddleRight, 3);

        this.FormSmallCheckPointBlock(1 + leftMiddleRight, 2);
    }

    /// <summary>
    /// Marks the cell in cells, takes a block with the given value from the pool, records its cell
    /// for the forefront pass and places it at the cell's coordinates raised by blockDeltaY.
    /// Coordinates are not range-checked; values outside the cells array throw from the array
    /// access.
    /// </summary>
    private void FormBlock(int x, int y, int value)
    {
        this.cells[x, y] = true;

        Blocker block = this.elementsPool.GetBlock(value);

        block.CellX = x;

        block.CellY = y;

        block.transform.position = this.Get2DCellCoordinates(x, y, this.elementsPool.blockDeltaY);

        this.blockersList.Add(block);
    }

    /// <summary>
    /// The value grows by 5 per BoostIndex from 25 and is capped at 95: BoostIndex 3 gives 40,
    /// BoostIndex 14 or more gives 95.
    /// </summary>
    private void FormBoostBlock(int x, int y)
    {
        this.cells[x, y] = true;

        int boostIndex = GameController.Instance.snakeInGame.BoostIndex;

        int boostValue = 25 
            + boostIndex * 5;
        
        boostValue = boostValue < 95 
            ? boostValue : 95;

        Blocker boostBlock = this.elementsPool.GetBoostBlock(boostValue);

        boostBlock.CellX = x;

        boostBlock.CellY = y;

        boostBlock.transform.position = this.Get2DCellCoordinates(x, y, this.elementsPool.blockDeltaY);

        this.blockersList.Add(boostBlock);
    }

    /// <summary>
    /// The cell is marked even when no block follows, so it stays reserved. The absolute circle
    /// count sets the number range: above 5 the maximum is half of it, otherwise 1, so 13 circles
    /// give 1..6 and 5 give 1..1; with 0 circles no block is placed.
    /// </summary>
    private void FormSmallCheckPointBlock(int x, int y)
    {
        this.cells[x, y] = true;

        int circles = (int)Mathf.Abs(GameController.Instance.currentCircles);

        if (circles == 0)
        {
            return;
        }

        int blockNumberMax = (circles > 5) ? (circles / 2) : 1;

        Blocker block = this.elementsPool.GetBlockWithRandomNumber(1, blockNumberMax);

        block.CellX = x;

        block.CellY = y;

        block.transform.position = this.Get2DCellCoordinates(x, y, this.elementsPool.blockDeltaY);

        this.blockersList.Add(block);
    }

    /// <summary>
    /// Walls are recorded in fenceCells rather than cells; the position is shifted by fenceDeltaX
    /// and raised by fenceDeltaY.
    /// </summary>
    private void FormFence(int x, int y)
    {
        this.fenceCells[x, y] = true;

        Fence fence = this.elementsPool.GetFence();

        fence.CellX = x;

        fence.CellY = y;

        Vector3 pos = this.Get2DCellCoordinates(x, y, this.elementsPool.fenceDeltaY);

        pos.x += this.elementsPool.fenceDeltaX;

        fence.transform.position = pos;

        this.fences.Add(fence);
    }

    /// <summary>
    /// Like FormFence with an extra fenceSmallDeltaZ shift; small walls share fenceCells but go to
    /// their own list for the forefront and colour passes.
    /// </summary>
    private void FormFenceSmall(int x, int y)
    {
        this.fenceCells[x, y] = true;

        FenceSmall fence = this.elementsPool.GetFenceSmall();

        fence.CellX = x;

        fence.CellY = y;

        Vector3 pos = this.Get2DCellCoordinates(x, y, this.elementsPool.fenceDeltaY);

        pos.x += this.elementsPool.fenceDeltaX;

        pos.z += this.elementsPool.fenceSmallDeltaZ;

        fence.transform.position = pos;

        this.fencesSmall.Add(fence);
    }

    /// <summary>
    /// In a quest with numbers turned off the call returns before marking the cell, so the cell
    /// stays free.
    /// </summary>
    public void FormNumber(int x, int y, int value)
    {
        if (QuestController.Instance.IsQuest() && QuestController.Instance.IsNumbersOff())
        {
            return;
        }

        this.cells[x, y] = true;

        BonuceNumber bonuceNumber = this.elementsPool.GetBonuceNumber(value);

        bonuceNumber.CellX = x;

        bonuceNumber.CellY = y;

        bonuceNumber.transform.position = Get2DCellCoordinates(x, y, this.elementsPool.numberDeltaY);

        this.bonuceNumbersList.Add(bonuceNumber);
    }
}
