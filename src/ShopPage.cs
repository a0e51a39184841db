/*
 * Drives the in-app shop panel: Start fills coin-amount and price labels, the entry and exit
 * coroutines tween the panel in and out with iTween, and button clicks are forwarded to
 * ExternalInterfaceHandler with OnShopSuccess as the callback. OnShopSuccess applies the purchase
 * to PlayerPrefs (coins, unlocked levels or the ad flag) and then tells the current scene's
 * handler to refresh and go back. The menu state is NONE while the panel animates and becomes SHOP
 * only when the entry finishes, which OnShopButtonClick checks before acting. Title positions and
 * the backdrop colour are captured once in OnEnable and reused by both animations.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ShopPage : MonoBehaviour {

	public GameObject _TransparentBG;
	public GameObject _BG;
	public GameObject _Title;
	public GameObject[] _popUpEffects;
	public Text[] _DisplayCoinCountText;
	public Text[] _DisplayCost;
	public GameObject _UnlockLevelsBtn;
	public GameObject _RemoveAdsBtn;
	Vector3 _titleStartPos;
	Vector3 _titleOriginalPos;
	Color _col;
	// Use this for initialization
	void Start () 
	{
		SetCoinCountText();
		SetCost();
	}

	void SetCoinCountText()
	{
		// The five labels show the pack sizes _iShop1 to _iShop5 in order, so
		// _DisplayCoinCountText needs at least five entries.
		_DisplayCoinCountText[0].text = GlobalVariables._iShop1.ToString();
		_DisplayCoinCountText[1].text = GlobalVariables._iShop2.ToString();
		_DisplayCoinCountText[2].text = GlobalVariables._iShop3.ToString();
		_DisplayCoinCountText[3].text = GlobalVariables._iShop4.ToString();
		_DisplayCoinCountText[4].text = GlobalVariables._iShop5.ToString();
	}

	void SetCost()
	{
		Debug.Log("SETTTT COST");
		// Price indexes do not follow label order: label 0 gets index 6 and labels 1 to 5 get
		// indexes 0 to 4, so _DisplayCost needs six entries.
		_DisplayCost[0].text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(6);
		_DisplayCost[1].text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(0);
		_DisplayCost[2].text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(1);
		_DisplayCost[3].text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(2);
		_DisplayCost[4].text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(3);
		_DisplayCost[5].text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(4);
	}
	void OnEnable () 
	{
		if(_titleStartPos == Vector3.zero)
		{
			_titleOriginalPos = _Title.transform.localPosition;
			_titleStartPos = _titleOriginalPos+new Vector3(0,300,0);
			
			
			_col = _TransparentBG.GetComponent<Image>().color;
		}

	}
	
	public IEnumerator OnEntryAnimation()
	{
		// Hides the unlock-all button once the stored unlocked count reaches the total level
		// count.
		if(PlayerPrefs.GetInt(GlobalVariables._iUnlockedLevel) >= GlobalVariables._iTotalLevel)
		{
			_UnlockLevelsBtn.SetActive(false);
		}
		GlobalVariables.mMenuState = e_MENU_STATE.e_MENU_STATE_NONE;
		for(int i = 0; i < _popUpEffects.Length; i++)
		{
			GameObject _obj = _popUpEffects[i];
			_obj.transform.localScale = Vector3.zero;
		}
		
		
		iTween.ValueTo(this.gameObject,iTween.Hash("from", 0,"to", 0.5f, "time", 0.5f,"easetype",iTween.EaseType.easeInOutCirc, "onupdate","OnChnageVal","onupdatetarget",gameObject));
		yield return new WaitForSeconds(0.1f);
		// The background fill runs only if _BG carries a ButtonClickEffect; otherwise the
		// background is not animated.
		ButtonClickEffect _BGScr = _BG.GetComponent<ButtonClickEffect>();
		if(_BGScr)
		{
			StartCoroutine(_BGScr.FillEffect(0, 1, 0.25f, 0,iTween.EaseType.easeInOutCirc));
		}
		yield return new WaitForSeconds(0.15f);
		
		iTween.MoveTo(_Title,iTween.Hash("position", _titleOriginalPos,"time", 0.5f,"delay",0,"easetype", iTween.EaseType.easeOutBack,"islocal",true));
		yield return new WaitForSeconds(0.15f);
		
		// Each effect starts 0.15 s after the previous one while each scale tween lasts 0.25 s, so
		// neighbouring tweens overlap.
		for(int i = 0; i < _popUpEffects.Length; i++)
		{
			GameObject _obj = _popUpEffects[i];
			iTween.ScaleTo(_obj,iTween.Hash("scale", Vector3.one,"time", 0.25f,"easetype", iTween.EaseType.easeOutBack,"islocal",true));
			yield return new WaitForSeconds(0.15f);
		}
		
		
		
		
		yield return new WaitForSeconds(0.1f);
		// Setting both the menu and the game state to the shop lets OnShopButtonClick accept
		// clicks in any scene.
		GlobalVariables.mMenuState = e_MENU_STATE.e_MENU_STATE_SHOP;
		GlobalVariables.mGameState = eGAMESTATE.eGAMESTATE_SHOW_SHOP;
	}
	
	
	public void OnChnageVal(float val)
	{
		_col.a = val;
		_TransparentBG.GetComponent<Image>().color = _col;
	}
	
	public IEnumerator OnExitAnimation()
	{
		GlobalVariables.mMenuState = e_MENU_STATE.e_MENU_STATE_NONE;
		// Unlike the entry, the exit sets no state when it ends; the menu state stays NONE until
		// other code sets it.
		for(int i = 0; i < _popUpEffects.Length; i++)
		{
			GameObject _obj = _popUpEffects[i];
			iTween.ScaleTo(_obj,iTween.Hash("scale", Vector3.zero,"time", 0.15f,"easetype", iTween.EaseType.easeInBack,"islocal",true));
			yield return new WaitForSeconds(0.05f);
		}
		
		
		iTween.MoveTo(_Title,iTween.Hash("position", _titleStartPos,"time", 0.25f,"delay",0,"easetype", iTween.EaseType.easeInBack,"islocal",true));
		yield return new WaitForSeconds(0.15f);
		ButtonClickEffect _BGScr = _BG.GetComponent<ButtonClickEffect>();
		if(_BGScr)
		{
			StartCoroutine(_BGScr.FillEffect(1, 0, 0.15f, 0.0f,iTween.EaseType.easeInOutCirc));
		}
		yield return new WaitForSeconds(0.1f);
		// Fades the backdrop alpha from 0.5 back to 0 through OnChnageVal.
		iTween.ValueTo(this.gameObject,iTween.Hash("from", 0.5f,"to", 0f, "time", 0.5f,"easetype",iTween.EaseType.easeInOutCirc, "onupdate","OnChnageVal","onupdatetarget",gameObject));
		
		yield return new WaitForSeconds(0.2f);
		
		this.gameObject.SetActive(false);
	}

	public void OnShopButtonClick(string _btnName)
	{
		// The && binds tighter than ||, so the check passes either when the menu state is SHOP
		// outside the game scene or when the game state is SHOW_SHOP in any scene.
		if(GlobalVariables.mCurrentScene != e_SCENE_STATE.STATE_GAME && GlobalVariables.mMenuState == e_MENU_STATE.e_MENU_STATE_SHOP || GlobalVariables.mGameState == eGAMESTATE.eGAMESTATE_SHOW_SHOP)
		{
			// Each name maps to its eBUTTON_CALL_STATE through separate ifs, so an unknown name
			// does nothing; only the video button passes "0" instead of an empty string.
			if(_btnName == "Mini")
			{
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MiniPack,string.Empty,OnShopSuccess);
			}
			if(_btnName == "Booster")
			{
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.BoosterPack,string.Empty,OnShopSuccess);
			}
			if(_btnName == "Super")
			{
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.SuperPack,string.Empty,OnShopSuccess);
			}
			if(_btnName == "Pro")
			{
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ProPack,string.Empty,OnShopSuccess);
			}
			if(_btnName == "Mega")
			{
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MegaPack,string.Empty,OnShopSuccess);
			}
			if(_btnName == "NoAds")
			{
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.RemoveAds,string.Empty,OnShopSuccess);
			}
			if(_btnName == "Levels")
			{
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels,string.Empty,OnShopSuccess);
			}
			if(_btnName == "Video")
			{
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.VideoAds,"0",OnShopSuccess);
			}
		}
	}

	public void OnShopSuccess(eBUTTON_CALL_STATE _state, string status)
	{
		// The coin total is read before the switch and written back after it for every state, so
		// non-coin purchases store the same value unchanged.
		int currentCoinCount = PlayerPrefs.GetInt(GlobalVariables._iTotalCoins);
		switch (_state)
		{
		case eBUTTON_CALL_STATE.RemoveAds:
			PlayerPrefs.SetInt("RemoveAdsConditionCheck",1);
			break;
		case eBUTTON_CALL_STATE.UnlockAllLevels:
			// Setting the unlocked count to the total also makes the next entry hide the unlock
			// button.
			PlayerPrefs.SetInt(GlobalVariables._iUnlockedLevel,GlobalVariables._iTotalLevel);
			if(GlobalVariables.mCurrentScene == e_SCENE_STATE.STATE_LEVEL)
			{
				LevelSelectHandler.Instance.OnUnlockAllLevelSuccess();
			}
			break;
		case eBUTTON_CALL_STATE.MiniPack:
			currentCoinCount += GlobalVariables._iShop1;
			break;
		case eBUTTON_CALL_STATE.BoosterPack:
			currentCoinCount += GlobalVariables._iShop2;
			break;
		case eBUTTON_CALL_STATE.SuperPack:
			currentCoinCount += GlobalVariables._iShop3;;
			break;
		case eBUTTON_CALL_STATE.ProPack:
			currentCoinCount += GlobalVariables._iShop4;
			break;
		case eBUTTON_CALL_STATE.MegaPack:
			currentCoinCount += GlobalVariables._iShop5;
			break;
		case eBUTTON_CALL_STATE.UltraPack:
			currentCoinCount += GlobalVariables._iShop6;
			break;
		// A rewarded video adds a fixed 500 coins.
		case eBUTTON_CALL_STATE.VideoAds:
			currentCoinCount += 500;
			break;	
		}
		PlayerPrefs.SetInt(GlobalVariables._iTotalCoins,currentCoinCount);
		// Each scene's handler is sent "Back" to close the shop; the level and character scenes
		// refresh their coin displays first.
		switch (GlobalVariables.mCurrentScene)
		{
		case e_SCENE_STATE.STATE_MENU:
			MenuHandler.Instance.OnButtonClick("Back");
			break;
		case e_SCENE_STATE.STATE_LEVEL:
			LevelSelectHandler.Instance.ChangeCoinCount();
			LevelSelectHandler.Instance.OnButtonClick("Back");
			break;
		case e_SCENE_STATE.STATE_CHARACTER:
			CharacterSelectionHandler.Instance.UpdateCoinCount();
			CharacterSelectionHandler.Instance.ButtonClick("Back");
			break;
		case e_SCENE_STATE.STATE_GAME:
			GameManager.Instance.OnButtonClick("Back");
			break;
		}
	}
}
