/*
 * Turns an achievement value into its GSConfig identifier and unlocks it through PlayGameServices.
 * The single instance lives on an object kept across scene loads and is reached through the static
 * Instance, which the most recent Awake sets.
 */
using UnityEngine;
using Prime31;

/// <summary>
/// Unlocks the game's achievements on the sign-in service. Kept across scenes.
/// </summary>
public class AchievementHandler : MonoBehaviour
{
	public static AchievementHandler Instance;

	#region Unity lifecycle
	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}
	#endregion

	#region Achievements
	/// <summary>
	/// AchievementN unlocks GSConfig.ACH_N; None does nothing.
	/// </summary>
	public void CheckForAchievements(eACHIEVEMENTS_STATE AchievementN)
	{
		string _achID = GetAchievementID(AchievementN);
		// None, and any value without a case below, yields null, so nothing is sent.
		if (string.IsNullOrEmpty(_achID))
		{
			return;
		}
		PlayGameServices.unlockAchievement(_achID, true);
	}

	string GetAchievementID(eACHIEVEMENTS_STATE AchievementN)
	{
		switch (AchievementN)
		{
		case eACHIEVEMENTS_STATE.Achievement1: return GSConfig.ACH_1;
		case eACHIEVEMENTS_STATE.Achievement2: return GSConfig.ACH_2;
		case eACHIEVEMENTS_STATE.Achievement3: return GSConfig.ACH_3;
		case eACHIEVEMENTS_STATE.Achievement4: return GSConfig.ACH_4;
		case eACHIEVEMENTS_STATE.Achievement5: return GSConfig.ACH_5;
		case eACHIEVEMENTS_STATE.Achievement6: return GSConfig.ACH_6;
		case eACHIEVEMENTS_STATE.Achievement7: return GSConfig.ACH_7;
		case eACHIEVEMENTS_STATE.Achievement8: return GSConfig.ACH_8;
		case eACHIEVEMENTS_STATE.Achievement9: return GSConfig.ACH_9;
		case eACHIEVEMENTS_STATE.Achievement10: return GSConfig.ACH_10;
		}
		return null;
	}
	#endregion
}
