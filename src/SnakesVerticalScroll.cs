/*
 * Snake-list version of VerticalScroll: it starts inactive at the snake index saved in PlayerData
 * and saves each new position. It uses snakePreviews instead of the base previews for theme
 * changes and scaling, opens the snake unlock popup with the current index, and leaves lighting
 * and fog untouched when a scroll stops.
 */
using UnityEngine;

public class SnakesVerticalScroll : VerticalScroll
{

    public ChangeUVThemesSnakeSkinnedMesh[] snakePreviews;

    static SnakesVerticalScroll instance;

    public static SnakesVerticalScroll Instance
    {
        get { return SnakesVerticalScroll.instance; }
    }

    protected override void Start()
    {
        instance = this;
        // Starts inactive, so Update ignores touches until ShowSnakesPreviews switches this list
        // on.
        Active = false;
        previewIndex = PlayerData.Instance.GetSnakeIndex();
        unlockPreviews = PlayerData.Instance.GetUnlockSnakes();
        base.Start();
    }

    protected override void StopScroll()
    {
        PlayerData.Instance.SetSnakeIndex(previewIndex);
        base.StopScroll();
    }

    public override void UnlockLevelNowClick()
    {
        if (PopupSnakeMenuVS.Instance == null)
        {
            SimpleMenu<PopupSnakeMenuVS>.Show();
            PopupSnakeMenuVS.Instance.Index = previewIndex;
        }
        base.UnlockLevelNowClick();
    }

    public override void ChangePreviewTheme(int paletteIndex, int previewIndex)
    {
        if (snakePreviews == null)
            return;
        // Here previewIndex is the parameter, not the field, and it has to lie within
        // snakePreviews.
        ChangeUVThemesSnakeSkinnedMesh preview = snakePreviews[previewIndex];
        if (preview != null)
        {
            preview.changeThemeByUVsForAllChilds(paletteIndex);
        }
    }

    public override void ScalePreviewIn(float coefficient, bool start)
    {
        if (previews == null)
            return;
        int index = GetPreviewIndex();
        ChangeUVThemesSnakeSkinnedMesh preview = snakePreviews[index];
        if (preview != null)
        {
            if (start)
            {
                // Only the first call of a scale-in records the resting scale that later steps and
                // ScalePreviewOut rely on.
                previewScaleOriginal = preview.gameObject.transform.localScale;
            }
            var end = previewScaleOriginal + previewScaleInDelta;
            var toScale = Vector3.Lerp(previewScaleOriginal, end, coefficient);
            preview.gameObject.transform.localScale = toScale;
        }
    }

    public override void ScalePreviewOut()
    {
        if (previews == null)
            return;
        int index = GetPreviewIndex();
        ChangeUVThemesSnakeSkinnedMesh preview = snakePreviews[index];
        if (preview != null)
        {
            preview.gameObject.transform.localScale = previewScaleOriginal;
        }
    }

    /// <summary>
    /// Empty override, so stopping on a snake does not change the light or fog colours the way the
    /// base does.
    /// </summary>
    protected override void SetColors(int previewIndex)
    {

    }
}
