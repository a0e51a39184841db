/*
 * Button handlers that forward UI taps to sign-in, sharing, feedback, achievements, leaderboards,
 * promo, purchases, Facebook login and rewarded video, mostly through other classes' singletons.
 * Awake stores the instance in myScript.
 */
using UnityEngine;
using Prime31;

public class BtnAct_AdsRelated : MonoBehaviour
{
	public static BtnAct_AdsRelated myScript;
	
	#region Unity lifecycle
	
	void Awake()
	{
		myScript = this;
	}

	#endregion

	
	
	#region UI Button Callbacks
	
	/// <summary>
	/// Works as a toggle: a signed-in player is signed out and the flag is cleared; otherwise the
	/// flag is set and authentication starts.
	/// </summary>
	public void Call_Authenticate()
	{
		if(PlayGameServices.isSignedIn())
		{
			GameConfigs2015.ShowAchievementsOnSignIn = false;
			PlayGameServices.signOut();
			
		}
		else
		{
			GameConfigs2015.ShowAchievementsOnSignIn = true;
			PlayGameServices.authenticate();
		}
	
	}
	
	public void Call_Share()
	{
		gameConfigs.mee.ShareNativePopup(gameConfigs.mee.shareIconLink, gameConfigs.mee.gameName, "Experience the thrilling stunts on the Ice.");
	}
	
	public void Call_MoreGames()
	{
		GameConfigs2015.moreGames ();
		print ("MG Here");
	}
	
	public void Call_Like()
	{
		Application.OpenURL("https://www.facebook.com/examplestudiogames/");
		print ("Like Here");
	}
	
	public void Call_FbShare()
	{
		gameConfigs.mee.ShareNativePopup(gameConfigs.mee.shareIconLink, gameConfigs.mee.gameName, "Experience the thrilling stunts on the Ice.");
		print ("Fb Share Here");
	}

	public void Call_Feedback()
	{
		gameConfigs.mee.sendGmailFeebBack("Feedback Skate Skate 3D Game.","");
		print ("Feed Back Here");
	}


	public void Call_AchShow()
	{
	 
		AdsManager.ShowAchievements ();
	
	}
	
	public void Call_LbShow()
	{

		AdsManager.ShowLeaderBoard ();
		
		
	}
	
	public void Call_Promo()
	{
		AdsManager.myScript.ShowPromoPopup ("Enter Promo Code to get Coins, worth $5.99");
	}
	public void Puchase_Check(int Count)
	{
		// Count indexes InAppPurchaseManager.allSkus directly, so it must be a valid position in
		// that collection.
		GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[Count]);
	}
	
	
	public  void Call_FBWithOutId ()
	{
		FB.Login("public_profile,email",null);
	}

	public void Call_RewardVideo(int rewardType)
	{
		// The type is stored before ShowRewardBasedVideo so that the video code can see which
		// reward this request is for.
		GoogleMobileAdsDemoScript.myScript.SelectedRewardVideoType = rewardType;
		GoogleMobileAdsDemoScript.myScript.ShowRewardBasedVideo ();
	}

	#endregion
}
