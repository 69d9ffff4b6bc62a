// Stand-in for TextMesh Pro (part: TMPro - TMP_Text, TextMeshProUGUI, TextMeshPro). Not the real
// package: the text and its look are stored only.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions { TopLeft = 257, Top = 258, TopRight = 260, Left = 513, Center = 514, Right = 516, BottomLeft = 1025, Bottom = 1026, BottomRight = 1028 }
    public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4, UpperCase = 16, LowerCase = 8 }
    public class TMP_FontAsset : ScriptableObject { }

    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = "";
        public virtual string text { get => m_text; set => m_text = value ?? ""; }
        public float fontSize = 36f;
        public TMP_FontAsset font;
        public FontStyles fontStyle;
        public TextAlignmentOptions alignment = TextAlignmentOptions.TopLeft;
        public bool enableAutoSizing;
        public bool richText = true;
        public float characterSpacing;
        public Color faceColor { get => color; set => color = value; }
        public void SetText(string t) => text = t;
        public void SetText(string format, float arg0) => text = format.Replace("{0}", arg0.ToString());
        public void ForceMeshUpdate() { }
        public override string ToString() => m_text;
    }

    public class TextMeshProUGUI : TMP_Text { }
    public class TextMeshPro : TMP_Text { }
}
