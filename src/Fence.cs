/*
 * Holds a fence's grid cell, renderer and front-wall trigger.
 */
using UnityEngine;

public class Fence : MonoBehaviour
{
	public WallForefront forefront;
	public Renderer mainRenderer;

	public int CellX{get; set;}
	public int CellY{get; set;}
}
