/*
 * Exposes scene layout constants (block scale, object heights, fence offsets, cell spacing and
 * shift, wall colour settings) as a ScriptableObject asset.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GameSceneParameters", menuName = "ScriptableObjects/GameSceneParameters")]
public class GameSceneParameters : ScriptableObject
{
    #region Start Values

    /// <summary>
    /// Fields are serialized private with read-only properties below, so values are edited in the
    /// inspector while code can only read them; initializers are defaults for newly created assets.
    /// </summary>
    [SerializeField] private Vector3 blockScale = new Vector3(0.200f, 0.200f, 0.200f);

	[SerializeField] private float blockY = 0.19f;

	[SerializeField] private float numberY = 0.041f;

	[SerializeField] private float fenceY = 0.186f;
	[SerializeField] private float fenceDeltaX = -0.205f;
	[SerializeField] private float fenceSmallDeltaZ = 0.21f;
	
	[SerializeField] private Vector3 cellXYZDelta = new Vector3(0.41f, 0, 0.41f);
	[SerializeField] private float cellsZShift = -0.21f;

    [SerializeField] private float wallColorDistance = 1f;
	[SerializeField] private Color wallDefaultColor = Color.white;
	#endregion

	public Vector3 BlockScale => blockScale;
	public float BlockY => blockY;
	public float NumberY => numberY;
	public float FenceY => fenceY;
	public float FenceDeltaX => fenceDeltaX;
	public float FenceSmallDeltaZ => fenceSmallDeltaZ;
	public Vector3 CellXYZDelta => cellXYZDelta;
	public float CellsZShift => cellsZShift;
	public float WallColorDistance => wallColorDistance;
	public Color WallDefaultColor => wallDefaultColor;
}
