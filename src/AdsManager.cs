/*
 * Persistent singleton that routes game events to ads, Google Play Games and native popups. Ad
 * requests run only on Android and pass a page constant plus the level to
 * gameConfigs.mee.runActions. Level-complete and level-fail ads are deferred by Invoke and read
 * their level back from lastAdLevel. Play Games calls check sign-in first; when the player is
 * signed out, they set a GameConfigs2015 flag before authenticating. Rate and share prompts are
 * scheduled for configured levels and check their PlayerPrefs keys again when they fire.
 */
using UnityEngine;
using Prime31;

public class AdsManager : MonoBehaviour
{
	public static AdsManager myScript;

    #region Unity lifecycle

    /// <summary>
    /// Level of the most recent ad request. The delayed callbacks read it when they fire, so a
    /// second request made before then replaces the level they report.
    /// </summary>
    int lastAdLevel = 0;

    void Awake()
    {
        myScript = this;
        // Keeps this object alive across scene loads, so myScript stays usable after the first
        // scene.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
	{

	}

	void Update()
	{

	}
    #endregion

    #region Publishers:Adtiming

	public void Call_MenuAdStuff(int CurrentLevel)
	{
	}

	/// <summary>
	/// Shows The Menu Ad.
	/// </summary>
	/// <param name="CurrentLevel">Current level#.</param>
    public void MenuAd(int CurrentLevel)
    {
		if(Application.platform == RuntimePlatform.Android)
        {
			lastAdLevel = CurrentLevel;
			if (gameConfigs.mee)
            {
				gameConfigs.mee.runActions(gameConfigs.MENU_page, CurrentLevel);
            }
        }
    }
    public void IngameAd(int CurrentLevel)
    {
		if(Application.platform == RuntimePlatform.Android)
        {
			lastAdLevel = CurrentLevel;
			if (gameConfigs.mee)
            {
				gameConfigs.mee.runActions(gameConfigs.INGAME_page, CurrentLevel);
            }
        }
    }
    public void LevelCompAd(int CurrentLevel)
    {
		if(Application.platform == RuntimePlatform.Android)
        {
			lastAdLevel = CurrentLevel;
			// Invoke finds the method by name, so renaming LC_WITH_DELAY stops the delayed ad from
			// running. The delay is gameConfigs.LcAdDelay seconds.
			Invoke("LC_WITH_DELAY", gameConfigs.LcAdDelay);
        }
    }
    public void LevelFailAd(int CurrentLevel)
    {
		if(Application.platform == RuntimePlatform.Android)
        {
			lastAdLevel = CurrentLevel;
			Invoke("LF_WITH_DELAY", gameConfigs.LfAdDelay);
        }
    }
    public void LC_WITH_DELAY()
    {
    
		if (gameConfigs.mee)
            {
			gameConfigs.mee.runActions(gameConfigs.LEVELCOMPLETE_page, lastAdLevel);
            }
    
    }
    public void LF_WITH_DELAY()
    {
       
		if (gameConfigs.mee)
            {
			gameConfigs.mee.runActions(gameConfigs.LEVELFAIL_page, lastAdLevel);
            }
       
    }
    #endregion

	#region GooglePlayGamesCalls
	public void PushLeaderBoardScore(long score)
	{
			Prime31.PlayGameServices.submitScore (GSConfig.LeaderBoardID, score, "");
	}

	public void Call_GPAuthenticate()
	{
		// A signed-in player skips authentication and the flag is cleared. Otherwise the flag is
		// set before authenticate, which records the pending achievements request.
		if (PlayGameServices.isSignedIn()) {
			GameConfigs2015.ShowAchievementsOnSignIn = false;
		} else {
			GameConfigs2015.ShowAchievementsOnSignIn = true;
			PlayGameServices.authenticate ();
		}
	}

	public void GP_Authentication()
	{
		// Authenticates only on the first run. The key is written right after the call, so later
		// launches skip this even if that sign-in did not succeed.
		if (!PlayerPrefs.HasKey ("PlayingForFirstTime")) {
			PlayGameServices.authenticate ();
			PlayerPrefs.SetInt ("PlayingForFirstTime", 1);
		}
		
	}
	/// <summary>
	/// Static, so button code can call it without the instance. It follows the same flag rule as
	/// Call_GPAuthenticate and calls showAchievements only when the player is already signed in.
	/// </summary>
	public static void ShowAchievements()
	{
		if (PlayGameServices.isSignedIn()) {
			GameConfigs2015.ShowAchievementsOnSignIn = false;
			PlayGameServices.showAchievements();
		} else {
			GameConfigs2015.ShowAchievementsOnSignIn = true;
			PlayGameServices.authenticate ();
		}
		
	}
	public static void ShowLeaderBoard()
	{
		if (PlayGameServices.isSignedIn()) {
			GameConfigs2015.ShowLeaderBoardsOnSignIn = false;
			PlayGameServices.showLeaderboard(GSConfig.LeaderBoardID);
		} else {
			GameConfigs2015.ShowLeaderBoardsOnSignIn = true;
			PlayGameServices.authenticate ();
		}
		
	}

	#endregion

    #region PlusButton
	public static void ShowGPlusBtn()
	{
		PlusButtonsAPIExample.mee.ShoweButtons ();
	}

	public static void HideGPlusBtn()
	{
		PlusButtonsAPIExample.mee.HideButtons ();
	}
    #endregion

#region InAppPurchase
	public void InAppPacks_Succes(int CoinsCount)
	{
		ExternalInterfaceHandler.Instance.OnReturn ("");
	}
#endregion

	public void UnlockAll_Levels()
	{
	
		    ExternalInterfaceHandler.Instance.OnReturn ("");
	  
	}

	public void UnlockAll_Guns()
	{
	
		    ExternalInterfaceHandler.Instance.OnReturn ("");
	   
	}

	public void UnlockAll_GunsnLevels()
	{
	
		    ExternalInterfaceHandler.Instance.OnReturn ("");
	   
	}

	public void CheckAch()
	{
		AchievementUnlocker.myScript.CheckAch_Unlock ();
	}

	public void Push_LB(int Value)
	{
			// Value widens implicitly to long for submitScore, the same call PushLeaderBoardScore
			// makes.
			Prime31.PlayGameServices.submitScore(GSConfig.LeaderBoardID,Value, "");
	   print ("Score Push Here");
	}

	public void CheckRate(int CurrentLevel,float Delay)
	{
		// Once Is_Rated exists, nothing happens. Otherwise each matching entry in RateLevels_ex
		// schedules its own Invoke, so a level listed twice schedules the prompt twice.
		if (!PlayerPrefs.HasKey (MyGamePrefs.Is_Rated)) {
			for (int i = 0; i < GameConfigs2015.RateLevels_ex.Count; i++) {
				if (GameConfigs2015.RateLevels_ex[i] == CurrentLevel) {
					Invoke ("CallRateAfterDelay",Delay);
				}
			}
		}
	}

	public void CheckShare(int CurrentLevel,float Delay)
	{
		if (!PlayerPrefs.HasKey (MyGamePrefs.Is_Shared)) {
			for (int i = 0; i < GameConfigs2015.ShareLevels_ex.Count; i++) {
				if (GameConfigs2015.ShareLevels_ex[i] == CurrentLevel) {
					Invoke ("CallShareAfterDelay",Delay);
				}
			}
		}
	}

	void CallRateAfterDelay()
	{
		// Checked again because the key may have been set during the delay.
		if (!PlayerPrefs.HasKey (MyGamePrefs.Is_Rated)) {
			NativePopUp.myScript.Show_Rate1 ();
		}
	}

	void CallShareAfterDelay()
	{
		if (!PlayerPrefs.HasKey (MyGamePrefs.Is_Shared)) {
			NativePopUp.myScript.Show_Share ();
		}
	}

	public void ShowPromoPopup(string Description)
	{
		Debug.Log ("Showing Rate popup");
		// The using block disposes the Java class reference once the static call returns.
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.bribevia.moregames.webViewClass"))
		{
			jc.CallStatic ("showPromo", "" + gameConfigs.mee.gameName, "GameConfigs2015", "OnPromoCodeCallFromNative", Description);
			
		}
	}

	public void ShowToast(string message)
	{
		Debug.Log ("Showing Rate popup");
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.bribevia.moregames.webViewClass"))
		{
			jc.CallStatic ("showToastMessage", message);

		}
	}
}
