/*
 * Exercises the game's outside services through play: interstitial ads at menu, game start, level
 * complete and level fail, and purchases that are refused until
 * GoogleIAB.setTestPurchasesPaid(true). It also covers rewarded videos, sign-in, leaderboard,
 * achievements, rate, share and the link buttons. The tests read the log through three helpers.
 * During cuts out the bracketed lines that one run of commands added, and Count counts lines by
 * prefix. WaitFor keeps the game running in 0.1 s steps until a line appears. Timed checks wait to
 * just before and just after a configured delay to pin the moment an event fires.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>Ads, purchases, videos, sign-in, achievements, rate and share: each request goes through
/// ExternalInterfaceHandler to its stand-in, whose log line the tests read.</summary>
public class ServicesTests : GameTest
{
	/// <summary>
	/// Shorter alias for the unlocked-level preference key that many tests here seed.
	/// </summary>
	const string Unlocked = GlobalVariables._iUnlockedLevel;

	[Fact]
	public void InterstitialsShowAtMenuGameStartAndAfterCompleteAndFailDelays()
	{
		Launch((Unlocked, 4));
		Assert.Contains("[ads] interstitial menu level 1", Log);
		PlayLevel(4);
		Assert.Contains("[ads] interstitial ingame level 4", Log);

		Run("click GameManager OnButtonClick Ok", "axis Vertical 1");
		WaitFor("[signin] submitScore");
		// The finish is awaited through the score submission. The level-complete ad must then wait
		// 1 + LcAdDelay seconds, so it is absent 0.3 s before that moment and present 0.3 s after
		// it. With a delay of 2, for example, the checks fall at 2.7 s and 3.3 s.
		Run("wait " + (1 + gameConfigs.LcAdDelay - 0.3f));
		Assert.DoesNotContain("[ads] interstitial levelcomplete", Log);
		Run("wait 0.6");
		Assert.Contains("[ads] interstitial levelcomplete level 4", Log);

		// Retry, then Escape and Yes end the level as LevelFailed, and the fail ad is timed the
		// same way with LfAdDelay.
		Run("click GameManager OnButtonClick Retry", "wait 4", "click GameManager OnButtonClick Ok", "wait 1",
			"click GameManager OnButtonClick Escape", "wait 1.5", "click GameManager OnButtonClick Yes",
			"wait " + (1 + gameConfigs.LfAdDelay - 0.3f));
		Assert.Equal(eGAMESTATE.LevelFailed, GlobalVariables.mGameState);
		Assert.DoesNotContain("[ads] interstitial levelfail", Log);
		Run("wait 0.6");
		Assert.Contains("[ads] interstitial levelfail level 4", Log);
	}

	[Fact]
	public void ShopShowsPricesRefusesUnpaidPurchasesAndItsVideoAddsFiveHundredCoins()
	{
		Launch((Unlocked, 3), (GlobalVariables._iTotalCoins, 100));
		// Until setTestPurchasesPaid(true) is called, every purchase comes back refused, and
		// During returns exactly that one bracketed line.
		Assert.Equal("[billing] purchase " + InAppPurchaseManager.allSkus[6] + " refused: unpaid", During("click MenuHandler OnButtonClick RemoveAds"));
		Run("click MenuHandler OnButtonClick Shop", "wait 3");
		// The two arrays are parallel: items[i] is a shop button and products[i] is the index of
		// its sku and price in InAppPurchaseManager. For example, Mini is index 0 and NoAds is 6.
		// Levels has no price text, so only its purchase is checked.
		string[] items = { "NoAds", "Mini", "Booster", "Super", "Pro", "Mega", "Levels" };
		int[] products = { 6, 0, 1, 2, 3, 4, 7 };
		for (int i = 0; i < items.Length; i++)
		{
			if (items[i] != "Levels") Assert.Equal(InAppPurchaseManager.allPrices[products[i]], Text(items[i] + "Price"));
			Assert.Equal("[billing] purchase " + InAppPurchaseManager.allSkus[products[i]] + " refused: unpaid",
				During("click ShopPage OnShopButtonClick " + items[i]));
		}
		// The refused purchases left coins, the unlocked level and the remove-ads button as
		// seeded.
		Assert.Equal(100, Coins);
		Assert.Equal(3, PlayerPrefs.GetInt(Unlocked));
		Assert.True(MenuHandler.Instance._RemoveAdsButton.activeSelf);
		Assert.NotNull(Text("ShopTitle"));

		// At 1 s the shop video is playing and no coins have been added. By 3 s it has paid 500
		// and closed the shop.
		Run("click ShopPage OnShopButtonClick Video", "wait 1");
		Assert.Contains("[video] rewarded video 0 playing", Log);
		Assert.Equal(100, Coins);
		Run("wait 2");
		Assert.Equal(600, Coins);
		Assert.Null(Text("ShopTitle"));
	}

	[Fact]
	public void ClicksReachOnlyShownButtonsAndNoneWhileAVideoPlays()
	{
		Launch((Unlocked, 3));
		// coins tracks the expected balance as steps pay out. Unchanged closes over it, so each
		// later update applies, and checks it together with the seeded unlocked level and the
		// absence of a stored remove-ads flag.
		int coins = 0;
		void Unchanged()
		{
			Assert.Equal(coins, Coins);
			Assert.Equal(3, PlayerPrefs.GetInt(Unlocked));
			Assert.False(PlayerPrefs.HasKey("RemoveAdsConditionCheck"));
		}
		// Callbacks and services are no buttons, and a refused purchase takes no later answer.
		Run("click MenuHandler OnButtonClick Shop", "wait 3", "click ShopPage OnShopButtonClick Mega", "click AdsManager InAppPacks_Succes 0",
			"click ExternalInterfaceHandler OnReturn x", "click BtnAct_AdsRelated Call_RewardVideo 0", "wait 3");
		Assert.Contains("AdsManager.InAppPacks_Succes is not a button", Log);
		Unchanged();
		// The video covers the screen until it ends, and its answer goes to the video.
		Run("click ShopPage OnShopButtonClick Video", "wait 0.5", "click ShopPage OnShopButtonClick Levels", "wait 2");
		Assert.Contains("a video is playing", Log);
		// Only the video's own 500 coins count, because the Levels click during playback bought
		// nothing.
		coins = 500;
		Unchanged();
		// A hidden button takes no click: the daily bonus pays once.
		Run("wait 4", "click MenuHandler OnButtonClick DailyBonus", "wait 4", "click MenuHandler OnButtonClick 1", "wait 4",
			"click MenuHandler OnButtonClick DailyBonus", "wait 4", "click MenuHandler OnButtonClick 1", "wait 4");
		Assert.Contains("button DailyBonus is hidden", Log);
		// The balance grows by exactly one day-1 bonus on top of the video's 500.
		coins += GlobalVariables._iDay1Bouns;
		Unchanged();
		// A frame passes after a swipe: Play is already refused on locked level 6.
		Run("click MenuHandler OnButtonClick Play", "wait 4", "click LevelSelectHandler OnUnlockAllLevelSuccess", "swipe 5",
			"click LevelSelectHandler OnButtonClick Play", "wait 4");
		Assert.Equal("LevelSelectScene", Scene);
		Unchanged();
	}

	[Fact]
	public void PaidPurchasesInMenuLevelSelectAndCharacterSelection()
	{
		Launch((Unlocked, 3));
		// Purchases after this call are paid: RemoveAds hides its button at once, and Mini adds
		// _iShop1 coins and closes the shop back to MAIN.
		GoogleIAB.setTestPurchasesPaid(true);
		Run("click MenuHandler OnButtonClick RemoveAds");
		Assert.False(MenuHandler.Instance._RemoveAdsButton.activeSelf);
		Run("click MenuHandler OnButtonClick Shop", "wait 3", "click ShopPage OnShopButtonClick Mini", "wait 4");
		Assert.Equal(GlobalVariables._iShop1, Coins);
		Assert.Null(Text("ShopTitle"));
		Assert.Equal(e_MENU_STATE.MAIN, GlobalVariables.mMenuState);

		Run("click MenuHandler OnButtonClick Play", "wait 4");
		// The renderers of Level1 to Level(_iTotalLevel) are found once and reused after the
		// unlock, so the later alpha checks see the same objects change. Alpha 1 marks an unlocked
		// level, so with 3 unlocked, 3 icons start opaque.
		SpriteRenderer[] icons = Enumerable.Range(1, GlobalVariables._iTotalLevel).Select(i => GameObject.Find("Level" + i).GetComponent<SpriteRenderer>()).ToArray();
		Assert.Equal(3, icons.Count(r => r.color.a == 1));
		Run("click LevelSelectHandler OnButtonClick Shop", "wait 3", "click ShopPage OnShopButtonClick Levels", "wait 2");
		Assert.Equal(GlobalVariables._iTotalLevel, PlayerPrefs.GetInt(Unlocked));
		Assert.All(icons, r => Assert.Equal(1, r.color.a));
		Assert.Null(Text("ShopTitle"));
		Assert.Null(Text("AllLevels"));
		Assert.Equal(e_MENU_STATE.LEVEL_SELECT, GlobalVariables.mMenuState);

		// A pack bought from character selection stays in that scene and updates its Coins text to
		// the sum of both packs.
		Run("click LevelSelectHandler OnButtonClick Play", "wait 4", "click CharacterSelectionHandler ButtonClick Shop", "wait 3",
			"click ShopPage OnShopButtonClick Booster", "wait 2");
		Assert.Equal("CharacterSelection", Scene);
		Assert.Equal(GlobalVariables._iShop1 + GlobalVariables._iShop2, Coins);
		Assert.Equal(Coins.ToString(), Text("Coins"));
		Assert.Null(Text("ShopTitle"));
		Assert.Equal(e_MENU_STATE.MAIN, GlobalVariables.mMenuState);
	}

	[Fact]
	public void PaidPackInGameShopAddsCoinsAndClosesBackToSkipOffer()
	{
		Launch((Unlocked, 4));
		PlayLevel(4);
		// Three attempts with this input, the later ones after Retry, leave the game in
		// SkipLevelPopUp.
		for (int i = 0; i < 3; i++)
		{
			if (i > 0) Run("click GameManager OnButtonClick Retry", "wait 4");
			Run("click GameManager OnButtonClick Ok", "axis Vertical 1", "axis Horizontal 1", "wait 0.3", "axis Horizontal 0", "wait 5", "axis Vertical 0");
		}
		Assert.Equal(eGAMESTATE.SkipLevelPopUp, GlobalVariables.mGameState);
		// Yes opens the in-game shop. A paid Mini bought there closes the shop back to the skip
		// offer, whose AvailableCoins text shows the new balance.
		Run("click GameManager OnButtonClick Yes", "wait 3");
		Assert.Equal(eGAMESTATE.Shop, GlobalVariables.mGameState);

		GoogleIAB.setTestPurchasesPaid(true);
		Run("click ShopPage OnShopButtonClick Mini", "wait 3");
		Assert.Equal(GlobalVariables._iShop1, Coins);
		Assert.Null(Text("ShopTitle"));
		Assert.Equal(eGAMESTATE.SkipLevelPopUp, GlobalVariables.mGameState);
		Assert.Equal(Coins.ToString(), Text("AvailableCoins"));
	}

	[Fact]
	public void RewardedVideosGiveTimeOutFifteenSecondsAndCompleteScreenTwoHundredFiftyCoins()
	{
		Launch((Unlocked, 4));
		PlayLevel(4);
		// After 70 s in the level the extra-time video offer is shown. Video 3 then sets the
		// timer, and the range of 14 to 15 allows for a second of countdown after the video.
		Run("click GameManager OnButtonClick Ok", "wait 70");
		Assert.NotNull(Text("WatchVideoText"));
		Run("click GameManager OnWatchvideo_ExtraTimeClick", "wait 2.1");
		Assert.Contains("[video] rewarded video 3 finished", Log);
		Assert.Null(Text("WatchVideoText"));
		Assert.InRange(GlobalVariables._iTimeForLevel, 14, 15);

		Run("axis Vertical 1");
		WaitFor("[signin] submitScore");
		Run("wait 2");
		// The balance is read just before the complete-screen video, which adds 250 to it.
		int coins = Coins;
		Run("click GameManager OnButtonClick VideoAds", "wait 2.1");
		Assert.Contains("[video] rewarded video 2 finished", Log);
		Assert.Equal(coins + 250, Coins);
	}

	[Fact]
	public void FirstLaunchSignsInOnceAndMenuButtonTogglesWithSpriteAtTimedChecks()
	{
		Launch();
		// The first launch signs in once by itself and the button shows sprite 1. A SignIn click
		// signs out, but the sprite only turns to 0 after a later timed check, hence the 5 s wait.
		Run("wait 1");
		Assert.Equal(1, Count("[signin] authenticate"));
		Assert.Same(MenuHandler.Instance._GPGSSpr[1], MenuHandler.Instance._GPGSSignInBtn.sprite);
		Run("click MenuHandler OnButtonClick SignIn");
		Assert.Contains("[signin] signOut", Log);
		Assert.Same(MenuHandler.Instance._GPGSSpr[1], MenuHandler.Instance._GPGSSignInBtn.sprite);
		Run("wait 5");
		Assert.Same(MenuHandler.Instance._GPGSSpr[0], MenuHandler.Instance._GPGSSignInBtn.sprite);

		// After Engine.Reset and a new launch the button starts at sprite 0. A SignIn click signs
		// in, and the sprite follows after the next timed check.
		Engine.Reset();
		Launch();
		Run("wait 1");
		Assert.Equal(1, Count("[signin] authenticate"));
		Assert.Same(MenuHandler.Instance._GPGSSpr[0], MenuHandler.Instance._GPGSSignInBtn.sprite);
		Run("click MenuHandler OnButtonClick SignIn");
		Assert.True(PlayGameServices.isSignedIn());
		Run("wait 5");
		Assert.Same(MenuHandler.Instance._GPGSSpr[1], MenuHandler.Instance._GPGSSignInBtn.sprite);
	}

	[Fact]
	public void LeaderboardAndAchievementsSignInFirstWhenSignedOutThenShow()
	{
		// With PlayingForFirstTime set there is no automatic sign-in. The first Leaderboard click
		// authenticates and then shows the board, and the second only shows it. Signing out
		// through SignIn makes Achievements behave the same way.
		Launch(("PlayingForFirstTime", 1));
		Assert.False(PlayGameServices.isSignedIn());
		Assert.Equal("[signin] authenticate: signed in\n[signin] showLeaderboard " + GSConfig.LeaderBoardID,
			During("click MenuHandler OnButtonClick Leaderboard"));
		Assert.Equal("[signin] showLeaderboard " + GSConfig.LeaderBoardID, During("click MenuHandler OnButtonClick Leaderboard"));

		Run("click MenuHandler OnButtonClick SignIn");
		Assert.False(PlayGameServices.isSignedIn());
		Assert.Equal("[signin] authenticate: signed in\n[signin] showAchievements", During("click MenuHandler OnButtonClick Achievements"));
		Assert.Equal("[signin] showAchievements", During("click MenuHandler OnButtonClick Achievements"));
	}

	[Fact]
	public void LevelSelectUnlocksAchievementsForFiveTenAndTwentyLevels()
	{
		// Ten unlocked levels earn ACH_1 and ACH_2 on entering level select. A paid AllLevels
		// raises the level to _iTotalLevel and adds ACH_3.
		Launch((Unlocked, 10));
		Run("click MenuHandler OnButtonClick Play", "wait 4");
		Assert.Contains(GSConfig.ACH_1, PlayGameServices.UnlockedAchievements);
		Assert.Contains(GSConfig.ACH_2, PlayGameServices.UnlockedAchievements);
		Assert.DoesNotContain(GSConfig.ACH_3, PlayGameServices.UnlockedAchievements);

		GoogleIAB.setTestPurchasesPaid(true);
		Run("click LevelSelectHandler OnButtonClick AllLevels");
		Assert.Equal(GlobalVariables._iTotalLevel, PlayerPrefs.GetInt(Unlocked));
		Assert.Contains(GSConfig.ACH_3, PlayGameServices.UnlockedAchievements);
	}

	[Fact]
	public void SkatingEarnsCoinCircleFlipAndSpinAchievementsAndSubmitsTheScore()
	{
		// A seeded circle count of 8 and one run holding left earns ACH_6 and ACH_9 but not ACH_4
		// or ACH_7. The retry, which steers right late in the run, earns those two.
		Launch((Unlocked, 4), ("GAME_CIRCLEPASSTHROUGh", 8));
		PlayLevel(4);
		Run("click GameManager OnButtonClick Ok", "axis Vertical 1", "grab left", "wait 9.5", "grab none");
		WaitFor("[signin] submitScore");
		Assert.Contains(GSConfig.ACH_6, PlayGameServices.UnlockedAchievements);
		Assert.Contains(GSConfig.ACH_9, PlayGameServices.UnlockedAchievements);
		Assert.DoesNotContain(GSConfig.ACH_4, PlayGameServices.UnlockedAchievements);
		Assert.DoesNotContain(GSConfig.ACH_7, PlayGameServices.UnlockedAchievements);
		Run("wait 2");
		// Two seconds after the finish the TotalScore text matches the score sent to the
		// leaderboard.
		Assert.Equal(long.Parse(Text("TotalScore")), PlayGameServices.SubmittedScores[GSConfig.LeaderBoardID]);

		Run("click GameManager OnButtonClick Retry", "wait 4", "click GameManager OnButtonClick Ok",
			"wait 8.8", "axis Horizontal 1", "wait 0.7", "axis Horizontal 0");
		// The count is 2 because the first run's submitScore line is still in the log.
		WaitFor("[signin] submitScore", 2);
		Assert.Contains(GSConfig.ACH_4, PlayGameServices.UnlockedAchievements);
		Assert.Contains(GSConfig.ACH_7, PlayGameServices.UnlockedAchievements);
		Assert.Equal(PlayerPrefs.GetInt("TotalScoreInGame"), PlayGameServices.SubmittedScores[GSConfig.LeaderBoardID]);
	}

	[Fact]
	public void AdsRelatedButtonsReachTheirServices()
	{
		Launch();
		// Each link button writes one bracketed line, and StartsWith checks only its fixed prefix.
		Assert.StartsWith("[share] Skate Game: ", During("click BtnAct_AdsRelated Call_Share"));
		Assert.StartsWith("[url] open https://play.google.com/store/apps/developer", During("click BtnAct_AdsRelated Call_MoreGames"));
		Assert.StartsWith("[url] open https://www.facebook.com/", During("click BtnAct_AdsRelated Call_Like"));
		Assert.StartsWith("[url] open mailto:", During("click BtnAct_AdsRelated Call_Feedback"));
		Assert.Contains("[android] com.bribevia.moregames.webViewClass.showPromo(", During("click BtnAct_AdsRelated Call_Promo"));
		Assert.Equal("[facebook] login public_profile,email", During("click BtnAct_AdsRelated Call_FBWithOutId"));
	}

	[Fact]
	public void RatePromptAfterRateLevelUnlessLaterOrRated()
	{
		Launch((Unlocked, 8));
		PlayLevel(8);
		// Level 8 shows the rate dialog once after completion. With rate-later set, and then with
		// the game marked rated, the later completions show none. The level-complete ad counts of
		// 2 and 3 mark each of those runs as finished before the dialog count is read.
		Run("click GameManager OnButtonClick Ok", "axis Vertical 1");
		WaitFor("[signin] submitScore");
		Run("wait 2");
		Assert.Equal(1, Count("[dialog] rate"));

		PlayerPrefs.SetInt(GlobalVariables._rateLater, 1);
		Run("click GameManager OnButtonClick Retry", "wait 4", "click GameManager OnButtonClick Ok");
		WaitFor("[ads] interstitial levelcomplete", 2);
		PlayerPrefs.SetInt(GlobalVariables._rateLater, 0);
		PlayerPrefs.SetInt(MyGamePrefs.Is_Rated, 1);
		Run("click GameManager OnButtonClick Retry", "wait 4", "click GameManager OnButtonClick Ok");
		WaitFor("[ads] interstitial levelcomplete", 3);
		Assert.Equal(1, Count("[dialog] rate"));
		Assert.DoesNotContain("[dialog] share", Log);
	}

	[Fact]
	public void SharePromptAfterShareLevel()
	{
		// Completing level _iShareLvl_1 shows the share dialog and no rate dialog.
		Launch((Unlocked, GlobalVariables._iShareLvl_1));
		PlayLevel(GlobalVariables._iShareLvl_1);
		Run("click GameManager OnButtonClick Ok", "axis Vertical 1");
		WaitFor("[signin] submitScore");
		Run("wait 2");
		Assert.Contains("[dialog] share", Log);
		Assert.DoesNotContain("[dialog] rate", Log);
	}

	[Fact]
	public void MenuOffersRateOnEveryThirdVisitPastLevelTwoWhileNotRated()
	{
		// The launch is the first menu visit. The second visit adds no rate dialog, and the third
		// brings one. After _rateStatus is set to 1, three more visits bring none, while the menu
		// ad shows on all 6 visits: the launch plus five returns.
		Launch((Unlocked, 20));
		VisitMenuAgain();
		Assert.Equal(0, Count("[dialog] rate"));
		VisitMenuAgain();
		Assert.Equal(1, Count("[dialog] rate"));

		PlayerPrefs.SetInt(GlobalVariables._rateStatus, 1);
		VisitMenuAgain();
		VisitMenuAgain();
		VisitMenuAgain();
		Assert.Equal(6, Count("[ads] interstitial menu"));
		Assert.Equal(1, Count("[dialog] rate"));
	}

	void VisitMenuAgain() => Run("click MenuHandler OnButtonClick Play", "wait 4", "click LevelSelectHandler OnButtonClick Back", "wait 7");

	/// <summary>Runs the commands and gives the stand-ins' log lines they wrote.</summary>
	string During(params string[] commands)
	{
		// The log length before the run marks where the new text starts. Carriage returns are
		// dropped, and only lines starting with "[" are kept, joined by "\n".
		int start = Log.Length;
		Run(commands);
		return string.Join("\n", Log.Substring(start).Replace("\r", "").Split('\n').Where(l => l.StartsWith("[")));
	}

	/// <summary>
	/// Matches by prefix, so "[signin] authenticate" also counts "[signin] authenticate: signed
	/// in".
	/// </summary>
	int Count(string text) => Log.Split('\n').Count(l => l.StartsWith(text));

	/// <summary>Runs the game until the log holds that line the given number of times (30 s at most).</summary>
	void WaitFor(string line, int times = 1)
	{
		// 300 steps of 0.1 s give the 30 s cap, and the loop stops early once the count reaches
		// times. The assert fails both when too few lines came and when more came than expected.
		for (int i = 0; i < 300 && Count(line) < times; i++) Run("wait 0.1");
		Assert.Equal(times, Count(line));
	}
}
