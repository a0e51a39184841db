using System;
using UnityEngine;

/// <summary>
/// The one door from the game to the outside services (ads, sign-in, billing, sharing, store page).
/// Scripts call OnExternalCallFromGame with a request; purchases and reward videos answer later
/// through OnReturn, which hands the answer to the callback remembered with the request.
/// Kept across scenes so an answer that arrives after a scene change still finds it.
/// </summary>
public class ExternalInterfaceHandler : MonoBehaviour
{
	public static ExternalInterfaceHandler Instance;

	/// <summary>
	/// The game's page on the store, opened by the Rateit request.
	/// </summary>
	public const string _sStorePageURL = "https://play.google.com/store/apps/details?id=com.example.skategame";

	#region Pending call
	eBUTTON_CALL_STATE mPendingState = eBUTTON_CALL_STATE.None;
	Action<eBUTTON_CALL_STATE, string> mPendingCallback;
	#endregion

	#region Unity lifecycle
	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}
	#endregion

	#region Calls from the game
	/// <summary>
	/// Sends a request on to the service that handles it. A purchase or a reward video remembers
	/// its state and callback before it is sent, since the answer may come back at once.
	/// </summary>
	public void OnExternalCallFromGame(eBUTTON_CALL_STATE state, string value, Action<eBUTTON_CALL_STATE, string> callback, eACHIEVEMENTS_STATE achievement = eACHIEVEMENTS_STATE.None, eADS_STATE ads = eADS_STATE.None)
	{
		switch (state)
		{
		case eBUTTON_CALL_STATE.ShowFullScreenAds:
			ShowFullScreenAds(ads);
			break;
		case eBUTTON_CALL_STATE.ShowPopUpAds:
			AdsManager.myScript.IngameAd(GlobalVariables._iSelectedLevel);
			break;
		case eBUTTON_CALL_STATE.MoreGames:
			BtnAct_AdsRelated.myScript.Call_MoreGames();
			break;
		case eBUTTON_CALL_STATE.ShareIt:
			BtnAct_AdsRelated.myScript.Call_Share();
			break;
		case eBUTTON_CALL_STATE.FBShare:
			BtnAct_AdsRelated.myScript.Call_FbShare();
			break;
		case eBUTTON_CALL_STATE.FBLike:
			BtnAct_AdsRelated.myScript.Call_Like();
			break;
		case eBUTTON_CALL_STATE.FeedBack:
			BtnAct_AdsRelated.myScript.Call_Feedback();
			break;
		case eBUTTON_CALL_STATE.ShowLeaderboard:
			BtnAct_AdsRelated.myScript.Call_LbShow();
			break;
		case eBUTTON_CALL_STATE.ShowAchievement:
			BtnAct_AdsRelated.myScript.Call_AchShow();
			break;
		case eBUTTON_CALL_STATE.SignIn:
			BtnAct_AdsRelated.myScript.Call_Authenticate();
			break;
		case eBUTTON_CALL_STATE.FirstTimeSignIn:
			AdsManager.myScript.GP_Authentication();
			break;
		case eBUTTON_CALL_STATE.ShowGPlus:
			AdsManager.ShowGPlusBtn();
			break;
		case eBUTTON_CALL_STATE.HideGPlus:
			AdsManager.HideGPlusBtn();
			break;
		case eBUTTON_CALL_STATE.SubmitScore:
			AdsManager.myScript.PushLeaderBoardScore(long.Parse(value));
			break;
		case eBUTTON_CALL_STATE.VideoAds:
			RememberCall(state, callback);
			BtnAct_AdsRelated.myScript.Call_RewardVideo(int.Parse(value));
			break;
		case eBUTTON_CALL_STATE.MiniPack:
		case eBUTTON_CALL_STATE.BoosterPack:
		case eBUTTON_CALL_STATE.SuperPack:
		case eBUTTON_CALL_STATE.ProPack:
		case eBUTTON_CALL_STATE.MegaPack:
		case eBUTTON_CALL_STATE.UltraPack:
		case eBUTTON_CALL_STATE.RemoveAds:
		case eBUTTON_CALL_STATE.UnlockAllLevels:
			RememberCall(state, callback);
			BtnAct_AdsRelated.myScript.Puchase_Check(InAppPurchaseManager.GetSkuIndex(state));
			break;
		case eBUTTON_CALL_STATE.Rateit:
			Application.OpenURL(_sStorePageURL);
			PlayerPrefs.SetInt(MyGamePrefs.Is_Rated, 1);
			break;
		case eBUTTON_CALL_STATE.Exit:
			Application.Quit();
			break;
		}
	}

	/// <summary>
	/// Full screen ads by the page asking; StartAdLoading needs nothing here.
	/// </summary>
	void ShowFullScreenAds(eADS_STATE ads)
	{
		int _iLevel = GlobalVariables._iSelectedLevel;
		switch (ads)
		{
		case eADS_STATE.Menu:
			AdsManager.myScript.MenuAd(_iLevel);
			break;
		case eADS_STATE.GamePlay:
			AdsManager.myScript.IngameAd(_iLevel);
			break;
		case eADS_STATE.LevelComplete:
			AdsManager.myScript.LevelCompAd(_iLevel);
			break;
		case eADS_STATE.LevelFailed:
			AdsManager.myScript.LevelFailAd(_iLevel);
			break;
		}
	}

	void RememberCall(eBUTTON_CALL_STATE state, Action<eBUTTON_CALL_STATE, string> callback)
	{
		mPendingState = state;
		mPendingCallback = callback;
	}

	public void OnRate1()
	{
		NativePopUp.myScript.Show_Rate1();
	}

	public void OnShare()
	{
		NativePopUp.myScript.Show_Share();
	}

	/// <summary>
	/// Price text of product i, in the order of InAppPurchaseManager.allSkus.
	/// </summary>
	public string getStringForBuyButtons(int i)
	{
		return InAppPurchaseManager.allPrices[i];
	}
	#endregion

	#region Answers from outside
	/// <summary>
	/// Hands the answer to the remembered callback once, then forgets it.
	/// </summary>
	public void OnReturn(string s)
	{
		Action<eBUTTON_CALL_STATE, string> _callback = mPendingCallback;
		mPendingCallback = null;
		if (_callback != null)
		{
			_callback(mPendingState, s);
		}
	}

	/// <summary>
	/// Drops the remembered call without answering it.
	/// </summary>
	public void ForgetCall()
	{
		mPendingCallback = null;
	}
	#endregion
}
