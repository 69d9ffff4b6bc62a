/*
 * Base popup for upgrade and selection menus, holding title and value labels plus optional links
 * to a slider, a tab bar and an element that the opener hides and hands in through the setters. On
 * confirm it advances the linked slider by one step. On confirm or close it restores the tab
 * images, clears the tab bar's popup flag, reactivates the element and then asks the menu manager
 * to close the popup.
 */
using UnityEngine.UI;
using UnityEngine;

public class SimplePopup<T> : SimpleMenu<T>
	where T : SimplePopup<T>
{
	public Text title;
	public Text value;
	protected SliderSquareButtons slider;
	protected Tabs tabs;
	protected GameObject wholeElement;

	public virtual SliderSquareButtons Slider
	{
		set { slider = value; }
	}

	public Tabs Tabs
	{
		set { tabs = value; }
	}

	public GameObject WholeElement
	{
		set { wholeElement = value; }
	}

	public virtual void OnPopupClick()
	{
		CommonActionPopupClick();
		MenuManager.Instance.CloseMenu(this);
	}

	/// <summary>
	/// Each link is optional and skipped when null, so a popup opened without a slider only
	/// restores the tabs and the element.
	/// </summary>
	protected void CommonActionPopupClick()
	{
		if (slider != null)
			slider.IncreasSlider();

		if (tabs != null && tabs.PopupShown)
		{
			tabs.ShowTabsImages();
			tabs.PopupShown = false;
		}

		if (wholeElement != null)
			wholeElement.SetActive(true);
	}

	public virtual void OnPopupCloseClick()
	{
		if (tabs != null && tabs.PopupShown)
		{
			tabs.ShowTabsImages();
			tabs.PopupShown = false;
		}

		if (wholeElement != null)
			wholeElement.SetActive(true);

		MenuManager.Instance.CloseMenu(this);
	}

	public void SetTitleText(string str)
	{
		title.text = str;
	}

	public void SetValueText(string str)
	{
		value.text = str;
	}

	public void SetValue(int value)
	{
		this.value.text = value.ToString();
	}

	public void SetPlusValue(int value)
	{
		this.value.text = string.Format("+ {0}", value);
	}

	public override void Deactivate()
	{
		DealWithTabs();
	}

	public override void Destroy()
	{
		DealWithTabs();
	}

	/// <summary>
	/// Runs on deactivate and destroy: if the tab bar still marks a popup as shown, the menu
	/// manager closes its top menu.
	/// </summary>
	private void DealWithTabs()
	{
		if (tabs != null && tabs.PopupShown)
			MenuManager.Instance.CloseTopMenu();
	}
}
