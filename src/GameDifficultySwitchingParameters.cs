/*
 * Holds tunable snake speed, fall border and stage position values as a ScriptableObject asset
 * created from the editor's Create menu; the initializers only seed newly created assets.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GameDifficultySwitchingParameters", menuName = "ScriptableObjects/GameDifficultySwitchingParameters")]
public class GameDifficultySwitchingParameters : ScriptableObject
{
    public float[] stagesStartZCoordinate;
    public float snakeStartSpeed = 1.5f;
    public float snakeMaxSpeed = 3f;
    public float snakeSpeedInc = 0.25f;
    public float snakeBoostSpeed = 4f;
    public float leftFallBorder = -1.16f;
    public float rightFallBorder = 1.16f;
    public float speedSwitchingDeltaZ = 310f;
    public float stageStartDelta = -12f;
}
