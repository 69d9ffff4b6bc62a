/*
 * Draws an upgrade level as a row of square images. Squares below InitialValue use the active
 * sprite, the square at InitialValue uses the plus sprite, and later squares use the inactive
 * sprite. IncreasSlider moves one step and restyles only the two squares involved, and the text
 * helpers turn the level into percentage strings.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class SliderSquareButtons : MonoBehaviour
{
    public List<Image> sliderButtons;
    public Sprite ActiveSquare;
    public Sprite UnactiveSquare;
    public Sprite SquareWithPlus;
    public int InitialValue;

    public Tabs tabs;

    protected virtual void Start()
    {
        SetSlider();
    }

    public virtual void SliderClick()
    {IncreasSlider();}

    /// <summary>
    /// Does nothing once the level reaches the square count. With 5 squares at level 2, square 2
    /// turns active and square 3 gets the plus; stepping from level 4 leaves no plus square.
    /// </summary>
    public void IncreasSlider()
    {
        if (InitialValue >= sliderButtons.Count)
            return;

        int oldValue = InitialValue;
        InitialValue += 1;

        if (oldValue < sliderButtons.Count)
            sliderButtons[oldValue].sprite = ActiveSquare;
        
        if (InitialValue < sliderButtons.Count)
            sliderButtons[InitialValue].sprite = SquareWithPlus;
    }

    protected void SetSlider()
    {
        for (int i = 0; i < sliderButtons.Count; i++)
        {
            Image img = sliderButtons[i];
            if (i < InitialValue)
                img.sprite = ActiveSquare;
            else if (i == InitialValue)
                img.sprite = SquareWithPlus;
            else
                img.sprite = UnactiveSquare;
        }
    }

    public string GetTxtValue()
    {
        return string.Format("+ {0}%", GetValue());
    }

    public string GetTensTxtValue()
    {
        return string.Format("+ {0}%", GetRawValue() * 10);
    }

    /// <summary>
    /// Level 2 gives "+ 30%", while GetTensTxtValue gives "+ 20%" and GetTxtValue gives "+ 15%".
    /// </summary>
    public string GetNextTensTxtValue()
    {
        return string.Format("+ {0}%", (GetRawValue()+1) * 10);
    }

    public int GetValue()
    {
        return (InitialValue+1) * 5;
    }

    public int GetRawValue()
    {
        return InitialValue;
    }
}
