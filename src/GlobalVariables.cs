/*
 * Declares the enums the game's scripts share and a static class of game-wide state, PlayerPrefs
 * key names, level settings, per-level counters and skater flags. An alias adds no new number, and
 * each unaliased member after one takes the alias's value plus one, so eGAMESTATE still runs IDLE
 * 0, Playing 1, Mission 2 and on. All GlobalVariables fields are static, so a value set in one
 * scene is still there after another loads until some code assigns it again. Two of the key names
 * take their text from MyGamePrefs, so both classes name the same saved entries.
 */
using UnityEngine;

#region Enums
// Scripts name the same state differently; the aliases below join those names to one value.
public enum eGAMESTATE
{
	IDLE, eGAMESTATE_NONE = IDLE,
	Playing, PLAYING = Playing, eGS_RUNNING = Playing, eGAMESTATE_LEVEL_STARTED = Playing,
	Mission, eGS_PREGAME = Mission,
	Instructions, eGS_INTRO = Instructions,
	LevelCleared, LEVEL_COMPLETED = LevelCleared, eGS_END = LevelCleared,
	LevelFailed, eGS_FAIL = LevelFailed,
	LevelComplete,
	Pause,
	Rate,
	ExitPopUp,
	InGameExitPopUp,
	SkipLevelPopUp,
	Shop, eGAMESTATE_SHOW_SHOP = Shop,
	LCSharePopUp
}

public enum e_MENU_STATE
{
	NONE, e_MENU_STATE_NONE = NONE,
	MAIN, MAIN_MENU = MAIN,
	LEVEL_SELECT,
	DAILYBONUS,
	SETTINGS,
	STORE, e_MENU_STATE_SHOP = STORE, INAPP_STORE = STORE,
	EXIT,
	RATE,
	UnlockLevelsPopUp
}

public enum e_SCENE_STATE
{
	EXIT, STATE_MENU = EXIT,
	mSceneLevelSelect, STATE_LEVEL = mSceneLevelSelect,
	GamePlay, STATE_GAME = GamePlay,
	STATE_CHARACTER,
	mLoadingScene
}

public enum e_LevelType
{
	e_LEVEL_PASSTHROUGH, TimeBasedTrackMode = e_LEVEL_PASSTHROUGH, mCollectAndPassThroughType = e_LEVEL_PASSTHROUGH,
	/// <summary>
	/// The alias sets do not line up by name: mPassThroughType is 1 (e_LEVEL_POINTS) while
	/// e_LEVEL_PASSTHROUGH is 0, so go by the value each alias is set to, not by its wording.
	/// </summary>
	e_LEVEL_POINTS, TimeBasedCheckPoints = e_LEVEL_POINTS, mPassThroughType = e_LEVEL_POINTS,
	e_LEVEL_STUNT, TimeBraisedScore = e_LEVEL_STUNT, mCollectableType = e_LEVEL_STUNT,
	e_LEVEL_CHALLENGE, SingleLine = e_LEVEL_CHALLENGE, mUseAllRoutes = e_LEVEL_CHALLENGE,
	e_LEVEL_RACE, ScoreBasedLevel = e_LEVEL_RACE
}

public enum e_StuntType
{
	/// <summary>
	/// Both grip sides share one value (BACKFLIP_ON_BOARD_GRIP_LEFT and _RIGHT are both 0), so a
	/// stored stunt cannot tell left from right, and a switch cannot list both names as separate
	/// cases because duplicate case values do not compile.
	/// </summary>
	e_STUNT_BF, BACKFLIP_ON_BOARD_GRIP_LEFT = e_STUNT_BF, BACKFLIP_ON_BOARD_GRIP_RIGHT = e_STUNT_BF,
	e_STUNT_FF, FRONTFLIP_ON_BOARD_GRIP_LEFT = e_STUNT_FF, FRONTFLIP_ON_BOARD_GRIP_RIGHT = e_STUNT_FF,
	/// <summary>
	/// FULL_ROTATE_ON_AIR joins the two grip names at 2, so e_STUNT_FGB is 3 and the combined
	/// stunts below run from 3 to 10.
	/// </summary>
	e_STUNT_RT, FULL_ROTATE_ON_BOARD_GRIP_LEFT = e_STUNT_RT, FULL_ROTATE_ON_BOARD_GRIP_RIGHT = e_STUNT_RT, FULL_ROTATE_ON_AIR = e_STUNT_RT,
	e_STUNT_FGB,
	e_STUNT_FGB_FF_BF,
	e_STUNT_FGB_FF,
	e_STUNT_FGB_BF,
	e_STUNT_FGF,
	e_STUNT_FGF_FF,
	e_STUNT_FGF_FF_BF,
	e_STUNT_FGF_BF
}

public enum e_CHAR_ANIMATION_STATE
{
	IDLE, e_CHAR_ANIM_MALE_CONFIDENT_IDLE = IDLE,
	SKATE, e_CHAR_ANIM_FORWARD = SKATE,
	GRAB_LEFT,
	GRAB_RIGHT,
	JUMP_TIME,
	JUMP,
	LEVEL_FAILED, e_CHAR_ANIM_DIE = LEVEL_FAILED,
	RAMP_HIT,
	PUSH
}

