// Stand-in for the Google +1 buttons plug-in (social buttons): shows or hides the buttons and
// logs it.
using UnityEngine;

public class PlusButtonsAPIExample : MonoBehaviour
{
	public static PlusButtonsAPIExample mee;

	public bool isShowing;

	void Awake()
	{
		mee = this;
	}

	public void ShoweButtons()
	{
		isShowing = true;
		Debug.Log("[plus] buttons shown");
	}

	public void HideButtons()
	{
		isShowing = false;
		Debug.Log("[plus] buttons hidden");
	}
}
