/*
 * Plays the opening and closing animation of a pop-up panel with iTween and, for a level-complete
 * panel, picks star sprites from the time bonus. OnEntryAnimation and OnExitAnimation are
 * coroutines that set the global game state to NONE while they run and to the given next state at
 * the end, so input gated on that state waits for the tween. OnEnable records the title's resting
 * position once; both coroutines move the title between it and a point 300 units higher, and
 * OnChnageVal is the iTween update callback that fades the backdrop image's alpha.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PopUpEffects : MonoBehaviour {
   
	public Image _BG;
	public Image _Title;
	public Image _TransparentImg;
	public GameObject[] _PopUpAnimation;
	public bool isLevelComplete = false;
	public Sprite _OldStar;
	public Sprite _NewStar;
	Vector3 _titleStartPos;
	Vector3 _titleOriginalPos;
	Color _col;
	int _StarVisibleCount = 0;
	// Use this for initialization
	void Start () 
	{

	}
	
	void OnEnable () 
	{
		// Vector3.zero marks the positions as not yet captured, so they and the backdrop colour
		// are read only on the first enable.
		if(_titleStartPos == Vector3.zero)
		{
			_titleOriginalPos = _Title.transform.localPosition;
			_titleStartPos = _titleOriginalPos+new Vector3(0,300,0);


			_col = _TransparentImg.color;
		}
		
	}
	
	public IEnumerator OnEntryAnimation(eGAMESTATE nextState, float delayTime = 0.01f)
	{
		GlobalVariables.mGameState = eGAMESTATE.eGAMESTATE_NONE;
		for(int i = 0; i < _PopUpAnimation.Length; i++)
		{
			GameObject _obj = _PopUpAnimation[i];
			_obj.transform.localScale = Vector3.zero;
		}
		_BG.transform.localScale = Vector3.zero;


		if(isLevelComplete)
		{
			int timerScore = GlobalVariables._iCurrentTimeBonusScore;
			
			_StarVisibleCount = 0;
			
			// Only the exact bonus values 500, 250 and 150 map to three, two and one stars; any
			// other value leaves zero stars.
			if(timerScore == 500)
			{
				_StarVisibleCount = 3;
			}
			else if(timerScore == 250)
			{
				_StarVisibleCount = 2;
			}
			else if(timerScore == 150)
			{
				_StarVisibleCount = 1;
			}
			
			// Elements 5 to 7 of _PopUpAnimation are the three star slots and must carry Image
			// components; _NewStar marks an earned star and _OldStar an unearned one.
			if(_StarVisibleCount == 1)
			{
				_PopUpAnimation[5].GetComponent<Image>().sprite = _NewStar;
					_PopUpAnimation[6].GetComponent<Image>().sprite = _OldStar;
					_PopUpAnimation[7].GetComponent<Image>().sprite = _OldStar;
			}
			else if(_StarVisibleCount == 2)
			{
				_PopUpAnimation[5].GetComponent<Image>().sprite = _NewStar;
					_PopUpAnimation[6].GetComponent<Image>().sprite = _NewStar;
					_PopUpAnimation[7].GetComponent<Image>().sprite = _OldStar;
			}
			else if(_StarVisibleCount == 3)
			{
				_PopUpAnimation[5].GetComponent<Image>().sprite = _NewStar;
					_PopUpAnimation[6].GetComponent<Image>().sprite = _NewStar;
					_PopUpAnimation[7].GetComponent<Image>().sprite = _NewStar;
			}else if(_StarVisibleCount == 0)
			{
				_PopUpAnimation[5].GetComponent<Image>().sprite = _OldStar;
					_PopUpAnimation[6].GetComponent<Image>().sprite = _OldStar;
					_PopUpAnimation[7].GetComponent<Image>().sprite = _OldStar;
			}
		}



		// Fades the backdrop alpha from 0 to 0.5 over half a second by calling OnChnageVal on this
		// object each tween step.
		iTween.ValueTo(this.gameObject,iTween.Hash("from", 0,"to", 0.5f, "time", 0.5f,"easetype",iTween.EaseType.easeInOutCirc, "onupdate","OnChnageVal","onupdatetarget",gameObject));
		
		yield return new WaitForSeconds(delayTime);
		yield return new WaitForSeconds(0.1f);
		iTween.ScaleTo(_BG.gameObject,iTween.Hash("scale", Vector3.one,"time", 0.5f,"delay",0,"easetype", iTween.EaseType.easeOutBack,"islocal",true));
		yield return new WaitForSeconds(0.35f);
		iTween.MoveTo(_Title.gameObject,iTween.Hash("position", _titleOriginalPos,"time", 0.5f,"delay",0,"easetype", iTween.EaseType.easeOutBack,"islocal",true));
		yield return new WaitForSeconds(0.35f);
		
		// Each element starts its scale-up 0.1 s after the previous one, so with n elements this
		// loop takes 0.1 n seconds.
		for(int i = 0; i < _PopUpAnimation.Length; i++)
		{
			GameObject _obj = _PopUpAnimation[i];
			iTween.ScaleTo(_obj,iTween.Hash("scale", Vector3.one,"time", 0.2f,"easetype", iTween.EaseType.easeOutBack,"islocal",true));
			yield return new WaitForSeconds(0.1f);
		}
		
		yield return new WaitForSeconds(0.1f);
		GlobalVariables.mGameState = nextState;
	}


	/// <summary>
	/// Keeps the colour captured in OnEnable and replaces only its alpha, so the image's RGB stays
	/// fixed.
	/// </summary>
	public void OnChnageVal(float val)
	{
		_col.a = val;
		_TransparentImg.color = _col;
	}

	public IEnumerator OnExitAnimation(eGAMESTATE nextState)
	{
		GlobalVariables.mGameState = eGAMESTATE.eGAMESTATE_NONE;
		// Elements shrink in the reverse of their entry order.
		for(int i = _PopUpAnimation.Length-1; i >= 0; i--)
		{
			GameObject _obj = _PopUpAnimation[i];
			iTween.ScaleTo(_obj,iTween.Hash("scale", Vector3.zero,"time", 0.1f,"easetype", iTween.EaseType.easeInBack,"islocal",true));
			yield return new WaitForSeconds(0.05f);
		}
		
		
		iTween.MoveTo(_Title.gameObject,iTween.Hash("position", _titleStartPos,"time", 0.1f,"delay",0,"easetype", iTween.EaseType.easeOutBack,"islocal",true));
		yield return new WaitForSeconds(0.05f);
		iTween.ScaleTo(_BG.gameObject,iTween.Hash("scale", Vector3.zero,"time", 0.1f,"delay",0,"easetype", iTween.EaseType.easeOutBack,"islocal",true));
		yield return new WaitForSeconds(0.05f);
		iTween.ValueTo(this.gameObject,iTween.Hash("from", 0.5f,"to", 0f, "time", 0.1f,"easetype",iTween.EaseType.easeInOutCirc, "onupdate","OnChnageVal","onupdatetarget",gameObject));
		
		yield return new WaitForSeconds(0.1f);
		
		GlobalVariables.mGameState = nextState;
		// Deactivating lets OnEnable run again on the next show, but the stored positions are kept
		// because the start position is no longer zero.
		this.gameObject.SetActive(false);
	}
}
