/*
 * Turns scene fog off just for this camera's render, restores it, then hides itself and
 * initialises the track background.
 */
using UnityEngine;

public class MapCamera : MonoBehaviour {

	public TrackBackgroundActivating trackBackground;

	bool fog;
	void OnPreRender () {
		fog = RenderSettings.fog;
		RenderSettings.fog = false;
	}
	void OnPostRender () {
		RenderSettings.fog = fog;
		gameObject.SetActive (false);
		if (trackBackground != null)
		{
			trackBackground.Init();
		}

	}
}
