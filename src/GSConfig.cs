/*
 * Holds static leaderboard and achievement identifiers, achievement threshold tables and a sign-in
 * flag, and on Start restores a persisted collection-count array. Start reads the int array stored
 * under "objCollectedCount"; if that array is empty, the default array is saved instead, so later
 * reads find data.
 */
using UnityEngine;
public class GSConfig : MonoBehaviour {

	private static GSConfig instance;
	
	public static string LeaderBoardID = "LEADERBOARD_ID";
	public static string ACH_1 = "ACHIEVEMENT_ID_1";
	public static string ACH_2 = "ACHIEVEMENT_ID_2";
	public static string ACH_3 = "ACHIEVEMENT_ID_3";
	public static string ACH_4 = "ACHIEVEMENT_ID_4";
	public static string ACH_5 = "ACHIEVEMENT_ID_5";
	public static string ACH_6 = "ACHIEVEMENT_ID_6";
	public static string ACH_7 = "ACHIEVEMENT_ID_7";
	public static string ACH_8 = "ACHIEVEMENT_ID_8";
	public static string ACH_9 = "ACHIEVEMENT_ID_9";
	public static string ACH_10 = "ACHIEVEMENT_ID_10";
	public static string ACH_11 = "ACHIEVEMENT_ID_11";
	public static string ACH_12 = "ACHIEVEMENT_ID_12";
	public static string ACH_13 = "ACHIEVEMENT_ID_13";
	public static string ACH_14 = "ACHIEVEMENT_ID_14";
	public static string ACH_15 = "ACHIEVEMENT_ID_15";

	/// <summary>
	/// Empty, so it lists none of the ACH_ identifiers above.
	/// </summary>
	public static string[] Ach_all = new string[]{};
	public static bool isSignG = false;
	/// <summary>
	/// Defaults to 18 zeros; after Start it holds whatever length was stored, which need not be 18.
	/// </summary>
	public static int[] objCollectList = new int[18];
	public static int[] UnlockAchievementLevel = new int[] { 5, 10, 20, 40, 50, 75, 90, 101, 125, 150 };
	public static int[] UnlockAchievementPowerups = new int[] { 50, 75, 50, 5 , 75};
	public static int[] UnlockAchievementUseBoosters = new int[] { 1, 3, 4,1,4 };

	void Awake()
	{
		instance = this;
    }

    
	void Start () 
	{
		Debug.Log ("------- GSCOnfig start::" + objCollectList.Length);
		print ("------- GSCOnfig start 11::" + objCollectList.Length);

		// A stored array of length zero is treated as no data, so the defaults overwrite it.
		if (PlayerPrefsX.GetIntArray ("objCollectedCount").Length > 0) {
			Debug.Log ("--GSConfig already have data");
			objCollectList = PlayerPrefsX.GetIntArray ("objCollectedCount");
		} else {
			Debug.Log ("--GSConfig don't have data");
			PlayerPrefsX.SetIntArray ("objCollectedCount", objCollectList);
		
		}
		print ("------- GSCOnfig start 22::" + objCollectList.Length);
	}
	
	
	void Update () 
	{
	
	}

	void OnDisable()
	{
	}

	void authenticationSucceededEvent(string param)
	{
		// The success and failure handlers keep this flag in step with the last sign-in result.
		isSignG = true;
	}
	void HandleAuthenticationFailedEvent (string param)
	{
		Debug.Log ("Sign in failed GPG");
		isSignG = false;
	}
	public static void checkResqueAndBlockersAchievements()
	{
	}
}
