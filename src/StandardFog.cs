/*
 * Applies the fog settings at start and, while a game is running, tints the camera background and
 * fog with the current level theme's colours.
 */
using UnityEngine;

public class StandardFog : MonoBehaviour {
	public bool fog;
	public enum FogModes {Exponential, ExponentialSquared, Linear};
	public FogModes fogMode;
	public Color fogColor;
	public float fogDensity;
	// Start is called before the first frame update
	private void Start () {
		bool gameMode = false;
		var gameController = GameController.Instance;
		if (gameController != null && gameController.GameMode) {
			gameMode = true;
		}

		int colorIndex = 0;
		var fogColor = this.fogColor;
		if (gameMode) {
			// A quest with a try-theme index of 0 or more uses that theme; otherwise, e.g. with
			// index -1, the player's level theme applies.
			if (QuestController.Instance.IsQuest() && PlayerData.Instance.LevelTryThemeIndex >= 0) {
 				colorIndex = PlayerData.Instance.LevelTryThemeIndex;
			}
			else {
 				colorIndex = PlayerData.Instance.GetLevelThemeIndex ();
			}
			Camera.main.backgroundColor = PlayerData.Instance.GetSkyColor(colorIndex);
			fogColor = PlayerData.Instance.GetFogColor (colorIndex);
		}
		// When fog is false RenderSettings is left untouched, so fog already enabled in the scene
		// stays on; outside game mode the scene's own fog colour is kept.
		if (fog) {
			RenderSettings.fog = fog;
			if (gameMode) {
				RenderSettings.fogColor = fogColor;
			}
			RenderSettings.fogDensity = fogDensity;
			switch (fogMode) {
				case FogModes.Exponential :
				{
					RenderSettings.fogMode = FogMode.Exponential;
				}
				break;
				case FogModes.ExponentialSquared :
				{
					RenderSettings.fogMode = FogMode.ExponentialSquared;
				}
				break;
				case FogModes.Linear : {
					RenderSettings.fogMode = FogMode.Linear;
				}
				break;
			}
		}
	}
}
