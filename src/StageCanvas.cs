/*
 * Copies one string to each assigned text component, legacy UI and TextMeshPro alike, skipping
 * unassigned ones and writing an empty string for null.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class StageCanvas : MonoBehaviour
{
	public Text stageText;
	public TMP_Text stageText1;
	public TMP_Text stageText2;
    
	public void SetText(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			text = string.Empty;
		}
		if (stageText != null)
		{
			stageText.text = text;
		}
		if (stageText1 != null)
		{
			stageText1.text = text;
		}
		if (stageText2 != null)
		{
			stageText2.text = text;
		}
	}
}
