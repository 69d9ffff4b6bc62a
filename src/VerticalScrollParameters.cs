/*
 * Tuning asset, created from the Create menu, that holds preview offsets, scroll deltas, a frame
 * count, a preview count and coefficients. Other code reads these values; this class only stores
 * them.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "VerticalScrollParameters", menuName = "ScriptableObjects/VerticalScrollParameters")]
public class VerticalScrollParameters : ScriptableObject { 
	
	public float levelsPreviewsX = -200f;
	public float snakesPreviewsX = -20f;
	public float scrollXDelta = 7f;
	public int slideXFrames = 12;

	public float scrollYDelta = 0.2f;

	public int previewsNumber = 6;
	public float deltaTimeCoefficient = 1f;
	public float scrollYCoefficient = 0.003f;
}