public enum eBUTTON_CALL_STATE
{
	None,
	ShowFullScreenAds, ShowPopUpAds,
	MoreGames, ShareIt, FBShare, FBLike, FeedBack, Rateit, Exit,
	SignIn, FirstTimeSignIn, ShowLeaderboard, ShowAchievement, SubmitScore, ShowGPlus, HideGPlus,
	VideoAds,
	/// <summary>
	/// InAppPurchaseManager.GetSkuIndex subtracts MiniPack (18) from these, so they must stay
	/// contiguous and in the order of allSkus: UnlockAllLevels (25) gives index 7, the index that
	/// purchase code treats as unlocking all levels.
	/// </summary>
	MiniPack, BoosterPack, SuperPack, ProPack, MegaPack, UltraPack, RemoveAds, UnlockAllLevels
}

public enum eADS_STATE { None, Menu, GamePlay, LevelComplete, LevelFailed, StartAdLoading }

public enum eACHIEVEMENTS_STATE
{
	None, Achievement1, Achievement2, Achievement3, Achievement4, Achievement5,
	Achievement6, Achievement7, Achievement8, Achievement9, Achievement10
}

public enum e_PARTICLE_TAG { PARTICLE_COINOGETS }
#endregion

/// <summary>
/// Game-wide state and the PlayerPrefs keys. Names starting _i, _s or _rate that hold a string are
/// keys, not values.
/// </summary>
public static class GlobalVariables
{
	#region States
	public static eGAMESTATE mGameState = eGAMESTATE.IDLE;
	public static e_MENU_STATE mMenuState = e_MENU_STATE.NONE;
	public static e_SCENE_STATE mCurrentScene = e_SCENE_STATE.EXIT;
	public static e_LevelType mLevelType = e_LevelType.e_LEVEL_PASSTHROUGH;
	public static e_CHAR_ANIMATION_STATE mCharAnimation = e_CHAR_ANIMATION_STATE.IDLE;
	#endregion

	#region PlayerPrefs keys
	public const string _iTotalCoins = "TotalCoins";
	public const string _iUnlockedLevel = MyGamePrefs.Unlckd_Levels;
	public const string _sSoundStatus = "SoundStatus";
	public const string _sSelectedDressInOrder = "SelectedDressInOrder";
	public const string _dailyBonusStrin = "DailyBonusDate";
	public const string _dailyBonusDaysCount = "DailyBonusDaysCount";
	public const string _dailyBonusClaimed = "DailyBonusClaimed";
	public const string _rateMenuCount = "RateMenuCount";
	public const string _rateStatus = MyGamePrefs.Is_Rated;
	public const string _rateLater = "RateLater";
	#endregion

	#region Levels
	public const int _iTotalLevel = 20;
	public static int _iSelectedLevel = 1;
	public static string _SceneToLoad = string.Empty;
	public static int _iPreviousFailedLevel;
	public static int _iSkipLevelCount;
	public const int _iCoinsRequiredForSkip = 500;
	public const int _iShareLvl_1 = 2;
	public const int _iShareLvl_2 = 6;
	public const int _iShareLvl_3 = 10;
	public const int _iShareLvl_4 = 14;
	#endregion

	#region Current level
	public static int _iTimeForLevel;
	public static int _iPointsToScoreForLvl;
	public static int _iPassThroughPoints;
	public static int _iCollectabeCount;
	public static int _icurrentLevelScore;
	public static int _iCurrentStuntScore;
	public static int _iCurrentTimeBonusScore;
	public static int _iTotalScoreInLevel;
	public static int _iCoinMultiplierVal = 1;
	public static int _iBackRotationCount;
	public static int _iFrontFlipCount;
	public static int _iRotationCount;
	#endregion

	#region Skater
	public static bool mb_isGrounded = true;
	public static bool mb_isGrabLeft;
	public static bool mb_isGrabRight;
	public static bool mb_IsFlipInProgress;
	public static bool mb_IsRotatinInProgress;
	public static bool mb_isStuntScoreAdded;
	#endregion

	#region Menu
	public const string _backButtonString = "Escape";
	public static bool isDailyBonusAvaliable;
	/// <summary>
	/// The day values rise by 50 a day: day n holds 50 × n, from 50 on day 1 to 300 on day 6.
	/// </summary>
	public const int _iDay1Bouns = 50;
	public const int _iDay2Bouns = 100;
	public const int _iDay3Bouns = 150;
	public const int _iDay4Bouns = 200;
	public const int _iDay5Bouns = 250;
	public const int _iDay6Bouns = 300;
	/// <summary>
	/// InAppPurchaseManager.allCoins lists these six in order as the coins of MiniPack through
	/// UltraPack, so changing one changes what that pack grants.
	/// </summary>
	public const int _iShop1 = 1000;
	public const int _iShop2 = 2500;
	public const int _iShop3 = 5000;
	public const int _iShop4 = 10000;
	public const int _iShop5 = 25000;
	public const int _iShop6 = 50000;
	#endregion
}
