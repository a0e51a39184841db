/*
 * Shows the current level's objective. While the component is enabled it is reachable through
 * Instance. UpdateMission builds a task line from the level type and GlobalVariables targets and
 * writes it to this label and to GameManager's pause-menu text.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionsScript : MonoBehaviour {

    public Text _task;
    public static MissionsScript Instance;
	void OnEnable()
	{
		Instance = this;
	}
	void OnDisable()
	{
		// Cleared on disable, so callers must null-check Instance while the mission panel is
		// hidden.
		Instance = null;
	}
	public void UpdateMission () {
        string _message = string.Empty;
        switch (GlobalVariables.mLevelType)
        {
		case e_LevelType.TimeBasedTrackMode:
                _message = "TASK : Collect " + GlobalVariables._iPassThroughPoints + " Coins.";
                break;
		case e_LevelType.SingleLine:
                _message = "TASK : Follow directions as indicated and reach end point.";
                break;
		case e_LevelType.TimeBasedCheckPoints:
                _message = "TASK : Pass through on " + GlobalVariables._iPassThroughPoints + " flag check points within time and earn coins.";
                break;
        case e_LevelType.TimeBraisedScore:
                _message = "TASK : Score " + GlobalVariables._iPointsToScoreForLvl + "xp by performing stunts.";
                break;
        // ScoreBasedLevel, and any type not listed, leaves the message empty, which clears both
        // labels.
        case e_LevelType.ScoreBasedLevel:
                break;
        default:
                break;
        }

        _task.text = _message;
        // Needs GameManager.Instance to exist when this runs.
        GameManager.Instance._pauseMissionText.text = _message;
	}

}
