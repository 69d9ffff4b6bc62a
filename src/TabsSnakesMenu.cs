/*
 * Shows the snakes shop tabs over a blurred scene, removing the blur on destroy, and in play shows
 * a close image instead of the preview image. Its close button is ignored while a tab popup is
 * shown, closes just this menu in play, and otherwise calls CloseTopMenu(1).
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Monetization;
using TMPro;
public class TabsSnakesMenu : SimpleMenu<TabsSnakesMenu>
{
	public RectTransform tab1;

	public GameObject previewImage;
	public GameObject closeImage;

	protected override void Start()
	{
		base.Start();

		GameController.Instance.BlurIn(3, 1, 7, 1.0f, 1.0f);
		bool pause = GameController.Instance.GameMode;
		previewImage.SetActive(!pause);
		closeImage.SetActive(pause);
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

		if (GameController.Instance.GameMode)
		{
			Menu<TabsSnakesMenu>.Close();
			return;
		}

		MenuManager.Instance.CloseTopMenu(1);
	}
}
