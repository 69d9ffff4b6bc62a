using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void AFullScreenMenuHidesTheStartMenuAndClosingItShowsItAgain()
	{
		Play.Launch(Play.RewardTakenToday);
		Play.Do("tap StartMenu2.OnLevelsShopClick");
		Assert.Equal(2, MenuManager.Instance.MenuCount());
		Assert.False(Menu<StartMenu2>.Instance.gameObject.activeSelf);

		var tabs = Menu<TabsLevelsMenu>.Instance;
		Play.Do("back");
		Assert.True(tabs == null);
		Assert.True(Menu<StartMenu2>.Instance.gameObject.activeSelf);
		Assert.Equal(1, MenuManager.Instance.MenuCount());
	}

	[Fact]
	public void APopupKeepsTheStartMenuShownAndBackClosesIt()
	{
		Play.Launch(Play.RewardTakenToday);
		Play.Do("tap StatusBarMenu.OnHomeButtonClick");
		Assert.NotNull(Menu<PopupMainPause>.Instance);
		Assert.True(Menu<StartMenu2>.Instance.gameObject.activeSelf);

		Play.Do("back");
		Assert.Null(Menu<PopupMainPause>.Instance);
		Assert.False(EngineHost.QuitRequested);
	}

	[Fact]
	public void CloseAllTabsGoesBackToTheBaseMenuFromTwoMenusDeep()
	{
		Play.Launch(Play.RewardTakenToday);
		Play.Do("tap StartMenu2.OnLevelsShopClick", "tap StartMenu2.OnSnakesShopClick");
		Play.Do("tap StatusBarMenu.OnHomeButtonClick");
		Assert.Equal(1, MenuManager.Instance.MenuCount());
		Assert.True(Menu<StartMenu2>.Instance.gameObject.activeSelf);
	}

	[Fact]
	public void BackOnTheStartMenuExits()
	{
		Play.Launch(Play.RewardTakenToday);
		Play.Do("back");
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void ReturningFromALevelReopensTheStartMenu()
	{
		Play.Launch(Play.RewardTakenToday);
		Play.Do("tap StartMenu2.OnPlayCenterButtonClick", "frames 30");
		Assert.NotEqual("Start", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

		Play.Do("tap StatusBarMenu.OnHomeButtonClick", "tap PopupGamePause.OnMainMenuClick", "frames 10");
		Assert.Equal("Start", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.True(Menu<StartMenu2>.Instance.gameObject.activeSelf);
		// After a played session the rating popup comes over the start menu.
		Assert.Equal(2, MenuManager.Instance.MenuCount());
		Assert.NotNull(Menu<PopupRatingMenu>.Instance);
	}
}
