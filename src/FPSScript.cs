/*
 * Shows frames per second in the attached Text, recounted by a coroutine over each measured span
 * of real time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FPSScript : MonoBehaviour
{

	float frequency = 1.0f;
	Text txt;

	// Use this for initialization
	void Start () {
		// The coroutine doesn't read txt until after its first wait, so assigning it next is in
		// time.
		StartCoroutine (FPS());
		txt = this.GetComponent<Text> ();
	}

	IEnumerator FPS() {
		for(;;){
			// Capture frame-per-second
			int lastFrameCount = Time.frameCount;
			float lastTime = Time.realtimeSinceStartup;
			yield return new WaitForSeconds(frequency);
			float timeSpan = Time.realtimeSinceStartup - lastTime;
			int frameCount = Time.frameCount - lastFrameCount;
			// Display it
			txt.text = Mathf.RoundToInt (frameCount / timeSpan).ToString ();
		}
	}
}
