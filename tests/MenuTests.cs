/*
 * Checks the main menu from launch: the saved settings applied at start, the path through the
 * loading screen to level select, and the daily-bonus streak decided by the saved date. It also
 * covers the settings panel with its sound toggle and credits, and the exit popup. Each test seeds
 * preferences through Launch and runs command scripts. It then compares menu state, texts, audio
 * volume, coins and the lines the services wrote to the log.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void StartShowsTheMenuAndAsksForSignInAndAd()
	{
		// A default launch counts as the first, so it signs in by itself and requests the menu
		// interstitial.
		Launch();
		Assert.Equal(e_MENU_STATE.MAIN, GlobalVariables.mMenuState);
		Assert.Equal("RemoveAds", Text("RemoveAds"));
		Assert.Equal(1f, AudioListener.volume);
		Assert.Contains("[signin] authenticate", Log);
		Assert.Contains("[ads] interstitial menu", Log);
	}

	[Fact]
	public void StartAppliesTheSavedSettings()
	{
		// A sound status of 1 means muted: volume 0 and the second sprite of _SoundSpr. A stored
		// RemoveAdsConditionCheck hides the RemoveAds button.
		Launch(("RemoveAdsConditionCheck", 1), (GlobalVariables._sSoundStatus, 1), ("PlayingForFirstTime", 1));
		Assert.Null(Text("RemoveAds"));
		Assert.Equal(0f, AudioListener.volume);
		Assert.Same(MenuHandler.Instance._SoundSpr[1], MenuHandler.Instance._soundImg.sprite);
		// Only the first launch signs in by itself.
		Assert.DoesNotContain("[signin]", Log);
	}

	[Fact]
	public void PlayGoesThroughLoadingToLevelSelect()
	{
		Launch();
		// At 2.3 s the loading scene still shows a tip and a percentage such as "Loading  42%",
		// with the two spaces the pattern needs. One more second reaches level select.
		Run("click MenuHandler OnButtonClick Play", "wait 2.3");
		Assert.Equal("LoadingScene", Scene);
		Assert.False(string.IsNullOrEmpty(Text("Tip")));
		Assert.Matches(@"^Loading  \d+%$", Text("LoadingText"));
		Run("wait 1");
		Assert.Equal("LevelSelectScene", Scene);
		Assert.Equal(e_MENU_STATE.LEVEL_SELECT, GlobalVariables.mMenuState);
	}

	[Fact]
	public void FirstLaunchOffersDayOne()
	{
		Launch();
		// With no saved date the streak starts at day 1 and the bonus button shows.
		Assert.Equal(1, PlayerPrefs.GetInt(GlobalVariables._dailyBonusDaysCount));
		Assert.Equal("DailyBonus", Text("DailyBonus"));
	}

	[Theory]
	[InlineData(1, 1, 4, true)]	// next day: the streak goes on
	[InlineData(2, 1, 1, true)]	// two days missed: back to day 1
	[InlineData(0, 0, 3, true)]	// same day, not yet claimed
	[InlineData(0, 1, 3, false)]	// same day, already claimed
	public void LaunchDateDecidesTheBonusDay(int daysAgo, int claimed, int day, bool offered)
	{
		// The saved date is today minus daysAgo, formatted by DateTime.ToString in the current
		// culture. The saved day is 3 every time, and claimed sets the already-claimed flag.
		Launch((GlobalVariables._dailyBonusStrin, DateTime.Today.AddDays(-daysAgo).ToString()),
			(GlobalVariables._dailyBonusDaysCount, 3), (GlobalVariables._dailyBonusClaimed, claimed));
		Assert.Equal(day, PlayerPrefs.GetInt(GlobalVariables._dailyBonusDaysCount));
		Assert.Equal(offered, Text("DailyBonus") != null);
	}

	[Fact]
	public void DailyBonusClaimAddsTheDaysCoinsOnce()
	{
		Launch((GlobalVariables._dailyBonusStrin, DateTime.Today.AddDays(-1).ToString()), (GlobalVariables._dailyBonusDaysCount, 2));
		Run("click MenuHandler OnButtonClick DailyBonus", "wait 4");
		Assert.Equal(e_MENU_STATE.DAILYBONUS, GlobalVariables.mMenuState);
		// The day-3 button is clicked twice, yet the coins end at a single _iDay3Bouns, so the
		// second click pays nothing.
		Run("click MenuHandler OnButtonClick 3", "click MenuHandler OnButtonClick 3", "wait 4");
		Assert.Equal(GlobalVariables._iDay3Bouns, Coins);
		Assert.Equal(e_MENU_STATE.MAIN, GlobalVariables.mMenuState);
		Assert.Null(Text("DailyBonus"));
		// Back at the menu the same day: nothing more to claim.
		Run("click MenuHandler OnButtonClick Play", "wait 4", "click LevelSelectHandler OnButtonClick Back", "wait 7");
		Assert.Equal("MenuScene", Scene);
		Assert.Null(Text("DailyBonus"));
		Assert.Equal(GlobalVariables._iDay3Bouns, Coins);
	}

	[Fact]
	public void SettingsToggleSoundAndCreditsAndGoBack()
	{
		Launch();
		Run("click MenuHandler OnButtonClick Settings", "wait 3.5");
		Assert.Equal(e_MENU_STATE.SETTINGS, GlobalVariables.mMenuState);
		Assert.Null(Text("CreditsText"));
		// Each Sounds click flips between volume 0 with sprite 1 and volume 1 with sprite 0, so
		// two clicks bring back the start.
		Run("click MenuHandler OnButtonClick Sounds");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Same(MenuHandler.Instance._SoundSpr[1], MenuHandler.Instance._soundImg.sprite);
		Run("click MenuHandler OnButtonClick Sounds");
		Assert.Equal(1f, AudioListener.volume);
		Assert.Same(MenuHandler.Instance._SoundSpr[0], MenuHandler.Instance._soundImg.sprite);
		Run("click MenuHandler OnButtonClick Credits");
		Assert.NotNull(Text("CreditsText"));
		// Credits toggles as well: a second click hides the text again.
		Run("click MenuHandler OnButtonClick Credits");
		Assert.Null(Text("CreditsText"));
		Run("click MenuHandler OnButtonClick Menu", "wait 3.5");
		Assert.Equal(e_MENU_STATE.MAIN, GlobalVariables.mMenuState);
		Assert.Null(Text("Sounds"));
	}

	[Fact]
	public void SettingsReopenWithTheCreditsHidden()
	{
		Launch();
		// Credits left open before going back to the menu are hidden again when settings reopen.
		Run("click MenuHandler OnButtonClick Settings", "wait 3.5", "click MenuHandler OnButtonClick Credits",
			"click MenuHandler OnButtonClick Menu", "wait 3.5", "click MenuHandler OnButtonClick Settings", "wait 3.5");
		Assert.Equal(e_MENU_STATE.SETTINGS, GlobalVariables.mMenuState);
		Assert.Null(Text("CreditsText"));
		Run("click MenuHandler OnButtonClick Credits");
		Assert.NotNull(Text("CreditsText"));
	}

	[Fact]
	public void BackKeyExitPopupClosesSendsFeedbackAndExits()
	{
		Launch();
		// Escape opens the exit popup. Feedback opens a mail link and keeps the popup, Close
		// returns to MAIN without quitting, and Exit is the click that sets Engine.QuitRequested.
		Run("click MenuHandler OnButtonClick Escape", "wait 2");
		Assert.Equal(e_MENU_STATE.EXIT, GlobalVariables.mMenuState);
		Assert.Equal("Do you want to exit?", Text("Title"));
		Run("click MenuHandler OnButtonClick Feedback");
		Assert.Contains("[url] open mailto:", Log);
		Run("click MenuHandler OnButtonClick Close", "wait 1.5");
		Assert.Equal(e_MENU_STATE.MAIN, GlobalVariables.mMenuState);
		Assert.Null(Text("Title"));
		Assert.False(Engine.QuitRequested);
		Run("click MenuHandler OnButtonClick Escape", "wait 2", "click MenuHandler OnButtonClick Exit");
		Assert.True(Engine.QuitRequested);
	}
}
