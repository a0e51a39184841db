// Stand-in for the native Android dialogs plug-in: the rate and share dialogs, logged as shown.
using UnityEngine;

public class NativePopUp : MonoBehaviour
{
	public static NativePopUp myScript;

	void Awake()
	{
		myScript = this;
	}

	public void Show_Rate1()
	{
		Debug.Log("[dialog] rate");
	}

	public void Show_Share()
	{
		Debug.Log("[dialog] share");
	}
}
