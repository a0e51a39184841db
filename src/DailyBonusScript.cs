/*
 * On each load, compares today's date with the last stored visit to decide whether the daily bonus
 * is available and to keep a consecutive-day count in PlayerPrefs.
 */
using UnityEngine;
using System;

public class DailyBonusScript : MonoBehaviour {
	
	void Awake () {
	    if(!PlayerPrefs.HasKey(GlobalVariables._dailyBonusStrin)){
			GlobalVariables.isDailyBonusAvaliable = true;
				PlayerPrefs.SetString(GlobalVariables._dailyBonusStrin, DateTime.Today.ToString());
				PlayerPrefs.SetInt(GlobalVariables._dailyBonusDaysCount, 1);
				PlayerPrefs.SetInt(GlobalVariables._dailyBonusClaimed,0);
		}else{
			DateTime now = DateTime.Today;
			DateTime dt = DateTime.Parse(PlayerPrefs.GetString(GlobalVariables._dailyBonusStrin));
			TimeSpan ts = now - dt;
			int counter= PlayerPrefs.GetInt(GlobalVariables._dailyBonusDaysCount);
			// Both dates are midnight values, so the gap is whole days; exactly one day extends
			// the streak, e.g. count 3 becomes 4.
			if(ts.TotalDays==1){
				counter++;
				GlobalVariables.isDailyBonusAvaliable = true;
				PlayerPrefs.SetInt(GlobalVariables._dailyBonusClaimed,0);
			}else{
			  // A zero or negative gap (same day or earlier clock) lets the stored claim flag
			  // decide.
			  if(ts.TotalDays<=0){
					if(PlayerPrefs.GetInt(GlobalVariables._dailyBonusClaimed) == 0 ){
						GlobalVariables.isDailyBonusAvaliable = true;
					}else{
						GlobalVariables.isDailyBonusAvaliable = false;
					}
					
			  }else{
				   // A gap over one day restarts the count at 1.
				   PlayerPrefs.SetInt(GlobalVariables._dailyBonusClaimed,0);
				   counter = 1;
				   GlobalVariables.isDailyBonusAvaliable = true;
			   }
			}
			
			PlayerPrefs.SetString(GlobalVariables._dailyBonusStrin, now.ToString());
			PlayerPrefs.SetInt(GlobalVariables._dailyBonusDaysCount,counter);
		}
	}
	
}
