/*
 * Pulses an object in one of two ways: a looping iTween scale tween towards its current local
 * scale plus a fixed offset, or blinking its Outline component every half second from Update.
 * Start only begins either mode when StartOnEnable is set, and the outline reference is only
 * looked up there, so outline blinking otherwise never runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonScalingAnimationScript : MonoBehaviour
{
	public float TimeForAnimation = 1f;
	public float scaleVal = 0.2f;
	public iTween.EaseType easeType = iTween.EaseType.linear;
	public iTween.LoopType loopType = iTween.LoopType.loop;
	public float DelayTim;

	Vector3 newScale = Vector3.one;

	public bool isTextOutlineEffect;
	Outline _outlineScript;
	float _fOutlinsScrTimer;
	float _fOutlinsScrTargtTimer = 0.5f;
	
	public bool StartOnEnable = false;

	void Start () {
		if(StartOnEnable)
		{
			if(isTextOutlineEffect)
			{
				_fOutlinsScrTimer =0f;
				_outlineScript = GetComponent<Outline>();
			}	
			else
				StartAnimation();
		}
	}

	public void StartAnimation()
	{
		// The offset is added to whatever scale the object has at call time, so a scale of 1 with
		// scaleVal 0.2 targets 1.2.
		newScale = gameObject.transform.localScale + new Vector3 (scaleVal, scaleVal, scaleVal);
		iTween.ScaleTo (this.gameObject, iTween.Hash ("scale", newScale, "time", TimeForAnimation,"delay",DelayTim, "easetype", easeType, "looptype", loopType, "islocal",true));
	}

	public void Update()
	{
		if(isTextOutlineEffect)
		{
			if(_outlineScript!=null)
			{
				_fOutlinsScrTimer+=Time.deltaTime;
				if(_fOutlinsScrTimer >= _fOutlinsScrTargtTimer)
				{
					_fOutlinsScrTimer =0f;
					_outlineScript.enabled = !_outlineScript.enabled;
				}
			}
		}
	}

}
