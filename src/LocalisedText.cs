using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The text the label shows at Start is taken as its localisation key, unless SetKey gave one
/// before.
/// </summary>
public class LocalisedText : MonoBehaviour
{
    public string key;

    Text text;

    public virtual void UpdateLabel()
    {
        // As in LocalisedTMPText, labels are only filled once GameController exists.
        if (text != null && GameController.Instance != null)
        {
            text.text = LocaliseManager.Instance.GetTextForKey(key);
        }
    }

    public virtual void Start()
    {
        LocaliseManager.AddListener(this);
        text = GetComponent<Text>();
        if (text != null && string.IsNullOrEmpty(key))
        {
            key = text.text;
        }
        if (GameController.Instance != null)
        {
            UpdateLabel();
        }
    }

    public void SetKey(string key)
    {
        this.key = key;
        UpdateLabel();
    }

    private void OnDestroy()
    {
        LocaliseManager.RemoveListener(this);
    }
}
