/*
 * Holds a small fence's grid cell, renderer and front-wall trigger.
 */
using UnityEngine;

public class FenceSmall : MonoBehaviour
{
	public WallForefront forefront;
	public Renderer mainRenderer;

	public int CellX{get; set;}
	public int CellY{get; set;}
}
