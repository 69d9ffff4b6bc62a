/*
 * Central supply of formation pieces: Awake takes layout values from the scene parameters when
 * they are assigned and builds one ElementsPool per piece type plus ten for bonus numbers, and the
 * Get and Return pairs lend pieces out and take them back. Blocks get a zero rotation and the
 * configured scale when first cloned. Get calls made before Awake runs find the pools still null.
 */
using UnityEngine;

public class FormationElementsPool : MonoBehaviour
{
	public GameSceneParameters gameSceneParameters;

	[HideInInspector]
	public Vector3 blockScale = new Vector3(0.2f, 0.2f, 0.2f);

	[HideInInspector]
	public float blockDeltaY = 0.19f;

	[HideInInspector]
	public float numberDeltaY = 0.041f;

	[HideInInspector]
	public float fenceDeltaY = 0.186f;

	[HideInInspector]
	public float fenceDeltaX = -0.205f;

	[HideInInspector]
	public float fenceSmallDeltaZ = 0.21f;

	[HideInInspector]
	public Vector3 cellXYZDelta = new Vector3 (0.41f, 0, 0.41f);

	[HideInInspector]
	public float cellsZShift = -0.21f;

	public GameObject block2dPrefab;
	public GameObject block2dBoostPrefab;

	public GameObject fencePrefab;
	public GameObject fenceSmallPrefab;
	public GameObject[] numbersPrefabs;
	public GameObject stageCanvasPrefab;
	public GameObject borderPrefab;
	public GameObject levelFinishLine;

	ElementsPool<Blocker> block2dPool;
	ElementsPool<BoostBlocker> block2dBoostPool;
	ElementsPool<Fence> fencePool;
	ElementsPool<FenceSmall> fenceSmallPool;
	ElementsPool<BonuceNumber>[] numbersPool;
	ElementsPool<StageCanvas> stageCanvasPool;
	ElementsPool<Border> borderPool;

	public int formationColumns = 5;
	public int formationRows = 5;

	private Vector3 numberRotation = Vector3.zero;
	private Vector3 blockRotation = Vector3.zero;

	void Awake() {
		// Without scene parameters the inline defaults stay in effect.
		if (gameSceneParameters != null) {
			blockScale = gameSceneParameters.BlockScale;
			blockDeltaY = gameSceneParameters.BlockY;
			numberDeltaY = gameSceneParameters.NumberY;
			fenceDeltaY = gameSceneParameters.FenceY;
			fenceDeltaX = gameSceneParameters.FenceDeltaX;
			fenceSmallDeltaZ = gameSceneParameters.FenceSmallDeltaZ;
			cellXYZDelta = gameSceneParameters.CellXYZDelta;
			cellsZShift = gameSceneParameters.CellsZShift;
		}
		block2dPool = new ElementsPool<Blocker> (block2dPrefab);
		block2dBoostPool = new ElementsPool<BoostBlocker> (block2dBoostPrefab);
		fencePool = new ElementsPool<Fence> (fencePrefab);
		fenceSmallPool = new ElementsPool<FenceSmall> (fenceSmallPrefab);
		// One pool per bonus value 0 to 9; numbersPrefabs needs at least ten entries or the loop
		// below throws IndexOutOfRangeException. Each pool creates its own root object, so sixteen
		// roots are added to the scene.
		numbersPool = new ElementsPool<BonuceNumber>[10];
		stageCanvasPool = new ElementsPool<StageCanvas> (stageCanvasPrefab);
		borderPool = new ElementsPool<Border> (borderPrefab);
		for (int i = 0; i < numbersPool.Length; i++) {
			numbersPool [i] = new ElementsPool<BonuceNumber> (numbersPrefabs [i]);
		}
	}

	public Blocker GetBlock (int number)  {
		// Rotation and scale reach only newly cloned blocks; a recycled block keeps its earlier
		// transform and just takes the new number.
		var blocker = block2dPool.GetElement (blockRotation, blockScale);
		blocker.SetNumber (number);
		return blocker;
	}

	public Blocker GetBlock ()  {
		// The number comes from the block's own SetRandomNumber with bounds 1 and 50.
		return GetBlockWithRandomNumber (1, 50);
	}

    public Blocker GetBlockWithNumber(int number) {
        var blocker = block2dPool.GetElement(blockRotation, blockScale);
        blocker.SetNumber(number);
        return blocker;
    }

	public Blocker GetBlockWithRandomNumber (int min, int max)  {
		var blocker = block2dPool.GetElement (blockRotation, blockScale);
		blocker.SetRandomNumber (min, max);
		return blocker;
	}

	public void ReturnBlock (Blocker blocker) {
		block2dPool.ReturnElement (blocker);
	}

	public BoostBlocker GetBoostBlock (int number)  {
		var blocker = block2dBoostPool.GetElement (blockRotation, blockScale);
		blocker.SetNumber (number);
		return blocker;
	}


	public void ReturnBoostBlock (BoostBlocker blocker) {
		block2dBoostPool.ReturnElement (blocker);
	}


	public Fence GetFence () {
		return fencePool.GetElement ();
	}

	public void ReturnFence (Fence fence) {
		fencePool.ReturnElement (fence);
	}

	public FenceSmall GetFenceSmall () {
		return fenceSmallPool.GetElement ();
	}

	public void ReturnFenceSmall (FenceSmall fenceSmall) {
		fenceSmallPool.ReturnElement (fenceSmall);
	}

	public BonuceNumber GetBonuceNumber (int number) {
		// Out-of-range values are clamped to the nearest pool, e.g. 15 takes from pool 9 and -3
		// from pool 0.
		if (number < 0) {
			number = 0;
		}
		if (number >= numbersPool.Length) {
			number = numbersPool.Length - 1;
		}
		return numbersPool [number].GetElement ();
	}

	public void ReturnBonuceNumber (BonuceNumber bonuceNumber) {
		// The pool is chosen from the element's bonusToScore with the same clamp, so if that value
		// changed since GetBonuceNumber the element goes back to a different pool than the one it
		// came from.
		int number = bonuceNumber.bonusToScore;
		if (number < 0) {
			number = 0;
		}
		if (number >= numbersPool.Length) {
			number = numbersPool.Length - 1;
		}
		numbersPool[number].ReturnElement(bonuceNumber);
	}

	public StageCanvas GetStageCanvas () {
		return stageCanvasPool.GetElement ();
	}

	public void ReturnStageCanvas (StageCanvas stageCanvas) {
		stageCanvasPool.ReturnElement (stageCanvas);
	}

	public GameObject GetLevelFinishLine () {
		// A fresh copy on every call; finish lines have no pool and no Return method.
		return Instantiate (levelFinishLine);
	}

	public Border GetBorder () {
		return borderPool.GetElement();
	}

	public void ReturnBorder (Border border) {
		borderPool.ReturnElement(border);
	}
}
