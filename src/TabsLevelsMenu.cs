/*
 * Shows the levels shop tabs with the scene blurred from Start until the object is destroyed; the
 * close button does nothing while a tab popup is shown and otherwise calls CloseTopMenu(1).
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Monetization;

public class TabsLevelsMenu : SimpleMenu<TabsLevelsMenu>
{
	protected override void Start()
	{
		base.Start();

		GameController.Instance.BlurIn();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		GameController.Instance.BlurOut();
	}

	public void OnCloseAllTabsClick()
    {
		if (GameController.Instance.IsTabsPopupsShown())
		{
			return;
		}

		MenuManager.Instance.CloseTopMenu(1);
	}
}
