// Stand-in for the Facebook SDK's login (social sign-in): logs the request and answers the
// callback, when there is one, with the permissions granted.
using System;
using UnityEngine;

public static class FB
{
	public static void Login(string scope, Action<string> callback)
	{
		Debug.Log("[facebook] login " + scope);
		if (callback != null)
		{
			callback("granted " + scope);
		}
	}
}
