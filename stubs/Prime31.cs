// Stand-in for the Prime31 Android plug-ins: PlayGameServices and GPGManager (the Google Play Games
// sign-in service: sign-in, leaderboard scores, achievements) and GoogleIAB and GoogleIABManager
// (the Google Play billing service, which answers unpaid unless a test has made it answer paid).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class PlayGameServices
	{
		public const string PlayerName = "Player";

		/// <summary>
		/// The best score submitted to each leaderboard.
		/// </summary>
		public static readonly Dictionary<string, long> SubmittedScores = new Dictionary<string, long>();
		public static readonly HashSet<string> UnlockedAchievements = new HashSet<string>();

		static bool signedIn;

		public static void authenticate()
		{
			signedIn = true;
			Debug.Log("[signin] authenticate: signed in");
			GPGManager.RaiseAuthenticationSucceeded(PlayerName);
		}

		public static void signOut()
		{
			signedIn = false;
			Debug.Log("[signin] signOut");
		}

		public static bool isSignedIn()
		{
			return signedIn;
		}

		public static void submitScore(string leaderboardId, long score, string tag)
		{
			long best;
			if (!SubmittedScores.TryGetValue(leaderboardId, out best) || score > best)
			{
				SubmittedScores[leaderboardId] = score;
			}
			Debug.Log("[signin] submitScore " + leaderboardId + " " + score);
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
		{
			UnlockedAchievements.Add(achievementId);
			Debug.Log("[signin] unlockAchievement " + achievementId);
		}

		public static void showAchievements()
		{
			Debug.Log("[signin] showAchievements");
		}

		public static void showLeaderboard(string leaderboardId)
		{
			Debug.Log("[signin] showLeaderboard " + leaderboardId);
		}

		/// <summary>
		/// For tests: signed out, no scores, no achievements.
		/// </summary>
		public static void Reset()
		{
			signedIn = false;
			SubmittedScores.Clear();
			UnlockedAchievements.Clear();
		}
	}

	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;

		internal static void RaiseAuthenticationSucceeded(string playerName)
		{
			Action<string> handler = authenticationSucceededEvent;
			if (handler != null)
			{
				handler(playerName);
			}
		}
	}

	public static class GoogleIAB
	{
		/// <summary>
		/// Google Play billing's general error code, given to a purchase that is not paid.
		/// </summary>
		public const int UnpaidErrorCode = 6;

		static bool testPurchasesPaid;

		public static void purchaseProduct(string sku)
		{
			if (!testPurchasesPaid)
			{
				string message = "purchase " + sku + " refused: unpaid";
				Debug.Log("[billing] " + message);
				GoogleIABManager.RaisePurchaseFailed(message, UnpaidErrorCode);
				return;
			}
			Debug.Log("[billing] purchase " + sku + " paid");
			GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase { productId = sku });
		}

		/// <summary>
		/// For tests only: makes the billing service answer paid (true) or unpaid (false).
		/// </summary>
		public static void setTestPurchasesPaid(bool paid)
		{
			testPurchasesPaid = paid;
		}
	}

	public static class GoogleIABManager
	{
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;

		internal static void RaisePurchaseSucceeded(GooglePurchase purchase)
		{
			Action<GooglePurchase> handler = purchaseSucceededEvent;
			if (handler != null)
			{
				handler(purchase);
			}
		}

		internal static void RaisePurchaseFailed(string message, int errorCode)
		{
			Action<string, int> handler = purchaseFailedEvent;
			if (handler != null)
			{
				handler(message, errorCode);
			}
		}
	}

	public class GooglePurchase
	{
		public string productId;
	}
}
