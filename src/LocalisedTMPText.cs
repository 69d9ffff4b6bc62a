/*
 * Localizes a TextMeshPro label: Start registers with LocaliseManager and takes the component's
 * authored text as the key. UpdateLabel then shows the manager's text, but only once Start has
 * found the component and while a GameController exists.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LocalisedTMPText : LocalisedText
{
    TMP_Text textTMP;

    public override void UpdateLabel()
    {
        if (textTMP != null && GameController.Instance != null)
        {
            textTMP.text = LocaliseManager.Instance.GetTextForKey(key);
        }
    }

    public override void Start()
    {
        LocaliseManager.AddListener(this);
        textTMP = GetComponent<TMP_Text>();
        if (textTMP != null)
        {
            key = textTMP.text;
        }
        if (GameController.Instance != null)
        {
            UpdateLabel();
        }
    }
}
