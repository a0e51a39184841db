/*
 * Drives the main menu scene: it applies stored preferences at load, opens and closes the menu,
 * daily bonus, settings, shop, exit and rate panels, and forwards platform requests such as ads,
 * sign-in, leaderboards and purchases to ExternalInterfaceHandler. Every button reports a name to
 * OnButtonClick, which handles it according to the shared GlobalVariables.mMenuState. Each
 * transition sets that state to NONE, so clicks are ignored while panels animate. The entry
 * animations in MenuPageAnimations and MenuPopUpEffects set the state to the target panel's value
 * once they finish. Sound, purchase, level unlock, coin and rate counters persist in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Prime31;

public class MenuHandler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can reach the menu, for example to report purchase results.
    /// </summary>
    public static MenuHandler Instance;
    public GameObject _MenuUI;
    public GameObject _DailyBonusUI;
    public GameObject _SettingsUI;
    public GameObject _StoreUI;
    public GameObject _RateUI;
    public GameObject _ExitUI;

    public GameObject _RemoveAdsButton;

    public Camera _SnowParticleCamera;

    /// <summary>
    /// Inspector switches: isReset clears every stored preference at load, and isUnlockAll marks
    /// all levels unlocked.
    /// </summary>
    public bool isReset;
    public bool isUnlockAll;
    /// <summary>
    /// Toggled by the Settings "Credits" button and reset to hidden each time Settings is opened.
    /// </summary>
    bool isCreditsVisible;

    /// <summary>
    /// Index 0 is shown while sound is on and index 1 while it is muted, as chosen in
    /// CheckSoundStauts.
    /// </summary>
    public Sprite[] _SoundSpr;
    public Image _soundImg;

    /// <summary>
    /// Index 1 is shown when signed in to Play Games and index 0 when not.
    /// </summary>
    public Sprite[] _GPGSSpr;
    public Image _GPGSSignInBtn;

    void Awake()
    {
        Instance = this;
        PlayerPrefs.SetInt("ISTUTORiAL_LEVEL_OVER", 1);

        if (isReset)
        {
            PlayerPrefs.DeleteAll();
        }

        if (isUnlockAll)
            UnlockAll();

        // Clamps the stored unlocked level to the level count; for example, with 50 levels a
        // stored 53 becomes 50.
        if (PlayerPrefs.GetInt(GlobalVariables._iUnlockedLevel) > GlobalVariables._iTotalLevel)
        {
            PlayerPrefs.SetInt(GlobalVariables._iUnlockedLevel, GlobalVariables._iTotalLevel);
        }

        // Runs at load as well as after a purchase, so a Remove Ads purchase stored in an earlier
        // session hides the button at once.
        onRemoveAdsSuccess();
        CheckSoundStauts();

        // Delayed 1.5 s so the first-time sign-in request is made after the scene has finished
        // loading.
        Invoke("invokePlayServicesSignIn", 1.5f);

        print("Total Levels : " + PlayerPrefs.GetInt(GlobalVariables._iUnlockedLevel));
    }

    void UnlockAll()
    {
        PlayerPrefs.SetInt(GlobalVariables._iUnlockedLevel, GlobalVariables._iTotalLevel);
    }

    void invokePlayServicesSignIn()
    {
        // Passes no callback, so the result of this sign-in is only shown by the later sprite
        // checks in checksignindelay and CheckSignInTexture.
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FirstTimeSignIn, string.Empty, null);
    }
    public void onRemoveAdsSuccess()
    {
        if (PlayerPrefs.GetInt("RemoveAdsConditionCheck") == 1)
        {
            _RemoveAdsButton.SetActive(false);
        }
    }

    public void OnUnlockAllLevelSuccess()
    {

    }
    // Use this for initialization
    void Start()
    {
        GlobalVariables.mCurrentScene = e_SCENE_STATE.EXIT;
        GlobalVariables._iSkipLevelCount = 0;
        SoundManager.staticscript_soundMgr.BgSounds();
        
            // Requests the full-screen ad in the Menu slot each time the menu scene starts.
            ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowFullScreenAds, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.Menu);
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowGPlus,string.Empty,null);
        // The menu entry animation puts the state back to MAIN, and no button works until it does.
        ShowMenuPage();
        CheckForRate();
        // The sign-in sprite is first updated 3 s after Start and checked again 5 s later.
        Invoke("checksignindelay", 3.0f);

    }

    /// <summary>
    /// Counts the menu visits past level 2 and offers the rate prompt on every third (3, 6, 9...),
    /// only while the stored rate status is still 0.
    /// </summary>
    void CheckForRate()
    {
        if (PlayerPrefs.GetInt(GlobalVariables._iUnlockedLevel) <= 2)
            return;

        // The visit count is saved before the check, so every visit past level 2 counts even when
        // no prompt is shown.
        int _visitCount = PlayerPrefs.GetInt(GlobalVariables._rateMenuCount) + 1;
        PlayerPrefs.SetInt(GlobalVariables._rateMenuCount, _visitCount);
        int _status = PlayerPrefs.GetInt(GlobalVariables._rateStatus);
        Debug.Log("Rate Count - " + _visitCount + " STATUS " + _status);

        if (_visitCount != 0 && (_visitCount % 3) == 0 && _status == 0)
        {
            ExternalInterfaceHandler.Instance.OnRate1();
        }
    }


    public void OnButtonClick(string _btnName)
    {
        Debug.Log(_btnName + " ---- State " + GlobalVariables.mMenuState);
        // Only the case matching the current state runs, and NONE has no case, so clicks are
        // dropped during a transition.
        switch (GlobalVariables.mMenuState)
        {
            case e_MENU_STATE.MAIN:
                if (_btnName == "Play")
                {
                    GlobalVariables.mMenuState = e_MENU_STATE.NONE;
                    // The short delay lets the click effect play before the loading scene replaces
                    // this one.
                    Invoke("OnPlayClick", 0.25f);
                }
                else if (_btnName == "DailyBonus")
                {
                    GlobalVariables.mMenuState = e_MENU_STATE.NONE;
                    // The menu exit animation starts after 0.1 s and the new panel opens at 1.7 s,
                    // which leaves time for the menu to clear first.
                    Invoke("CloseMenuPage", 0.1f);
                    Invoke("ShowDailyBonus", 1.7f);
                }
                else if (_btnName == "Shop")
                {
                    GlobalVariables.mMenuState = e_MENU_STATE.NONE;
                    Invoke("CloseMenuPage", 0.1f);
                    Invoke("ShowShopPage", 1.7f);
                }
                else if (_btnName == "Settings")
                {
                    GlobalVariables.mMenuState = e_MENU_STATE.NONE;
                    Invoke("CloseMenuPage", 0.1f);
                    Invoke("ShowSettingsPage", 1.7f);
                    isCreditsVisible = false;
                    // Settings always opens with the credits hidden, so the next "Credits" click
                    // shows them.
                    _SettingsUI.GetComponent<CreditsText>().ShowCreditsText(false);
                }
                else if (_btnName == GlobalVariables._backButtonString)
                {
                    // The back key on the main menu opens the exit confirmation rather than
                    // leaving at once.
                    ShowExitPopUp();
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, string.Empty, null);
                }
                else if (_btnName == "RemoveAds")
                {
                    // OnInappPurchaseSuccess is passed as the callback, so a completed purchase is
                    // stored and the button hidden.
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.RemoveAds, string.Empty, OnInappPurchaseSuccess);
                }
                else if (_btnName == "SignIn")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.SignIn, string.Empty, null);
                }
                else if (_btnName == "Leaderboard")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowLeaderboard, string.Empty, null);
                }
                else if (_btnName == "Achievements")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowAchievement, string.Empty, null);
                }
                else if (_btnName == "Share")
                {
                    Debug.Log("Share it-- ");
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShareIt, string.Empty, null);
                }
                break;

            case e_MENU_STATE.DAILYBONUS:
                if (_btnName == "Close" || _btnName == GlobalVariables._backButtonString)
                {
                    GlobalVariables.mMenuState = e_MENU_STATE.NONE;
                    Invoke("ShowMenuPage", 0.5f);
                    Invoke("CloseDailyBonus", 0.1f);
                }
                else if (_btnName == "1" || _btnName == "2" || _btnName == "3" || _btnName == "4" || _btnName == "5" || _btnName == "6")
                {
                    GlobalVariables.mMenuState = e_MENU_STATE.NONE;
                    Invoke("ShowMenuPage", 0.5f);
                    Invoke("CloseDailyBonus", 0.1f);
                    claimDailyReward();
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, string.Empty, null);
                    
                }
                break;

            case e_MENU_STATE.EXIT:
                if (_btnName == "Exit")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Exit, string.Empty, null);
                }
                else if (_btnName == "Close" || _btnName == GlobalVariables._backButtonString)
                {
                    // The exit popup's own exit animation does not replay the menu entry, so
                    // CloseExitPopUp restores MAIN itself after a delay.
                    CloseExitPopUp();
                }
                else if (_btnName == "Feedback")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FeedBack, string.Empty, null);
                }
                break;

            case e_MENU_STATE.RATE:
                if (_btnName == "Rate")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Rateit, string.Empty, null);
                }
                else if (_btnName == "Close" || _btnName == GlobalVariables._backButtonString)
                {
                    CloseRatePopUp();
                }
                break;

            case e_MENU_STATE.STORE:
                if (_btnName == "Back" || _btnName == GlobalVariables._backButtonString)
                {
                    // The menu reappears after 1 s, and its entry animation sets the state back to
                    // MAIN when it finishes.
                    Invoke("ShowMenuPage", 1.0f);
                    CloseShopPage();
                }else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, string.Empty, null);
                }
                break;

            case e_MENU_STATE.SETTINGS:
                if (_btnName == "Menu" || _btnName == GlobalVariables._backButtonString)
                {
                    Invoke("ShowMenuPage", 0.50f);
                    CloseSettingsPage();
                }else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, string.Empty, null);
                }
                else if (_btnName == "Credits")
                {
                    // Each click flips the credits between shown and hidden.
                    isCreditsVisible = !isCreditsVisible;
                    _SettingsUI.GetComponent<CreditsText>().ShowCreditsText(isCreditsVisible);
                }
                else if (_btnName == "Sounds")
                {
                    OnSoundClick();
                }
                break;
        }
    }

    /// <summary>
    /// Called with the purchased item's state, and only a RemoveAds result is acted on.
    /// </summary>
    public void OnInappPurchaseSuccess(eBUTTON_CALL_STATE _state, string InApppStatus)
    {
        if (_state == eBUTTON_CALL_STATE.RemoveAds)
        {
            PlayerPrefs.SetInt("RemoveAdsConditionCheck", 1);
            onRemoveAdsSuccess();
        }
    }

    /// <summary>
    /// Adds the bonus for the stored day (1 to 6) to the stored coins and marks today's bonus
    /// claimed. For example, day 3 with 100 coins stores 100 + _iDay3Bouns. Any other day count
    /// adds nothing but still marks it claimed.
    /// </summary>
    void claimDailyReward()
    {
        int _days = PlayerPrefs.GetInt(GlobalVariables._dailyBonusDaysCount);
        int _iAvailCoins = PlayerPrefs.GetInt(GlobalVariables._iTotalCoins);

        if (_days == 1)
        {
            _iAvailCoins += GlobalVariables._iDay1Bouns;
        }
        else if (_days == 2)
        {
            _iAvailCoins += GlobalVariables._iDay2Bouns;
        }
        else if (_days == 3)
        {
            _iAvailCoins += GlobalVariables._iDay3Bouns;
        }
        else if (_days == 4)
        {
            _iAvailCoins += GlobalVariables._iDay4Bouns;
        }
        else if (_days == 5)
        {
            _iAvailCoins += GlobalVariables._iDay5Bouns;
        }
        else if (_days == 6)
        {
            _iAvailCoins += GlobalVariables._iDay6Bouns;
        }

        PlayerPrefs.SetInt(GlobalVariables._iTotalCoins, _iAvailCoins);
        // MenuPageAnimations reads this flag and hides the daily bonus button once it is set.
        PlayerPrefs.SetInt(GlobalVariables._dailyBonusClaimed, 1);
    }


    void ShowMenuPage(){
        // The snow particle camera runs only while the main menu is showing and is turned off
        // behind other panels.
        _SnowParticleCamera.enabled = true;
        _MenuUI.SetActive(true);
        StartCoroutine(_MenuUI.GetComponent<MenuPageAnimations>().OnEntryAnimation(e_MENU_STATE.MAIN));
    }
    void CloseMenuPage(){
        _SnowParticleCamera.enabled = false;
            GlobalVariables.mMenuState = e_MENU_STATE.NONE;
        StartCoroutine(_MenuUI.GetComponent<MenuPageAnimations>().OnExitAnimation());
    }

    void ShowDailyBonus()
    {
        // The panel is activated before its coroutine starts, so MenuPopUpEffects.OnEnable can
        // record the title position first.
        _DailyBonusUI.SetActive(true);
        StartCoroutine(_DailyBonusUI.GetComponent<MenuPopUpEffects>().OnEntryAnimation(e_MENU_STATE.DAILYBONUS));
    }
    void CloseDailyBonus()
    {
        StartCoroutine(_DailyBonusUI.GetComponent<MenuPopUpEffects>().OnExitAnimation());
    }
    void ShowSettingsPage()
    {
        _SettingsUI.SetActive(true);
        StartCoroutine(_SettingsUI.GetComponent<MenuPopUpEffects>().OnEntryAnimation(e_MENU_STATE.SETTINGS));
    }
    void CloseSettingsPage()
    {
        StartCoroutine(_SettingsUI.GetComponent<MenuPopUpEffects>().OnExitAnimation());
    }

    void ShowShopPage()
    {
        _StoreUI.SetActive(true);
        StartCoroutine(_StoreUI.GetComponent<ShopPage>().OnEntryAnimation());
    }
    void CloseShopPage()
    {
        StartCoroutine(_StoreUI.GetComponent<ShopPage>().OnExitAnimation());
    }

    void ShowExitPopUp()
    {
        _ExitUI.SetActive(true);
        _SnowParticleCamera.enabled = false;
        StartCoroutine(_ExitUI.GetComponent<MenuPopUpEffects>().OnEntryAnimation(e_MENU_STATE.EXIT));
    }

    void CloseExitPopUp()
    {
        _SnowParticleCamera.enabled = true;
        // Restores MAIN after 1 s, once the popup has finished shrinking, so that clicks are not
        // handled by the main menu too early.
        StartCoroutine(ChangeStatus(e_MENU_STATE.MAIN, 1.0f));
        StartCoroutine(_ExitUI.GetComponent<MenuPopUpEffects>().OnExitAnimation());
    }

    void ShowRatePopUp()
    {
        _SnowParticleCamera.enabled = false;
        _RateUI.SetActive(true);
        StartCoroutine(_RateUI.GetComponent<MenuPopUpEffects>().OnEntryAnimation(e_MENU_STATE.RATE));
    }

    void CloseRatePopUp()
    {
        _SnowParticleCamera.enabled = true;
        StartCoroutine(ChangeStatus(e_MENU_STATE.MAIN, 1.0f));
        StartCoroutine(_RateUI.GetComponent<MenuPopUpEffects>().OnExitAnimation());
    }

    /// <summary>
    /// Waits delay seconds and then sets the shared menu state.
    /// </summary>
    IEnumerator ChangeStatus(e_MENU_STATE _status, float delay)
    {
        yield return new WaitForSeconds(delay);
        GlobalVariables.mMenuState = _status;
    }

    void OnPlayClick(){
            GlobalVariables.mMenuState = e_MENU_STATE.NONE;
            // The loading scene reads _SceneToLoad to know which scene to open next.
            GlobalVariables._SceneToLoad = "LevelSelectScene";
            Application.LoadLevel("LoadingScene");
    }

    /// <summary>
    /// Toggles the stored sound flag between 0 (on) and 1 (muted); any other stored value is left
    /// unchanged. The volume and icon are then reapplied.
    /// </summary>
    void OnSoundClick()
    {
        if (PlayerPrefs.GetInt(GlobalVariables._sSoundStatus) == 0)
        {
            PlayerPrefs.SetInt(GlobalVariables._sSoundStatus, 1);

        }
        else if (PlayerPrefs.GetInt(GlobalVariables._sSoundStatus) == 1)
        {
            PlayerPrefs.SetInt(GlobalVariables._sSoundStatus, 0);
        }

        CheckSoundStauts();
    }

    void CheckSoundStauts()
    {
        // A missing key reads as 0, so sound defaults to on.
        if (PlayerPrefs.GetInt(GlobalVariables._sSoundStatus) == 0)
        {
            AudioListener.volume = 1.0f;
            _soundImg.sprite = _SoundSpr[0];
        }
        else
        {
            AudioListener.volume = 0.0f;
            _soundImg.sprite = _SoundSpr[1];
        }
    }


    /// <summary>
    /// Sets the sprite from the cached GameConfigs2015 sign-in flag, then asks Play Game Services
    /// directly 5 s later.
    /// </summary>
    void checksignindelay()
    {
        Debug.Log(" is signined g " + GameConfigs2015.CSignIn);
        if (GameConfigs2015.CSignIn)
        {
            _GPGSSignInBtn.sprite = _GPGSSpr[1];
        }
        else
        {
            _GPGSSignInBtn.sprite = _GPGSSpr[0];
        }
        Invoke("CheckSignInTexture", 5.0f);
    }
    /// <summary>
    /// Forces the signed-out sprite whatever the current sign-in state.
    /// </summary>
    public void changeTexturese()
    {
        _GPGSSignInBtn.sprite = _GPGSSpr[0];
    }
    public void CheckSignInTexture()
    {

        Debug.Log(" Again check " + PlayGameServices.isSignedIn());

        if (PlayGameServices.isSignedIn())
        {
            _GPGSSignInBtn.sprite = _GPGSSpr[1];
        }
        else
        {
            _GPGSSignInBtn.sprite = _GPGSSpr[0];
        }
    }
}
