// Stand-in for the Google +1 buttons plug-in (social buttons): shows or hides the buttons and
// logs it.
using UnityEngine;

public class PlusButtonsAPIExample : MonoBehaviour
{
	public static PlusButtonsAPIExample mee;

	void Awake()
	{
		mee = this;
	}

	public void ShoweButtons()
	{
		Debug.Log("[plus] buttons shown");
	}

	public void HideButtons()
	{
		Debug.Log("[plus] buttons hidden");
	}
}
