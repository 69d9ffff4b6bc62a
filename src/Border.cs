/*
 * Holds the grid cell coordinates of a track border piece.
 */
using UnityEngine;

public class Border : MonoBehaviour {
	public int CellX{get; set;}
	public int CellY{get; set;}
}
