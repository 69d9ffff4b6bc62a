// Part of the console host standing in for Unity's prefab data: the menu and popup prefabs that a
// scene's MenuManager holds, with their UI fields filled by blank children.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class MenuPrefabs
{
	public static Menu[] All()
	{
		var menus = new List<Menu>
		{
			Popup<PopupMainPause>(), Popup<PopupMainLoading>(), Popup<PopupDonateMenu>(), Popup<PopupGDRPMenu>(),
			Popup<PopupDailyRewardMenu>("thickBorders", PlayerData.DailyRewardCount, "thinBorders", PlayerData.DailyRewardCount,
				"themes", PlayerData.ThemesCount),
			Popup<PopupRatingMenu>("rateStars", 5),
			Popup<PopupLevelMenuVS>(), Popup<PopupSnakeMenuVS>(), Popup<PopupPaletteMenu>(), Popup<PopupLevelMenu>(),
			Popup<PopupSnakeMenu>(), Popup<PopupBlockerPaletteMenu>(), Popup<PopupSnakePaletteMenu>(), Popup<PopupMagicForestMenu>(),
			Popup<PopupGainDurationMenu>(), Popup<PopupImpactForceMenu>(), Popup<PopupManeuverabilityMenu>(), Popup<PopupBoostDurationMenu>(),
			Popup<PopupTapToStart>(), Popup<ForegroundPopupMenu>(), Popup<PopupTimerMenu>(), Popup<PopupGamePause>(), Popup<PopupTraining>(),
			Popup<PopupQuestCompleted>(), Popup<PopupQuestUncompleted>(),
			Popup<PopupGameOverMenu>("starsBorders", 3, "starsImages", 3),
			Menu<MainMenu>(), Menu<GameMenu>(), Menu<OptionsMenu>(), Menu<PauseMenu>(), Menu<AwesomeMenu>(),
			LevelsTabs(), SnakesTabs(),
		};
		Localised(Menu<PopupTapToStart>(menus).questText, Menu<PopupTapToStart>(menus).tapToStartInQuest);
		Localised(Menu<PopupPaletteMenu>(menus).title);
		Warnings(menus);
		var tapToStart = Menu<PopupTapToStart>(menus);
		StartScene.Label(tapToStart.tapToStart, "$tap_to_start");
		StartScene.Label(tapToStart.improveText, "$improve");
		StartScene.Label(Build.Add<Text>(Menu<PopupTraining>(menus).transform, "title"), "$training_up");
		StartScene.Label(Build.Add<Text>(Menu<PopupTimerMenu>(menus).transform, "title"), "$continue");
		StartScene.Label(Build.Add<Text>(Menu<PopupGameOverMenu>(menus).transform, "title"), "$result");
		Extras.GemsAnimation(Menu<PopupGameOverMenu>(menus));
		return menus.ToArray();
	}

	static T Menu<T>(List<Menu> menus) where T : Menu
	{
		return (T)menus.Find(m => m is T);
	}

	/// <summary>A full-screen menu: it hides the menus under it.</summary>
	public static T Menu<T>(params object[] sizes) where T : Menu
	{
		var menu = Build.Fill(Build.Prefab<T>(), sizes);
		foreach (var scaler in new[] { "canvasScaler" })
			if (menu.GetType().GetField(scaler) != null)
				Build.Set(menu, scaler, menu.gameObject.AddComponent<CanvasScaler>());
		// A purchase popup's "not enough stars" warning starts hidden; its first tap without stars shows it.
		if (menu.GetType().GetField("notEnoughStars")?.GetValue(menu) is Text warning)
			warning.gameObject.SetActive(false);
		return menu;
	}

	/// <summary>A popup: the menus under it stay shown.</summary>
	public static T Popup<T>(params object[] sizes) where T : Menu
	{
		var popup = Menu<T>(sizes);
		popup.DisableMenusUnderneath = false;
		return popup;
	}

	static void Localised(params Text[] labels)
	{
		foreach (var label in labels)
			label.gameObject.AddComponent<LocalisedText>();
	}

	/// <summary>The purchase popups' "not enough stars" label, localised.</summary>
	static void Warnings(List<Menu> menus)
	{
		foreach (var menu in menus)
			if (menu.GetType().GetField("notEnoughStars")?.GetValue(menu) is Text warning)
			{
				warning.text = TextKeys.not_enough_stars;
				Localised(warning);
			}
	}

	static GameObject Tab<T>(Transform menu, Tabs tabs, int cells) where T : MonoBehaviour
	{
		var tab = Build.Fill(Build.Add<T>(menu), "thickBorders", cells, "thinBorders", cells, "locks", cells, "checkMark", cells);
		Build.Set(tab, "tabs", tabs);
		return tab.gameObject;
	}

	static Menu LevelsTabs()
	{
		var menu = Menu<TabsLevelsMenu>();
		var tabs = Build.Fill(Build.Add<Tabs>(menu.transform), "tabsImages", 3);
		Pages(tabs, Tab<Tab1Levels>(menu.transform, tabs, 6), Tab<Tab2Levels>(menu.transform, tabs, PlayerData.ThemesCount),
			Tab<Tab3Levels>(menu.transform, tabs, 7));
		return menu;
	}

	static Menu SnakesTabs()
	{
		var menu = Menu<TabsSnakesMenu>();
		var tabs = Build.Fill(Build.Add<Tabs>(menu.transform), "tabsImages", 3);
		var snakes = Tab<Tab1Snakes>(menu.transform, tabs, GameAssets.SnakesCount);
		var upgrades = Build.Obj("Upgrades", menu.transform);
		Slider<SliderStrength>(upgrades.transform, tabs);
		Slider<SliderGainDuration>(upgrades.transform, tabs);
		Slider<SliderImpactForce>(upgrades.transform, tabs);
		Slider<SliderManeuverability>(upgrades.transform, tabs);
		Pages(tabs, snakes, upgrades, Tab<Tab3Snakes>(menu.transform, tabs, PlayerData.ThemesInUse));
		return menu;
	}

	/// <summary>A tabs menu's pages, the first shown; the header's buttons switch them.</summary>
	static void Pages(Tabs tabs, params GameObject[] pages)
	{
		var header = tabs.gameObject.AddComponent<TabPages>();
		header.pages = pages;
		header.Show(1);
	}

	static void Slider<T>(Transform menu, Tabs tabs) where T : SliderSquareButtons
	{
		var slider = Build.Fill(Build.Add<T>(menu));
		slider.tabs = tabs;
		slider.sliderButtons = new List<Image>();
		for (int i = 0; i < 5; i++)
			slider.sliderButtons.Add(Build.Add<Image>(slider.transform, "square" + i));
	}
}

/// <summary>The tab header's buttons, wired in the editor: button n shows page n (from 1) and hides the others.</summary>
public class TabPages : MonoBehaviour
{
	public GameObject[] pages;

	public void Show(int page)
	{
		for (int i = 0; i < pages.Length; i++)
			pages[i].SetActive(i == page - 1);
	}
}
