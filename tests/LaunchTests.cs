using UnityEngine;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void LaunchOpensTheStartMenuWithTheStatusBarInTheSavedLanguage()
	{
		Play.Launch(() =>
		{
			PlayerPrefs.SetInt("language", (int)Languages.English);
			PlayerPrefs.SetInt("stars", 42);
		});

		// The start menu is the base menu; on a new day the daily reward popup comes over it.
		Assert.Equal(2, MenuManager.Instance.MenuCount());
		Assert.True(Menu<StartMenu2>.Instance.gameObject.activeInHierarchy);
		Assert.NotNull(Menu<PopupDailyRewardMenu>.Instance);
		Assert.Equal("42", Menu<StatusBarMenu>.Instance.starsMax.text);
		Assert.Equal("Play", LocaliseManager.Instance.GetTextForKey("Играть"));
		Assert.Contains("StatusBarMenu", Play.Screen());
	}
}
