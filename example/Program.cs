// The host: starts the game and runs it on typed commands, one a line (see README.md).
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
	public static void Main()
	{
		Scenes.Start();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) Command(line);
	}

	/// <summary>Runs one typed command.</summary>
	public static void Command(string line)
	{
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0])
		{
			case "click" when w.Length >= 3: Click(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); break;
			case "axis" when w.Length == 3: CrossPlatformInputManager.SetAxis(w[1], float.Parse(w[2])); break;
			case "grab" when w.Length == 2:
				GlobalVariables.mb_isGrabLeft = w[1] == "left";
				GlobalVariables.mb_isGrabRight = w[1] == "right";
				break;
			case "swipe" when w.Length == 2:
				UnityEngine.Object.FindObjectOfType<SwipeControl>()?.Swipe(int.Parse(w[1]));
				Engine.Step();	// a frame passes between a swipe and a tap
				break;
			case "wait" when w.Length == 2: Engine.Run(float.Parse(w[1])); break;
			case "show": Show(); break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	/// <summary>What the scenes' buttons call: the handlers taking the button's name, the video and support buttons,
	/// and BtnAct_AdsRelated's Call_ buttons.</summary>
	static readonly string[] buttonMethods = { "OnButtonClick", "ButtonClick", "OnShopButtonClick", "OnWatchvideo_ExtraTimeClick", "CloseVideo", "onSupportClick" };

	/// <summary>Calls a public method of the active script of that name, as a button's OnClick does. Only button
	/// methods take clicks; none does while a rewarded video covers the screen, nor a named button that is hidden or
	/// not interactable (the host's buttons are labels).</summary>
	static void Click(string script, string method, string argument)
	{
		if (!buttonMethods.Contains(method) && !(script == "BtnAct_AdsRelated" && method.StartsWith("Call_")))
		{
			Console.WriteLine(script + "." + method + " is not a button");
			return;
		}
		if (GoogleMobileAdsDemoScript.myScript && GoogleMobileAdsDemoScript.myScript.IsInvoking("OnVideoFinished"))
		{
			Console.WriteLine("a video is playing");
			return;
		}
		GameObject[] named = Engine.Objects().Where(o => o.name == argument && o.GetComponent<Text>()).ToArray();
		GameObject[] shown = named.Where(o => o.activeInHierarchy).ToArray();
		string refusal = named.Length > 0 && shown.Length == 0 ? "hidden"
			: shown.Length > 0 && shown.All(o => o.GetComponent<Button>() is Button b && !b.IsInteractable()) ? "not interactable" : null;
		if (refusal != null)
		{
			Console.WriteLine("button " + argument + " is " + refusal);
			return;
		}
		MonoBehaviour target = Engine.Objects().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>())
			.FirstOrDefault(m => m.GetType().Name == script && m.enabled);
		MethodInfo call = target?.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (argument == null ? 0 : 1));
		if (call == null)
		{
			Console.WriteLine("no active " + script + " with a public " + method);
			return;
		}
		object[] args = argument == null ? new object[0] : new[] { call.GetParameters()[0].ParameterType == typeof(int) ? int.Parse(argument) : (object)argument };
		try
		{
			if (call.Invoke(target, args) is IEnumerator routine) target.StartCoroutine(routine);
		}
		catch (TargetInvocationException e)
		{
			Console.Error.WriteLine(e.InnerException);
		}
	}

	static void Show()
	{
		Console.WriteLine("scene: " + Engine.SceneName);
		Console.WriteLine("game: " + Name(GlobalVariables.mGameState) + " menu: " + Name(GlobalVariables.mMenuState));
		Console.WriteLine("coins: " + PlayerPrefs.GetInt(GlobalVariables._iTotalCoins) + " unlocked: " + PlayerPrefs.GetInt(GlobalVariables._iUnlockedLevel) + " level: " + GlobalVariables._iSelectedLevel);
		foreach (GameObject go in Engine.Objects().Where(o => o.activeInHierarchy))
			foreach (Text t in go.GetComponents<Text>().Where(t => t.enabled))
				Console.WriteLine("text " + go.name + ": " + t.text.Replace("\n", " "));
	}

	/// <summary>The first name an enum declares for the value: the aliases come after it.</summary>
	static string Name<T>(T value) where T : Enum =>
		typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static).First(f => f.GetValue(null).Equals(value)).Name;
}
