using UnityEngine;

/// <summary>
/// Gaussian blur of a camera's image, on while the component is enabled. With CustomParams the
/// custom values are used in place of the defaults. The blur itself is drawn by the renderer.
/// </summary>
public class CameraMyGausianBlur : MonoBehaviour
{
	[Range(0, 10)]
	public int blitIterations = 2;
	[Range(0, 10)]
	public int textureIterations = 1;
	[Range(0, 10)]
	public int DownRes = 3;
	[Range(0, 1)]
	public float darkness = 0.842f;
	[Range(0, 2)]
	public float yBlur = 1f;

	public bool CustomParams;

	[HideInInspector]
	public int blitIterationsCustom;
	[HideInInspector]
	public int textureIterationsCustom;
	[HideInInspector]
	public int DownResCustom;
	[HideInInspector]
	public float darknessCustom;
	[HideInInspector]
	public float yBlurCustom;
}
