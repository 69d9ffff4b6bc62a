/*
 * Checks MenuManager's stack of menus: how many are open and whether the start menu shows as shop
 * tabs, popups and a level push and pop entries. Each launch marks today's reward taken, so the
 * stack begins with the start menu alone.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void AFullScreenMenuHidesTheStartMenuAndClosingItShowsItAgain()
	{
		Play.Launch(Play.RewardTakenToday);
		Play.Do("tap StartMenu2.OnLevelsShopClick");
		// Opening the shop stacks its tabs over the start menu and hides it.
		Assert.Equal(2, MenuManager.Instance.MenuCount());
		Assert.False(Menu<StartMenu2>.Instance.gameObject.activeSelf);

		// The reference is kept before Back; Unity's == then reports the destroyed object as null.
		var tabs = Menu<TabsLevelsMenu>.Instance;
		Play.Do("back");
		Assert.True(tabs == null);
		Assert.True(Menu<StartMenu2>.Instance.gameObject.activeSelf);
		Assert.Equal(1, MenuManager.Instance.MenuCount());
	}

	[Fact]
	public void CloseAllTabsGoesBackToTheBaseMenuFromTwoMenusDeep()
	{
		Play.Launch(Play.RewardTakenToday);
		// A locked level's popup over the levels tabs.
		Play.Do("tap StartMenu2.OnLevelsShopClick", "tap Tab1Levels.Cell4Click");
		Assert.Equal(3, MenuManager.Instance.MenuCount());
		// Home pops both the popup and the tabs in one step.
		Play.Do("tap StatusBarMenu.OnHomeButtonClick");
		Assert.Equal(1, MenuManager.Instance.MenuCount());
		Assert.True(Menu<StartMenu2>.Instance.gameObject.activeSelf);
	}

	[Fact]
	public void ReturningFromALevelReopensTheStartMenu()
	{
		Play.Launch(Play.RewardTakenToday);
		Play.Do("tap StartMenu2.OnPlayCenterButtonClick", "frames 30");
		Assert.NotEqual("Start", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

		// Leaving through the pause popup reloads Start, and the 10 frames let it load.
		Play.Do("tap StatusBarMenu.OnHomeButtonClick", "tap PopupGamePause.OnMainMenuClick", "frames 10");
		Assert.Equal("Start", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.True(Menu<StartMenu2>.Instance.gameObject.activeSelf);
		// After a played session the rating popup comes over the start menu.
		Assert.Equal(2, MenuManager.Instance.MenuCount());
		Assert.NotNull(Menu<PopupRatingMenu>.Instance);
	}
}
