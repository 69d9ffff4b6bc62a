// Stand-in for TextMesh Pro (part: TMPro - TMP_Text, TextMeshProUGUI). Not the real
// package: the text is stored only.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = "";
        public virtual string text { get => m_text; set => m_text = value ?? ""; }
        public override string ToString() => m_text;
    }

    public class TextMeshProUGUI : TMP_Text { }
}
