/*
 * Drives the game from launch into the level-select screen and checks its carousel, level locking,
 * unlock-all popup, shop, back navigation and the trip to and from character selection. Each test
 * seeds saved preferences through ToLevelSelect and runs command scripts through Run. It then
 * reads the scene name, GlobalVariables.mMenuState, texts on screen, sprite alpha or the log.
 */
using UnityEngine;
using Xunit;

public class LevelSelectTests : GameTest
{
	/// <summary>
	/// Launches with the given preference pairs, then clicks the menu's Play and waits 4 s so that
	/// the tests start on LevelSelectScene.
	/// </summary>
	void ToLevelSelect(params (string key, object value)[] prefs)
	{
		Launch(prefs);
		Run("click MenuHandler OnButtonClick Play", "wait 4");
	}

	/// <summary>
	/// An expression-bodied property, so it is read anew on each access and always gives the
	/// carousel of the level-select screen loaded at that moment.
	/// </summary>
	SwipeControl Carousel => LevelSelectHandler.Instance._SwipeController;

	[Fact]
	public void SwipeMovesTheCarousel()
	{
		ToLevelSelect();
		// The carousel index is zero-based while the icon names start at 1, so index 3 is the icon
		// Level4.
		Run("swipe 3", "wait 1");
		Assert.Equal(3, Carousel.currentValue);
		// The chosen level stands in the middle.
		Assert.Equal(-1f, GameObject.Find("Level4").transform.localPosition.x, 2);
	}

	[Fact]
	public void PlayOnlyOnUnlockedLevels()
	{
		ToLevelSelect((GlobalVariables._iUnlockedLevel, 2));
		Assert.Equal(1f, GameObject.Find("Level2").GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(0.5f, GameObject.Find("Level3").GetComponent<SpriteRenderer>().color.a);
		// With 2 unlocked, swipe 2 reaches index 2, which is Level3 and locked, so Play is
		// refused. Swipe -1 then goes back to index 1, which is Level2. The saved selection is 2,
		// one more than the index.
		Run("swipe 2", "wait 0.5", "click LevelSelectHandler OnButtonClick Play", "wait 4");
		Assert.Contains("button Play is not interactable", Log);
		Assert.Equal("LevelSelectScene", Scene);
		Run("swipe -1", "wait 0.5", "click LevelSelectHandler OnButtonClick Play", "wait 4");
		Assert.Equal("CharacterSelection", Scene);
		Assert.Equal(2, GlobalVariables._iSelectedLevel);
	}

	[Fact]
	public void UnlockAllPopupOnEveryThirdVisit()
	{
		// A stored ISUnlockPopUpShow of 2 opens the popup on arrival. After No, a round trip
		// through Back and Play does not open it again.
		ToLevelSelect(("ISUnlockPopUpShow", 2));
		Assert.Equal(e_MENU_STATE.UnlockLevelsPopUp, GlobalVariables.mMenuState);
		Assert.Equal("Unlock all levels?", Text("Title"));
		Run("click LevelSelectHandler OnButtonClick No", "wait 1");
		Assert.Equal(e_MENU_STATE.LEVEL_SELECT, GlobalVariables.mMenuState);
		Assert.Null(Text("Title"));
		Run("click LevelSelectHandler OnButtonClick Back", "wait 7", "click MenuHandler OnButtonClick Play", "wait 4");
		Assert.Equal(e_MENU_STATE.LEVEL_SELECT, GlobalVariables.mMenuState);
	}

	[Fact]
	public void NoUnlockAllOfferOnceEveryLevelIsUnlocked()
	{
		// Even with the popup counter at 2, having every level unlocked suppresses both the popup
		// and the AllLevels offer.
		ToLevelSelect((GlobalVariables._iUnlockedLevel, GlobalVariables._iTotalLevel), ("ISUnlockPopUpShow", 2));
		Assert.Equal(e_MENU_STATE.LEVEL_SELECT, GlobalVariables.mMenuState);
		Assert.Null(Text("AllLevels"));
	}

	[Fact]
	public void BackReturnsToTheMenu()
	{
		ToLevelSelect();
		Run("click LevelSelectHandler OnButtonClick Back", "wait 7");
		Assert.Equal("MenuScene", Scene);
		Assert.Equal(e_MENU_STATE.MAIN, GlobalVariables.mMenuState);
	}

	[Fact]
	public void ShopOpensAndCloses()
	{
		ToLevelSelect();
		Run("click LevelSelectHandler OnButtonClick Shop", "wait 1.5");
		Assert.Equal(e_MENU_STATE.STORE, GlobalVariables.mMenuState);
		Assert.Equal("Shop", Text("ShopTitle"));
		// GameObject.Find only returns active objects, so null means the carousel is not active
		// while the shop is open.
		Assert.Null(GameObject.Find("LevelCarousel"));
		Run("click LevelSelectHandler OnButtonClick Back", "wait 1.5");
		Assert.Equal(e_MENU_STATE.LEVEL_SELECT, GlobalVariables.mMenuState);
		Assert.Null(Text("ShopTitle"));
		Assert.NotNull(GameObject.Find("LevelCarousel"));
	}

	[Fact]
	public void CharacterSelectionPlayReachesTheMission()
	{
		ToLevelSelect();
		// With default preferences the first level is playable, so Play goes straight on to
		// character selection.
		Run("click LevelSelectHandler OnButtonClick Play", "wait 4");
		Assert.Equal("CharacterSelection", Scene);
		Run("click CharacterSelectionHandler ButtonClick Play", "wait 4");
		Assert.Equal("GamePlay", Scene);
		Assert.Equal(eGAMESTATE.Mission, GlobalVariables.mGameState);
	}

	[Fact]
	public void CharacterSelectionBackReturnsToTheChosenLevel()
	{
		ToLevelSelect((GlobalVariables._iUnlockedLevel, 3));
		// Back from character selection restores the carousel to the chosen index 2 instead of the
		// first level.
		Run("swipe 2", "wait 0.5", "click LevelSelectHandler OnButtonClick Play", "wait 4",
			"click CharacterSelectionHandler ButtonClick Back", "wait 4");
		Assert.Equal("LevelSelectScene", Scene);
		Assert.Equal(e_MENU_STATE.LEVEL_SELECT, GlobalVariables.mMenuState);
		Assert.Equal(2, Carousel.currentValue);
	}

	[Fact]
	public void CharacterSelectionBackFromTheShopStaysThere()
	{
		ToLevelSelect();
		// A shop opened from character selection closes back into that scene. The menu state then
		// reads MAIN, not LEVEL_SELECT.
		Run("click LevelSelectHandler OnButtonClick Play", "wait 4", "click CharacterSelectionHandler ButtonClick Shop", "wait 1.5");
		Assert.Equal(e_MENU_STATE.STORE, GlobalVariables.mMenuState);
		Run("click CharacterSelectionHandler ButtonClick Back", "wait 1.5");
		Assert.Equal("CharacterSelection", Scene);
		Assert.Equal(e_MENU_STATE.MAIN, GlobalVariables.mMenuState);
		Assert.Null(Text("ShopTitle"));
	}
}
