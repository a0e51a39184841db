/*
 * Grants Play Games achievements from saved progress. CheckAch_Unlock reads the unlocked-level
 * count and a per-bow flag string from PlayerPrefs, and unlocks each achievement whose condition
 * holds. Awake stores the instance in the static myScript, which AdsManager.CheckAch calls
 * through.
 */
using UnityEngine;
using Prime31;


public class AchievementUnlocker : MonoBehaviour
{
	public static AchievementUnlocker myScript;
	
	#region Unity lifecycle
	
	void Awake()
	{
		myScript = this;
	}
	
	
	void Start()
	{
		
	}
	
	void Update()
	{
		
	}
	
	#endregion
	
	
	/// <summary>
	/// Sends every earned achievement again on each call. For example, with 12 unlocked levels
	/// ACH_1 to ACH_3 are unlocked and the other level checks, up to ACH_9 at 40, fail.
	/// </summary>
	public void CheckAch_Unlock()
	{
		if(PlayerPrefs.GetInt(MyGamePrefs.Unlckd_Levels) >= 2)
			PlayGameServices.unlockAchievement(GSConfig.ACH_1, true);
		
		if(PlayerPrefs.GetInt(MyGamePrefs.Unlckd_Levels) >= 5)
			PlayGameServices.unlockAchievement(GSConfig.ACH_2, true);
		
		if(PlayerPrefs.GetInt(MyGamePrefs.Unlckd_Levels) >= 10)
			PlayGameServices.unlockAchievement(GSConfig.ACH_3, true);
		
		if(PlayerPrefs.GetInt(MyGamePrefs.Unlckd_Levels) >= 20)
			PlayGameServices.unlockAchievement(GSConfig.ACH_4, true);
		
		if(PlayerPrefs.GetInt(MyGamePrefs.Unlckd_Levels) >= 30)
			PlayGameServices.unlockAchievement(GSConfig.ACH_5, true);
		
		
		// Each character marks one bow, with '1' meaning unlocked. Index 0 is never checked, and a
		// string shorter than five characters throws before the later checks run.
		char[] unlockedItems = PlayerPrefs.GetString(MyGamePrefs.Unlckd_Bows).ToCharArray();
		
		if(unlockedItems[1] == '1')
			PlayGameServices.unlockAchievement(GSConfig.ACH_6, true);
		if(unlockedItems[2] == '1')
			PlayGameServices.unlockAchievement(GSConfig.ACH_7, true);
		if(unlockedItems[3] == '1')
			PlayGameServices.unlockAchievement(GSConfig.ACH_8, true);

		if(PlayerPrefs.GetInt(MyGamePrefs.Unlckd_Levels) >= 40)
			PlayGameServices.unlockAchievement(GSConfig.ACH_9, true);
	   if(unlockedItems[4] == '1')
			PlayGameServices.unlockAchievement(GSConfig.ACH_10, true);
		
	}

	
}
