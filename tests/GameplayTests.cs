/*
 * Each test drives one run of the game through typed host commands. Play, or Launch followed by
 * PlayLevel, brings it to the mission screen, and axis, grab and click commands then steer it.
 * Inside Until, Engine.Step advances the game a frame at a time. Assertions read the statics in
 * GlobalVariables, the saved PlayerPrefs, the text lines the host shows and the captured console
 * log. The helpers keep no state of their own, but held input such as the Vertical axis stays set
 * from one helper to the next, so the order of calls decides what the skater does.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Playing a level in the game scene, through the host's typed commands.</summary>
public class GameplayTests : GameTest
{
	#region Mission and instructions
	[Fact]
	public void MissionShowsTaskPictureAndGoalOfEachLevelTypeAndOkStartsPlay()
	{
		// Every level is unlocked and the instructions of levels 1 and 3 are marked seen, so each
		// Ok on a mission screen goes straight to play.
		Launch((GlobalVariables._iUnlockedLevel, GlobalVariables._iTotalLevel), ("IsLevel1InsOver", 1), ("IsLevel3InsOver", 1));
		string[] tasks = { "TASK : Collect 10 Coins.", "TASK : Pass through on 3 flag check points within time and earn coins.",
			"TASK : Score 100xp by performing stunts.", "TASK : Follow directions as indicated and reach end point." };
		string[] pictures = { "Mission1", "Mission2", "Mission0", "Mission3" };
		string[] goals = { "Goal : 0/10", "Goal : 0/3", "Points : 0/100", "Goal : 0/3" };
		// The arrays are indexed by level - 1; level 3 is the stunt level, whose goal counts
		// points rather than a tally.
		for (int level = 1; level <= 4; level++)
		{
			PlayLevel(level == 1 ? 1 : 2); // the carousel opens on the level played last
			Assert.Equal(level, GlobalVariables._iSelectedLevel);
			Assert.Equal(eGAMESTATE.Mission, State);
			Assert.Equal(tasks[level - 1], Text("Task"));
			Assert.Equal(pictures[level - 1], GameObject.Find("MissionImage").GetComponent<Image>().sprite.name);
			Assert.Equal(goals[level - 1], Text("Goal"));
			// Ok leaves the mission screen, after which the Task line is gone from the show output
			// and Text returns null.
			Run("click GameManager OnButtonClick Ok", "wait 1");
			Assert.Equal(eGAMESTATE.Playing, State);
			Assert.Null(Text("Task"));
			// The pause screen repeats the level's task on its own line, and Menu from there
			// returns to the menu scene that the next pass starts from.
			Run("click GameManager OnButtonClick Pause", "wait 2");
			Assert.Equal(tasks[level - 1], Text("PauseMission"));
			Run("click GameManager OnButtonClick Menu", "wait 5");
			Assert.Equal("MenuScene", Scene);
		}
	}

	[Fact]
	public void InstructionsShowOnLevelOneUntilDoneAndNotAgain()
	{
		// No prefs are saved, so IsLevel1InsOver reads as 0 and the instructions are due.
		Launch();
		PlayLevel(1);
		string[] pages = { "Direction Controller", "Timer", "Target", "Pause" };
		// The first Ok in the loop leaves the mission screen and each later one turns a page, so
		// four clicks show the four pages in order.
		foreach (string page in pages)
		{
			Run("click GameManager OnButtonClick Ok");
			Assert.Equal(eGAMESTATE.Instructions, State);
			Assert.StartsWith(page + " :", Text("Instruction"));
		}
		// A fifth Ok closes the last page, starts play and saves the seen flag.
		Run("click GameManager OnButtonClick Ok", "wait 1");
		Assert.Equal(eGAMESTATE.Playing, State);
		Assert.Null(Text("Instruction"));
		Assert.Equal(1, PlayerPrefs.GetInt("IsLevel1InsOver"));

		// Retry from the pause screen lands on the failed screen; the Retry helper then goes back
		// through the mission screen, where Ok now starts play directly.
		Run("click GameManager OnButtonClick Pause", "wait 2", "click GameManager OnButtonClick Retry", "wait 2");
		Retry();
		Assert.Equal(eGAMESTATE.Playing, State);
		Assert.Null(Text("Instruction"));
	}

	[Fact]
	public void InstructionPagesOnLevelThreeFollowOnFromLevelOne()
	{
		// Only level 1's flag is set, so level 3 shows its own three pages.
		Launch((GlobalVariables._iUnlockedLevel, 3), ("IsLevel1InsOver", 1));
		PlayLevel(3);
		foreach (string page in new[] { "Grab Front", "Grab Back", "Stunt" })
		{
			Run("click GameManager OnButtonClick Ok");
			Assert.StartsWith(page + " :", Text("Instruction"));
		}
		// The flag is saved only when the last page is closed, not while the pages are open.
		Assert.Equal(0, PlayerPrefs.GetInt("IsLevel3InsOver"));
		Run("click GameManager OnButtonClick Ok");
		Assert.Equal(eGAMESTATE.Playing, State);
		Assert.Equal(1, PlayerPrefs.GetInt("IsLevel3InsOver"));
	}
	#endregion

	#region Skating and stunts
	[Fact]
	public void JoystickSpeedsUpAndSteersWithin75Degrees()
	{
		// Play leaves no axis held, so the first second measures the idle drift along x as a
		// baseline.
		Play(2);
		float x = X;
		Run("wait 1");
		float idle = X - x;
		x = X;
		Run("axis Vertical 1", "wait 1");
		// Full forward must more than triple that gain over the same one second.
		Assert.True(X - x > 3 * idle);

		Run("axis Vertical 0", "axis Horizontal 1");
		float z = Skater.transform.position.z;
		// 180 steps is three seconds at the 60 steps per second the helpers assume. The yaw bound
		// of 77 allows two degrees over the 75 in the test's name, and a right turn lowers z.
		for (int i = 0; i < 180; i++)
		{
			Engine.Step();
			Assert.InRange(Skater.transform.eulerAngles.y, 0f, 77f);
		}
		Assert.True(Skater.transform.eulerAngles.y > 65f);
		Assert.True(Skater.transform.position.z < z - 5);
		// The two-second wait lets the yaw swing back through zero before the check. A left turn
		// of up to 77 degrees reads as 283 to 360, since 360 - 77 = 283.
		Run("axis Horizontal -1", "wait 2");
		for (int i = 0; i < 180; i++)
		{
			Engine.Step();
			Assert.InRange(Skater.transform.eulerAngles.y, 283f, 360f);
		}
		Assert.Equal(eGAMESTATE.Playing, State);
	}

	[Fact]
	public void AirTimeIsBankedIntoTheStuntScoreOnLanding()
	{
		Play(3);
		// TakeOff leaves Vertical held at 1, which does no harm here because no grab is held.
		TakeOff();
		Run("wait 0.5");
		Assert.Matches(@"^AirTime \+\d+xp$", Text("AirTime"));
		Assert.Equal("Points : 0/100", Text("Goal"));
		string air = null;
		// The last AirTime text seen while airborne is kept, because the text clears on landing.
		Until(() =>
		{
			if (!GlobalVariables.mb_isGrounded) air = Text("AirTime");
			return GlobalVariables.mb_isGrounded;
		});
		// A text such as AirTime +45xp splits on + into 45xp, which becomes 45.
		int xp = int.Parse(air.Split('+')[1].Replace("xp", ""));
		Assert.True(xp > 30);
		Assert.Equal("Points : " + xp + "/100", Text("Goal"));
		Assert.Equal("", Text("AirTime"));
		Assert.Equal(0f, Skater._CharacerParent.localEulerAngles.z); // no grab held: the stick did not flip the board
	}

	[Fact]
	public void FlipWithAGrabAndA360SpinAwardTheirXp()
	{
		Play(3);
		TakeOff();
		// With Vertical still at 1 from TakeOff, grab left turns the held stick into a front flip.
		Run("grab left");
		Until(() => GlobalVariables._iCurrentStuntScore > 0);
		// Both are released right after the first award so the board stops flipping; held on, it
		// lands upside down and the level fails, as LandingUpsideDownFails shows.
		Run("axis Vertical 0", "grab none");
		Assert.Equal(150, GlobalVariables._iCurrentStuntScore);
		Assert.Equal("Front Flip +150xp", Text("Stunt"));
		Assert.True(GameObject.Find("Stunt").transform.localScale.x < 1f); // the stunt text pops in, the air-time text stays
		Assert.Equal(1f, GameObject.Find("AirTime").transform.localScale.x);
		Assert.Contains("[signin] unlockAchievement ACHIEVEMENT_ID_9", Log);
		Until(() => GlobalVariables.mb_isGrounded);
		Run("wait 1");
		Assert.Equal(eGAMESTATE.Playing, State);

		// Finish ends the run on the complete or failed screen, and Retry starts the level over
		// from either for the second stunt.
		Finish();
		Retry();
		TakeOff();
		// Vertical is dropped so no flip adds in, and steering right in the air spins the skater.
		Run("axis Vertical 0", "axis Horizontal 1");
		Until(() => GlobalVariables._iCurrentStuntScore > 0);
		Run("axis Horizontal 0");
		Assert.Equal(150, GlobalVariables._iCurrentStuntScore);
		Assert.Equal("Rotate 360 +150xp", Text("Stunt"));
		Assert.Contains("[signin] unlockAchievement ACHIEVEMENT_ID_7", Log);
		Until(() => GlobalVariables.mb_isGrounded);
		Run("wait 1");
		Assert.Equal(eGAMESTATE.Playing, State);
	}

	[Fact]
	public void BackFlipWithAGrabAndALeftSpinAwardTheirXp()
	{
		Play(3);
		TakeOff();
		// Grab right with the stick pulled back makes the back flip. The Until also stops on
		// landing, so a missed stunt fails on the score check instead of running out the time
		// budget.
		Run("grab right", "axis Vertical -1");
		Until(() => GlobalVariables._iCurrentStuntScore > 0 || GlobalVariables.mb_isGrounded);
		Run("axis Vertical 0", "grab none");
		Assert.Equal(150, GlobalVariables._iCurrentStuntScore);

		Until(() => GlobalVariables.mb_isGrounded);
		Finish();
		Retry();
		TakeOff();
		// Steering left in the air gives the left spin, which scores as the right spin did.
		Run("axis Vertical 0", "axis Horizontal -1");
		Until(() => GlobalVariables._iCurrentStuntScore > 0 || GlobalVariables.mb_isGrounded);
		Run("axis Horizontal 0");
		Assert.Equal(150, GlobalVariables._iCurrentStuntScore);
	}

	[Fact]
	public void LandingUpsideDownFails()
	{
		Play(3);
		TakeOff();
		// Grab left with Vertical still held keeps the board flipping until it lands upside down.
		Run("grab left");
		Until(() => State != eGAMESTATE.Playing);
		// The wait lets the failed popup open before its reason is read.
		Run("wait 2");
		Assert.Equal(eGAMESTATE.LevelFailed, State);
		Assert.Equal("Oops! you have falldown. Be stable and try again.", Text("FailReason"));
	}
	#endregion

	#region Coins, circles, flags, directions
	[Fact]
	public void CoinAddsACoinAndOneToTheGoalOnCoinLevels()
	{
		// The prefs file is new, so Coins starts at 0, and the single pickup before x 17 makes it
		// 1.
		Play(1);
		SkateTo(17);
		Assert.Equal(1, Coins);
		Assert.Equal("Goal : 1/10", Text("Goal"));
	}

	[Fact]
	public void CircleAddsTenCoinsAndTenToTheGoal()
	{
		Play(1);
		SkateTo(55); // past the ten coins
		Assert.Equal("Goal : 10/10", Text("Goal"));
		int coins = Coins;
		// The circle lies between x 55 and 62. The goal counter runs past its target of 10 rather
		// than stopping there.
		SkateTo(62);
		Assert.Equal(coins + 10, Coins);
		Assert.Equal("Goal : 20/10", Text("Goal"));
	}

	[Fact]
	public void FlagsCountOnFlagLevelsOnly()
	{
		Play(2);
		// Riding to x 95 passes the ten coins, the circle and all three flags; the 20 coins are
		// the ten pickups plus the circle's ten.
		SkateTo(95);
		Assert.Equal(20, Coins); // coins and the circle still pay
		Assert.Equal("Goal : 3/3", Text("Goal"));
	}

	[Fact]
	public void DirectionTriggersCountOnChallengeLevelsUpToTheGoal()
	{
		Play(4);
		// Level 4 counts only the direction markers, and none of them lie before x 95.
		SkateTo(95);
		Assert.Equal("Goal : 0/3", Text("Goal")); // coins, circle and flags do not count here
		GlobalVariables._iPassThroughPoints = 2; // the host's goal equals the three markers; a lower one shows the cap
		SkateTo(125);
		Assert.Equal("Goal : 2/2", Text("Goal"));
	}

	[Fact]
	public void WrongDirectionFails()
	{
		Play(2);
		Fail();
		Assert.Equal(eGAMESTATE.LevelFailed, State);
		Assert.Equal("Level failed", Text("Title"));
		Assert.Equal("You went in wrong direction, Try again in correct direction.", Text("FailReason"));
	}
	#endregion

	#region Timer
	[Fact]
	public void TimerCountsDownOnScreen()
	{
		Play(2);
		Assert.Equal("Time : 01:00", Text("TimerText")); // a second ticks off after 61 frames: the remainder is dropped
		Run("wait 10");
		Assert.Equal("Time : 00:50", Text("TimerText"));
	}

	[Fact]
	public void RunningOutOffersAVideoForFifteenMoreSecondsOnce()
	{
		Play(2);
		// At zero time the game offers the video instead of failing the level.
		RunOut();
		Assert.Equal("Time : 00:00", Text("TimerText"));
		Assert.NotNull(Text("WatchVideoText"));
		// The skater stands still while the offer is open.
		Assert.Equal(0f, Skater.speed);
		Run("click GameManager OnWatchvideo_ExtraTimeClick");
		// The rewarded video finishes and adds its time within a budget of 2.1 seconds, that is
		// 126 steps.
		Until(() => GlobalVariables._iTimeForLevel > 0, 2.1f);
		Assert.Contains("[video] rewarded video 3 finished", Log);
		Assert.Equal(15, GlobalVariables._iTimeForLevel);
		Assert.Null(Text("WatchVideoText"));
		// Play resumes, and the skater moves more than a unit along x in the next second.
		float x = X;
		Run("wait 1");
		Assert.True(X > x + 1);

		// The second run-out spends the 15 extra seconds and then fails with no further offer.
		RunOut();
		Run("wait 2");
		Assert.Equal(eGAMESTATE.LevelFailed, State); // no second offer
		Assert.Null(Text("WatchVideoText"));
		Assert.Equal("Time is over, Try to make it faster next time.", Text("FailReason"));
	}

	[Fact]
	public void ClosingTheVideoOfferFails()
	{
		Play(2);
		RunOut();
		Run("click GameManager CloseVideo", "wait 2");
		Assert.Null(Text("WatchVideoText"));
		Assert.Equal(eGAMESTATE.LevelFailed, State);
		Assert.Equal("Time is over, Try to make it faster next time.", Text("FailReason"));
	}
	#endregion

	#region Level complete
	[Fact]
	public void FinishingWithTheGoalMetPlaysTheCinematicThenTheCompleteScreen()
	{
		Play(1);
		// Level 1's goal of ten coins is met by riding straight on, since the coins lie along the
		// way.
		Run("axis Vertical 1");
		Until(() => State != eGAMESTATE.Playing);
		Assert.Equal(eGAMESTATE.LevelCleared, State);
		// 2.5 seconds into the cinematic the state is still LevelCleared and no Next button shows.
		// Three more seconds reach the complete screen.
		Run("wait 2.5");
		Assert.Equal(eGAMESTATE.LevelCleared, State);
		Assert.Null(Text("Next"));
		Run("wait 3");
		Assert.Equal(eGAMESTATE.LevelComplete, State);
		// The clock is not held here, and a straight ride leaves enough seconds for the full bonus
		// and three stars.
		Assert.Equal("500", Text("TimeBonus"));
		Assert.Equal(new[] { "StarFull", "StarFull", "StarFull" }, Stars());
		Assert.Equal(2, PlayerPrefs.GetInt(GlobalVariables._iUnlockedLevel));
		// The leaderboard gets the same total that the complete screen shows.
		Assert.Contains("[signin] submitScore LEADERBOARD_ID " + Text("TotalScore"), Log);
		Run("click GameManager OnButtonClick MoreGames");
		Assert.Contains("[url] open https://play.google.com/store/apps/developer", Log);
		// Next goes to level select with the following level chosen.
		Run("click GameManager OnButtonClick Next", "wait 5");
		Assert.Equal("LevelSelectScene", Scene);
		Assert.Equal(2, GlobalVariables._iSelectedLevel);
	}

	[Fact]
	public void FinishingWithTheGoalUnmetFails()
	{
		Play(3);
		Finish(); // air time alone stays under the 100 points
		Assert.Equal(eGAMESTATE.LevelFailed, State);
		Assert.Equal("You have failed to complete task. Try again in better way.", Text("FailReason"));
		// Level 3 was unlocked by Play's prefs, and the failure leaves the count there.
		Assert.Equal(3, PlayerPrefs.GetInt(GlobalVariables._iUnlockedLevel));
	}

	[Fact]
	public void TimeBonusAndStarsFollowTheSecondsLeft()
	{
		Play(4);
		// With the clock held at 16 seconds the bonus is 500 with three stars. At 15 it is 250
		// with two, and at 5 it is 0 with none. TimeBonusOf150ShowsOneStar adds that 10 seconds
		// gives 150 with one star.
		Finish(16);
		Assert.Equal("500", Text("TimeBonus"));
		Assert.Equal(new[] { "StarFull", "StarFull", "StarFull" }, Stars());
		// Retry is clicked by hand here to check that it reopens the mission screen before Ok
		// starts the next run.
		Run("click GameManager OnButtonClick Retry", "wait 5");
		Assert.Equal(eGAMESTATE.Mission, State);
		Run("click GameManager OnButtonClick Ok", "wait 1");
		Finish(15);
		Assert.Equal("250", Text("TimeBonus"));
		Assert.Equal(new[] { "StarFull", "StarFull", "StarEmpty" }, Stars());
		Retry();
		Finish(5);
		Assert.Equal("0", Text("TimeBonus"));
		Assert.Equal(new[] { "StarEmpty", "StarEmpty", "StarEmpty" }, Stars());
		Run("click GameManager OnButtonClick Menu", "wait 5");
		Assert.Equal("MenuScene", Scene);
	}

	[Fact]
	public void CoinsEarnedAreATenthOfTheTotalRoundedUp()
	{
		Play(3);
		// This is the same front flip as in FlipWithAGrabAndA360SpinAwardTheirXp, so the stunt
		// score is its 150 plus the air time.
		TakeOff();
		Run("grab left");
		Until(() => GlobalVariables._iCurrentStuntScore > 0);
		Run("axis Vertical 0", "grab none");
		Finish();
		int level = int.Parse(Text("LevelScore")), stunt = int.Parse(Text("StuntScore")), bonus = int.Parse(Text("TimeBonus"));
		int total = int.Parse(Text("TotalScore"));
		Assert.Equal((120, 500), (level, bonus));
		Assert.True(stunt > 150);
		Assert.Equal(level + stunt + bonus, total);
		// A total ending in 0 would not show the rounding up, so the test needs a remainder.
		Assert.NotEqual(0, total % 10);
		// For a total of 815, for example, (815 + 9) / 10 = 82 coins, which is 81.5 rounded up.
		Assert.Equal(20 + (total + 9) / 10, Coins); // 10 coins and the circle on the way
	}

	[Fact]
	public void UnlockingNeverPassesTheLastLevelNorGoesBack()
	{
		// Every level is unlocked from the start.
		Launch((GlobalVariables._iUnlockedLevel, GlobalVariables._iTotalLevel));
		PlayLevel(4);
		Run("click GameManager OnButtonClick Ok", "wait 1");
		// Finishing level 4 with all levels unlocked must not raise the count past _iTotalLevel.
		Finish();
		Assert.Equal(eGAMESTATE.LevelComplete, State);
		Assert.Equal(GlobalVariables._iTotalLevel, PlayerPrefs.GetInt(GlobalVariables._iUnlockedLevel));
		// Swipe 15 runs the carousel to its end, so the last level is played next.
		Run("click GameManager OnButtonClick Next", "wait 5", "swipe 15", "wait 1", "click LevelSelectHandler OnButtonClick Play", "wait 4",
			"click CharacterSelectionHandler ButtonClick Play", "wait 4", "click GameManager OnButtonClick Ok", "wait 1");
		Assert.Equal(GlobalVariables._iTotalLevel, GlobalVariables._iSelectedLevel);
		Finish();
		Assert.Equal(eGAMESTATE.LevelComplete, State);
		Assert.Equal(GlobalVariables._iTotalLevel, PlayerPrefs.GetInt(GlobalVariables._iUnlockedLevel));
		// After the last level, Next keeps the last level selected, unlike the skip path, which
		// moves on to level 1.
		Run("click GameManager OnButtonClick Next", "wait 5");
		Assert.Equal(GlobalVariables._iTotalLevel, GlobalVariables._iSelectedLevel);
	}
	#endregion

	#region Level failed and skip
	[Fact]
	public void FailedScreenRetriesOrGoesToTheMenu()
	{
		Play(2);
		Fail();
		// Retry reloads the GamePlay scene on the same level's mission screen.
		Run("click GameManager OnButtonClick Retry", "wait 5");
		Assert.Equal("GamePlay", Scene);
		Assert.Equal(eGAMESTATE.Mission, State);
		Assert.Equal(2, GlobalVariables._iSelectedLevel);
		Run("click GameManager OnButtonClick Ok", "wait 1");
		Fail();
		Run("click GameManager OnButtonClick Menu", "wait 5");
		Assert.Equal("MenuScene", Scene);
	}

	[Fact]
	public void SkipIsOfferedOnTheThirdCountedFailureInARow()
	{
		Play(2);
		Fail();
		Retry();
		// Fail counts toward the skip. Pause then Retry, and Yes on the back-key popup, also fail
		// the level but neither count nor reset the run. If they counted, the popup would come
		// sooner; if they reset it, the last two Fails would make only two in a row.
		Run("click GameManager OnButtonClick Pause", "wait 2", "click GameManager OnButtonClick Retry", "wait 2");
		Assert.Equal(eGAMESTATE.LevelFailed, State);
		Retry();
		Run("click GameManager OnButtonClick Escape", "wait 2", "click GameManager OnButtonClick Yes", "wait 2");
		Assert.Equal(eGAMESTATE.LevelFailed, State);
		Retry();
		Fail();
		Assert.Equal(eGAMESTATE.LevelFailed, State);
		Retry();
		Fail();
		// The third counted Fail opens the skip popup instead of the failed screen.
		Assert.Equal(eGAMESTATE.SkipLevelPopUp, State);
		Assert.Equal("Skip this level for 500 coins?", Text("Title"));
	}

	[Fact]
	public void SkipWithEnoughCoinsSpendsThemUnlocksAndMovesOn()
	{
		// 600 coins covers the 500 that the skip costs.
		Play(2, (GlobalVariables._iTotalCoins, 600));
		FailThrice();
		// Coins is read after the failures rather than taken as 600, since the rides before each
		// failure may pick some up.
		int coins = Coins;
		Assert.Equal(coins.ToString(), Text("AvailableCoins"));
		Run("click GameManager OnButtonClick Yes", "wait 5");
		Assert.Equal(coins - GlobalVariables._iCoinsRequiredForSkip, Coins);
		// Skipping level 2 unlocks and selects level 3.
		Assert.Equal(3, PlayerPrefs.GetInt(GlobalVariables._iUnlockedLevel));
		Assert.Equal("LevelSelectScene", Scene);
		Assert.Equal(3, GlobalVariables._iSelectedLevel);
	}

	[Fact]
	public void SkipWithoutEnoughCoinsOpensTheShopAndNoReturnsToTheFailedScreen()
	{
		// The new prefs leave too few coins for the skip.
		Play(2);
		FailThrice();
		Run("click GameManager OnButtonClick Yes", "wait 3");
		Assert.Equal(eGAMESTATE.Shop, State);
		Assert.Equal("Shop", Text("ShopTitle"));
		// The popup's AvailableCoins line is not shown while the shop is open.
		Assert.Null(Text("AvailableCoins"));
		Run("click GameManager OnButtonClick Back", "wait 3");
		Assert.Equal(eGAMESTATE.SkipLevelPopUp, State);
		Assert.Null(Text("ShopTitle"));
		// No on the popup falls back to the failed screen, and nothing is unlocked.
		Run("click GameManager OnButtonClick No", "wait 3");
		Assert.Equal(eGAMESTATE.LevelFailed, State);
		Assert.Equal("Level failed", Text("Title"));
		Assert.Equal(2, PlayerPrefs.GetInt(GlobalVariables._iUnlockedLevel));
	}
	#endregion

	#region Pause and back key
	[Fact]
	public void PauseHoldsTheGameTogglesSoundResumesAndRetriesToTheFailedScreen()
	{
		Play(2);
		Run("click GameManager OnButtonClick Pause", "wait 2");
		Assert.Equal(eGAMESTATE.Pause, State);
		(float x, string time) = (X, Text("TimerText"));
		Run("wait 2");
		Assert.Equal((x, time), (X, Text("TimerText")));
		// The first Sound click saves 1 and mutes, and the second saves 0 and restores volume 1,
		// so 1 in _sSoundStatus means sound off.
		Run("click GameManager OnButtonClick Sound");
		Assert.Equal((1, 0f), (PlayerPrefs.GetInt(GlobalVariables._sSoundStatus), AudioListener.volume));
		Run("click GameManager OnButtonClick Sound");
		Assert.Equal((0, 1f), (PlayerPrefs.GetInt(GlobalVariables._sSoundStatus), AudioListener.volume));
		Run("click GameManager OnButtonClick Close", "wait 1");
		Assert.Equal(eGAMESTATE.Playing, State);
		Assert.Null(Text("PauseMission"));
		Assert.True(X > x);

		// Retry from the pause screen counts as a failed task rather than restarting the level.
		Run("click GameManager OnButtonClick Pause", "wait 2", "click GameManager OnButtonClick Retry", "wait 2");
		Assert.Equal(eGAMESTATE.LevelFailed, State);
		Assert.Equal("You have failed to complete task. Try again in better way.", Text("FailReason"));
	}

	[Fact]
	public void BackKeyOpensTheExitPopupWhoseNoResumesAndYesFails()
	{
		Play(2);
		Run("click GameManager OnButtonClick Escape", "wait 2");
		Assert.Equal(eGAMESTATE.InGameExitPopUp, State);
		Assert.Equal("Quit this level?", Text("Title"));
		Run("click GameManager OnButtonClick No", "wait 1");
		Assert.Equal(eGAMESTATE.Playing, State);
		Assert.Null(Text("Title"));
		Run("click GameManager OnButtonClick Escape", "wait 2", "click GameManager OnButtonClick Yes", "wait 2");
		Assert.Equal(eGAMESTATE.LevelFailed, State);
		Assert.Equal("Level failed", Text("Title"));
	}
	#endregion

	#region Camera
	[Fact]
	public void CameraFollowsSlowsTimeAtTheTriggerAndOrbitsAfterTheFinish()
	{
		Play(4);
		// At x 100 the camera sits 9.5 to 10.5 units behind the skater along x.
		SkateTo(100);
		Transform cam = Camera.main.transform;
		Assert.InRange(cam.position.x, X - 10.5f, X - 9.5f);
		Assert.True(LooksAtSkater(cam));
		SkateTo(131); // the camera trigger
		Assert.Equal(0.5f, Time.timeScale);
		// Slow motion lasts under five seconds, a budget of 300 steps, before time runs at full
		// speed again.
		Until(() => Time.timeScale == 1f, 5);

		Until(() => State == eGAMESTATE.LevelCleared);
		// A second after clearing, the yaw is sampled twice, a second apart. A difference at one
		// decimal place shows the orbit, and the camera still faces the skater.
		Run("wait 1");
		float yaw = cam.eulerAngles.y;
		Run("wait 1");
		Assert.NotEqual(yaw, cam.eulerAngles.y, 1);
		Assert.True(LooksAtSkater(cam));
	}

	[Fact]
	public void LeavingTheLevelInItsSlowMotionRunsTheNextAtNormalSpeed()
	{
		Play(1);
		// x 131 is the camera trigger, so time runs at half speed when the pause comes.
		SkateTo(131);
		Run("click GameManager OnButtonClick Pause", "wait 4", "click GameManager OnButtonClick Retry", "wait 4");
		// Leaving through Pause and Retry keeps the 0.5 time scale on the failed screen, and the
		// restart puts it back to 1.
		Assert.Equal((eGAMESTATE.LevelFailed, 0.5f), (State, Time.timeScale));
		Retry();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(eGAMESTATE.Playing, State);
	}

	[Fact]
	public void CameraZoomsInOnAFail()
	{
		Play(2);
		// The field of view is 60 during play and narrows to between 30 and 35 once the fail popup
		// has opened.
		Assert.Equal(60f, Camera.main.fieldOfView);
		Fail();
		Assert.InRange(Camera.main.fieldOfView, 30f, 35f);
	}
	#endregion

	#region Edge cases
	[Fact]
	public void TimeBonusOf150ShowsOneStar()
	{
		Play(4);
		Finish(10);
		Assert.Equal("150", Text("TimeBonus"));
		Assert.Equal(new[] { "StarFull", "StarEmpty", "StarEmpty" }, Stars());
	}

	[Fact]
	public void SkippingTheLastLevelLandsOnLevelOne()
	{
		Play(GlobalVariables._iTotalLevel, (GlobalVariables._iTotalCoins, 600));
		FailThrice();
		Run("click GameManager OnButtonClick Yes", "wait 5");
		Assert.Equal("LevelSelectScene", Scene);
		// Skipping the last level selects level 1 rather than one past the end.
		Assert.Equal(1, GlobalVariables._iSelectedLevel);
	}

	[Fact]
	public void SmallLandingRollTheOtherWayEasesBackInsteadOfFailing()
	{
		Play(3);
		TakeOff();
		// With the stick pulled back while grabbing, four steps roll the board by 40 degrees,
		// which reads as 320 because Euler angles wrap at 360.
		Run("grab left", "axis Vertical -1");
		for (int i = 0; i < 4; i++) Engine.Step();
		Run("axis Vertical 0");
		Assert.Equal(320f, Skater._CharacerParent.localEulerAngles.z, 1);
		Until(() => GlobalVariables.mb_isGrounded);
		Run("wait 2");
		Assert.Equal(eGAMESTATE.Playing, State);
		// After landing, the roll has eased back to within 30 degrees of 360, and the run goes on.
		Assert.InRange(Skater._CharacerParent.localEulerAngles.z, 330f, 360f);
	}
	#endregion

	#region Helpers
	static CharacterControllerScript Skater => CharacterControllerScript.Instance;
	static float X => Skater.transform.position.x;
	/// <summary>
	/// The game state lives in a static that GameTest puts back to its launch value before each
	/// test.
	/// </summary>
	static eGAMESTATE State => GlobalVariables.mGameState;

	/// <summary>Launches with levels up to this one unlocked and the instructions seen, opens it and presses Ok.</summary>
	void Play(int level, params (string key, object value)[] prefs)
	{
		// The level's own number is saved as the unlocked level and both instruction flags as
		// seen. Extra prefs are saved after these, so one given for the same key wins.
		Launch(new (string, object)[] { (GlobalVariables._iUnlockedLevel, level), ("IsLevel1InsOver", 1), ("IsLevel3InsOver", 1) }.Concat(prefs).ToArray());
		PlayLevel(level);
		// Ok on the mission screen starts play, and the wait lets the screen close.
		Run("click GameManager OnButtonClick Ok", "wait 1");
	}

	/// <summary>Retry on the failed or complete screen, then Ok on the mission screen.</summary>
	void Retry() => Run("click GameManager OnButtonClick Retry", "wait 5", "click GameManager OnButtonClick Ok", "wait 1");

	/// <summary>Runs frame by frame until done holds.</summary>
	static void Until(Func<bool> done, float seconds = 40)
	{
		// Done is checked before each step within a budget of seconds * 60 steps, so the default
		// of 40 allows 2400. The final assert makes a timeout fail the test.
		for (int i = 0; i < seconds * 60 && !done(); i++) Engine.Step();
		Assert.True(done());
	}

	void SkateTo(float x)
	{
		// Vertical stays at 1 when this returns, and callers such as TakeOff, and tests that grab
		// in the air, rely on the speed it keeps.
		Run("axis Vertical 1");
		Until(() => X >= x);
	}

	/// <summary>Full speed off the end of the jump box.</summary>
	void TakeOff()
	{
		// From x 170 it only waits for the skater to leave the ground, with Vertical still held.
		SkateTo(170);
		Until(() => !GlobalVariables.mb_isGrounded);
	}

	/// <summary>Steers into the wrong-direction marker, then lets the popup open.</summary>
	void Fail()
	{
		// The marker lies to the right past x 20, so steering right there trips it.
		SkateTo(20);
		Run("axis Horizontal 1");
		Until(() => State != eGAMESTATE.Playing);
		// Both axes are released so the next run starts with no input, and the wait lets the popup
		// open.
		Run("axis Horizontal 0", "axis Vertical 0", "wait 2");
	}

	/// <summary>
	/// A 70-second budget covers a full 60-second clock.
	/// </summary>
	static void RunOut() => Until(() => GlobalVariables._iTimeForLevel == 0, 70);

	void FailThrice()
	{
		Fail();
		Retry();
		Fail();
		Retry();
		// Three counted Fails in a row, with retries between them, end on the skip popup.
		Fail();
		Assert.Equal(eGAMESTATE.SkipLevelPopUp, State);
	}

	/// <summary>Rides to the end point and waits out the cinematic; with secondsLeft, the clock is held there.</summary>
	void Finish(int secondsLeft = -1)
	{
		Run("axis Vertical 1");
		Until(() =>
		{
			// A negative secondsLeft leaves the clock alone. Otherwise the clock is held every
			// frame while playing, so the finish sees exactly that many seconds.
			if (secondsLeft >= 0 && State == eGAMESTATE.Playing) GlobalVariables._iTimeForLevel = secondsLeft;
			return State != eGAMESTATE.Playing;
		});
		// Six seconds outlast the cinematic, which the complete screen follows within 5.5 seconds
		// in FinishingWithTheGoalMetPlaysTheCinematicThenTheCompleteScreen.
		Run("axis Vertical 0", "wait 6");
	}

	/// <summary>
	/// A dot product above 0.999 means the view points within about 2.6 degrees of the skater,
	/// since acos 0.999 is about 2.56 degrees.
	/// </summary>
	static bool LooksAtSkater(Transform cam) => Vector3.Dot(cam.forward, (Skater.transform.position - cam.position).normalized) > 0.999f;

	/// <summary>
	/// Returns the sprite name of each of the three star images, StarFull or StarEmpty.
	/// </summary>
	static string[] Stars() =>
		new[] { "Star1", "Star2", "Star3" }.Select(s => GameObject.Find(s).GetComponent<Image>().sprite.name).ToArray();
	#endregion
}
