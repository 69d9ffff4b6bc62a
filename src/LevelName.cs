/*
 * Shows the localized name of the level that a VerticalScroll is at or heading to. It picks a key
 * from levelNameKeys using the scroll's next preview index and hands that key to a
 * LocalisedTMPText. The text is cleared while this component is disabled.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LevelName : MonoBehaviour {

    public string[] levelNameKeys = {"$forest",
                                      "$frost",
                                      "$maya",
                                      "$mushrooms",
                                      "$china",
                                      "$wildwest"};

    public TMP_Text levelNameText;
    public LocalisedTMPText localisedTMPText;
    public VerticalScroll verticalScroll;

    private void OnEnable()
    {
        if (verticalScroll == null)
            return;
        SetLevelNameKey();
        localisedTMPText.UpdateLabel();
    }

    private void OnDisable()
    {
        levelNameText.text = string.Empty;
    }

    public void SetLevelNameKey()
    {
        if (verticalScroll == null)
            return;
        int index = verticalScroll.GetNextPreviewIndex();
        // The index has to be below the number of keys.
        string nameKey = levelNameKeys[index];
        localisedTMPText.SetKey(nameKey);
        localisedTMPText.UpdateLabel();
    }
}
