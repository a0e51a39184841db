// Stand-in for the publisher's ad and config plug-in: gameConfigs shows each page's interstitial
// ad, the native share sheet and the feedback mail; GameConfigs2015 follows the sign-in service,
// shows achievements or the leaderboard once a sign-in succeeds, opens the publisher's page and
// lists the levels that prompt a rating or a share.
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class gameConfigs : MonoBehaviour
{
	public static gameConfigs mee;

	public const string MENU_page = "menu";
	public const string INGAME_page = "ingame";
	public const string LEVELCOMPLETE_page = "levelcomplete";
	public const string LEVELFAIL_page = "levelfail";

	public static float LcAdDelay = 1f;
	public static float LfAdDelay = 1f;

	public string gameName = "Skate Game";
	public string shareIconLink = "https://www.example.com/skategame/icon.png";

	const string FeedbackAddress = "support@example.com";

	void Awake()
	{
		mee = this;
	}

	/// <summary>
	/// Shows the interstitial ad for this page.
	/// </summary>
	public void runActions(string page, int level)
	{
		Debug.Log("[ads] interstitial " + page + " level " + level);
	}

	public void ShareNativePopup(string link, string title, string text)
	{
		Debug.Log("[share] " + title + ": " + text + " " + link);
	}

	/// <summary>
	/// Opens a mail to the publisher's support address.
	/// </summary>
	public void sendGmailFeebBack(string subject, string body)
	{
		string url = "mailto:" + FeedbackAddress + "?subject=" + Uri.EscapeDataString(subject);
		if (!string.IsNullOrEmpty(body))
		{
			url += "&body=" + Uri.EscapeDataString(body);
		}
		Application.OpenURL(url);
	}
}

public class GameConfigs2015 : MonoBehaviour
{
	const string PublisherPage = "https://play.google.com/store/apps/developer?id=Example+Studio+Games";

	public static bool CSignIn
	{
		get { return PlayGameServices.isSignedIn(); }
	}

	public static bool ShowAchievementsOnSignIn;
	public static bool ShowLeaderBoardsOnSignIn;

	public static List<int> RateLevels_ex = new List<int> { 3, 8, 15 };
	public static List<int> ShareLevels_ex = new List<int> { 2, 6, 10, 14 };

	void OnEnable()
	{
		GPGManager.authenticationSucceededEvent += OnAuthenticationSucceeded;
	}

	void OnDisable()
	{
		GPGManager.authenticationSucceededEvent -= OnAuthenticationSucceeded;
	}

	/// <summary>
	/// Shows what the player asked for before signing in, once.
	/// </summary>
	void OnAuthenticationSucceeded(string playerName)
	{
		if (ShowAchievementsOnSignIn)
		{
			ShowAchievementsOnSignIn = false;
			PlayGameServices.showAchievements();
		}
		else if (ShowLeaderBoardsOnSignIn)
		{
			ShowLeaderBoardsOnSignIn = false;
			PlayGameServices.showLeaderboard(GSConfig.LeaderBoardID);
		}
	}

	public static void moreGames()
	{
		Application.OpenURL(PublisherPage);
	}
}
