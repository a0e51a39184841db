/*
 * Lays out a row of level sprites as a swipeable carousel. Start configures the SwipeControl so
 * its value range spans the obj array, and Update repositions every object each frame from the
 * control's smoothValue, lifting and bringing forward the ones nearest that value. Sprites at or
 * beyond the unlocked-level count stored in PlayerPrefs are drawn at half opacity.
 */
using UnityEngine;


public class Example3DObjectCharacter : MonoBehaviour
{
	public static Example3DObjectCharacter mee;
    public SwipeControl swipeCtrl;

	public Transform[] obj = new Transform[0];
    public float minXPos;
	public float maxXPos = 115;

    private float swipeSmoothFactor = 1.0f;
    private float xDist;

	[SerializeField]
	private GameObject CameraObj;
	private float xPos;
	private float zPos;
	private float yPos;

	void Start ()
	{
		mee = this;
        xDist = maxXPos - minXPos;

        if (!swipeCtrl)
        {
            swipeCtrl = GetComponent<SwipeControl>();
        }

        swipeCtrl.skipAutoSetup = false;
        swipeCtrl.clickEdgeToSwitch = false;

        swipeCtrl.SetMouseRect(new Rect(0, 0, Screen.width, Screen.height));

        // With 5 objects maxValue is 4, so swipeSmoothFactor below is 0.25 and each index step
        // moves an object by a quarter of xDist.
        swipeCtrl.maxValue = (obj.Length - 1);
        swipeCtrl.currentValue = (obj.Length - 1);
		swipeCtrl.startValue = (GlobalVariables._iSelectedLevel-1);
		swipeCtrl.partWidth = Screen.width / swipeCtrl.maxValue;

        swipeCtrl.Setup();

        swipeSmoothFactor = 1.0f / swipeCtrl.maxValue;

		SetOpacityBasedOnEnabledLevels();
	}
	public void SetOpacityBasedOnEnabledLevels()
	{
		int _EnabledLevelsCount = PlayerPrefs.GetInt(GlobalVariables._iUnlockedLevel);
		// An unset or non-positive count is stored back as 1, so the first level always appears
		// unlocked.
		if(_EnabledLevelsCount <= 0)
		{
			_EnabledLevelsCount = 1;
			PlayerPrefs.SetInt(GlobalVariables._iUnlockedLevel,_EnabledLevelsCount);
		}
		for (int i = 0; i < obj.Length; i++)
		{
			SpriteRenderer levelSprite = obj[i].gameObject.GetComponent<SpriteRenderer>();
			if(i < _EnabledLevelsCount)
				levelSprite.color = new Color(1,1,1);
			else
				levelSprite.color = new Color(1,1,1,0.5f);
		}

	}


	void InvokeAfterSomeDelay()
	{
		swipeCtrl.currentValue = 0;
	}

    void Update()
    {
        for (int i = 0; i < obj.Length; i++)
        {
            // Example: minXPos 0, maxXPos 115 and 5 objects give a step of 28.75; at smoothValue
            // 2, object 2 sits at x 0 and object 3 at 28.75 (each minus 1 below), so the current
            // value is placed at minXPos.
            xPos = (minXPos + (i * (xDist * swipeSmoothFactor))) - (swipeCtrl.smoothValue * swipeSmoothFactor * xDist);
            // Height falls linearly with distance from smoothValue, from 0.4 at the current item
            // to -0.4 at two or more items away.
            yPos = 0.4f * (1 - Mathf.Clamp(Mathf.Abs(i - swipeCtrl.smoothValue), 0.0f, 2.0f));
			// z runs from 0.55 at the current item down to 0.53 at four or more items away.
			zPos = 0.005f * (110 - Mathf.Clamp(Mathf.Abs(i - swipeCtrl.smoothValue), 0.0f, 4.0f));
			obj[i].localPosition = new Vector3(xPos-1, yPos, zPos);
        }
    }
}
