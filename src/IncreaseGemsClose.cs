/*
 * On its first enable only, adds Stars to the session star maximum and refreshes the status bar if
 * it is open, then reloads the level.
 */
using UnityEngine;

public class IncreaseGemsClose : MonoBehaviour
{
	public int Stars { get; set; }
    bool done;

	void OnEnable()
    {
        if (done)
        {
            return;
        }
        done = true;

        if (Menu<StatusBarMenu>.Instance != null)
        {
            GameController.Instance.ResultStarsMaxSession += Stars;
            Menu<StatusBarMenu>.Instance.SetStarsMaxText(GameController.Instance.ResultStarsMaxSession);
        }

        GameController.Instance.ReloadLevel(null);
    }
}
