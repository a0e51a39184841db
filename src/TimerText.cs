/*
 * Shows GlobalVariables._iTimeForLevel as minutes and seconds on this object's Text; for example
 * 125 becomes "Time : 02:05".
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerText : MonoBehaviour {
	Text _timerText;

	// Use this for initialization
	void Start () {
		_timerText = this.GetComponent<Text>();
		// Writes the time once 0.15 s after start, so the label is filled before the level state
		// allows Update to refresh it.
		Invoke("UpdateTimeValue",0.15f);
	}
	
	// Update is called once per frame
	void Update () {
		// Refreshes only while the level has started, so in any other game state the label keeps
		// its last value.
		if(GlobalVariables.mGameState != eGAMESTATE.eGAMESTATE_LEVEL_STARTED)
			return;
		int minutes = Mathf.FloorToInt(GlobalVariables._iTimeForLevel / 60F);
		int seconds = GlobalVariables._iTimeForLevel % 60;
		_timerText.text = "Time : "+minutes.ToString("00") + ":" + seconds.ToString("00");
	}

	void UpdateTimeValue()
	{
		int minutes = Mathf.FloorToInt(GlobalVariables._iTimeForLevel / 60F);
		int seconds = GlobalVariables._iTimeForLevel % 60;
		_timerText.text = "Time : "+minutes.ToString("00") + ":" + seconds.ToString("00");
	}
}
