/*
 * Drives the in-game overlay: a score label, a player line with a fill bar and counter, and a
 * marker that slides along a progress map. Callers push values in through the setters.
 * SetScoreValue skips repeated writes using a cached last score, and HideScoreValue clears both
 * the label and that cache.
 */
using UnityEngine.UI;
using UnityEngine;

public class ForegroundPopupMenu : SimplePopup<ForegroundPopupMenu>
{
    public Text scoreValue;
    public Text plaer1Text;
    public Text plaer1ValueText;
    public Image player1SliderImage;
    public RectTransform mapStartPoint;
    public RectTransform mapFinishPoint;
    public RectTransform mapPoint;

    int player1SliderSquareIndex;
    float player1SliderSquareShift;
    float boostSliderShiftNorm;

    public void SetPlayer1Text(string str)
    {
        plaer1Text.text = str;
    }

    public void SetPlayer1Slider(float normalizeValue)
    {
        SetPlayer1Slider(normalizeValue, 0);
    }
    public void SetPlayer1Slider(float normalizeValue, int circles)
    {
        player1SliderImage.fillAmount = normalizeValue;
        if (plaer1ValueText != null)
        {
            // A negative circles count blanks the counter. The one-argument overload passes 0, so
            // the counter shows "0".
            plaer1ValueText.text = circles >= 0 ? circles.ToString() : string.Empty;
        }
    }

    public void Player1SliderClick()
    {
        // Each click adds 0.05 to the running fill, so four clicks from the start give 0.2.
        player1SliderSquareShift = player1SliderSquareShift + 0.05f;
        SetPlayer1Slider(player1SliderSquareShift, 0);
    }

    public override void OnBackPressed()
    {
        GameController.Instance.ExitTheGame();
    }

    /// <summary>
    /// int.MaxValue means nothing is cached, so the next SetScoreValue always writes unless it is
    /// given int.MaxValue.
    /// </summary>
    int scoreValueCached = int.MaxValue;
    public void SetScoreValue(int score)
    {
        if (scoreValueCached == score) return;
        scoreValueCached = score;
        // A score of 0 shows an empty label instead of "0".
        if (score != 0)
            scoreValue.text = score.ToString();
        else
            scoreValue.text = string.Empty;
    }

    public void HideScoreValue()
    {
        scoreValueCached = int.MaxValue;
        scoreValue.text = string.Empty;
    }

    public void SetMapPoint(float distance)
    {
        Vector3 startPos = mapStartPoint.localPosition;
        Vector3 finishPos = mapFinishPoint.localPosition;
        // With start x -100, finish x 100 and distance 0.25, the marker lands at -50. Mathf.Lerp
        // clamps distance to 0..1, and y and z are kept.
        float x = Mathf.Lerp(startPos.x, finishPos.x, distance);
        Vector3 mapPos = mapPoint.localPosition;
        mapPos.x = x;
        mapPoint.localPosition = mapPos;
    }
}
