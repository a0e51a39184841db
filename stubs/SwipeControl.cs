// Stand-in for the SwipeControl carousel asset: a page index (currentValue) in 0..maxValue that
// whole-page swipes move while the control is enabled, and smoothValue, which follows it frame by
// frame for the carousel's layout. The host hands swipes in through Swipe.
using UnityEngine;

public class SwipeControl : MonoBehaviour
{
	public bool skipAutoSetup;
	public bool clickEdgeToSwitch;
	public bool controlEnabled = true;

	public int maxValue;
	public int currentValue;
	public int startValue;

	public float partWidth;
	public float smoothValue;

	Rect mouseRect;

	void Start()
	{
		if (!skipAutoSetup)
		{
			Setup();
		}
	}

	void Update()
	{
		smoothValue = Mathf.Lerp(smoothValue, currentValue, Time.deltaTime * 10f);
		if (Mathf.Abs(smoothValue - currentValue) < 0.01f)
		{
			smoothValue = currentValue;
		}
	}

	/// <summary>
	/// The screen area that takes swipes.
	/// </summary>
	public void SetMouseRect(Rect r)
	{
		mouseRect = r;
	}

	public void Setup()
	{
		currentValue = startValue;
		smoothValue = startValue;
	}

	/// <summary>
	/// Moves by whole pages, back when negative, staying within 0..maxValue. Ignored while the
	/// control is disabled.
	/// </summary>
	public void Swipe(int pages)
	{
		if (!controlEnabled)
		{
			return;
		}
		currentValue = Mathf.Clamp(currentValue + pages, 0, maxValue);
	}
}
