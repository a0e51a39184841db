// Stand-in for the Google Mobile Ads rewarded video script: plays a video for two seconds of game
// time, then reports the reward through ExternalInterfaceHandler.Instance.OnReturn.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public static GoogleMobileAdsDemoScript myScript;

	public int SelectedRewardVideoType;

	const float VideoLength = 2f;
	int playingType;

	void Awake()
	{
		myScript = this;
	}

	public void ShowRewardBasedVideo()
	{
		playingType = SelectedRewardVideoType;
		Debug.Log("[video] rewarded video " + playingType + " playing");
		Invoke("OnVideoFinished", VideoLength);
	}

	void OnVideoFinished()
	{
		Debug.Log("[video] rewarded video " + playingType + " finished");
		if (ExternalInterfaceHandler.Instance != null)
		{
			ExternalInterfaceHandler.Instance.OnReturn("rewarded");
		}
	}
}
