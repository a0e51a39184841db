/*
 * Runs the level select menu through the shared GlobalVariables.mMenuState. Start clamps the saved
 * unlocked-level count, then opens either the unlock-all popup or the level list. Button clicks
 * are routed by name according to the current state, and Update enables Play only on unlocked
 * pages. Purchases go through ExternalInterfaceHandler with OnInappSuccess as the callback, which
 * saves the total level count as unlocked. Leaving the screen stores the next scene's name in
 * GlobalVariables and loads LoadingScene, which reads it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectHandler : MonoBehaviour {

    /// <summary>
    /// Set in Awake and OnEnable and cleared in OnDisable, so other scripts see null while this
    /// menu is disabled.
    /// </summary>
    public static LevelSelectHandler Instance;
    public GameObject _ShopUI, _LevelSlider, _LevelPageButtons, _UnlockLevelsButton, _UnlockLevelsPopUp;
    public SwipeControl _SwipeController;
    public Button _playButton;
    public Text _coinsDisplay;

    void Awake()
    {
        Instance = this;
    }
    void OnEnable()
    {
        Instance = this;
    }
    void OnDisable()
    {
        Instance = null;
    }
    void CheckAchievements()
    {
        // Thresholds add up: with 12 levels unlocked, Achievement1 and Achievement2 are checked
        // but not Achievement3. This runs on every Start and after every purchase callback.
        int unlockedLevelCount = PlayerPrefs.GetInt(GlobalVariables._iUnlockedLevel);
        if (unlockedLevelCount >= 5)
        {
            AchievementHandler.Instance.CheckForAchievements(eACHIEVEMENTS_STATE.Achievement1);
        }
        if (unlockedLevelCount >= 10)
        {
            AchievementHandler.Instance.CheckForAchievements(eACHIEVEMENTS_STATE.Achievement2);
        }
        if (unlockedLevelCount >= 20)
        {
            AchievementHandler.Instance.CheckForAchievements(eACHIEVEMENTS_STATE.Achievement3);
        } 
    }
	void Start () 
    {

        // On the first run, stores 1 so that level 1 is playable.
        if (!PlayerPrefs.HasKey(GlobalVariables._iUnlockedLevel))
        {
            PlayerPrefs.SetInt(GlobalVariables._iUnlockedLevel, 1);
        }
        // Caps the saved count at the total: a stored 25 with 20 levels becomes 20.
        if (PlayerPrefs.GetInt(GlobalVariables._iUnlockedLevel) > GlobalVariables._iTotalLevel)
        {
            PlayerPrefs.SetInt(GlobalVariables._iUnlockedLevel, GlobalVariables._iTotalLevel);
        }
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowFullScreenAds, string.Empty,null, eACHIEVEMENTS_STATE.None,eADS_STATE.StartAdLoading);
        GlobalVariables.mCurrentScene = e_SCENE_STATE.mSceneLevelSelect;
        SoundManager.staticscript_soundMgr.BgSounds();
        // Swiping stays off until ShowLevelSelect turns it on.
        _SwipeController.controlEnabled = false;
        GlobalVariables.mMenuState = e_MENU_STATE.MAIN_MENU;
        CheckForUnlockAllLevelsPopUp();
        ChangeCoinCount();
        CheckAchievements();
    }
    void CheckForUnlockAllLevelsPopUp()
    {
        // Counts visits to this screen across sessions; a missing key reads 0, so the first visit
        // stores 1.
        int popupCount = PlayerPrefs.GetInt("ISUnlockPopUpShow");
        popupCount++;
        PlayerPrefs.SetInt("ISUnlockPopUpShow", popupCount);
        CheckAllLevelUnlocked();
        int unlockedLevel = PlayerPrefs.GetInt(GlobalVariables._iUnlockedLevel);
        // The popup appears on visits 3, 6, 9 and so on while any level is locked; otherwise the
        // list opens directly.
        if (unlockedLevel < GlobalVariables._iTotalLevel && popupCount % 3 == 0)
        {
            ShowUnlockLevelsPopUp();
        }
        else
        {
            ShowLevelSelect();
        }
    }

    public void OnInappSuccess(eBUTTON_CALL_STATE _State, string status)
    {
        // Other purchase states only re-check achievements.
        if (_State == eBUTTON_CALL_STATE.UnlockAllLevels)
        {
            OnUnlockAllLevelSuccess();
            // The popup is closed only when the purchase came from it; a purchase made from the
            // list leaves the list open.
            if (GlobalVariables.mMenuState == e_MENU_STATE.UnlockLevelsPopUp)
            {
                // The popup's exit animation starts now, and the list reopens 0.75 s later.
                Invoke("ShowLevelSelect", 0.75f);
                CloseUnlockLevelsPopUp();
            }
        }
        CheckAchievements();
    }
    
    public void OnUnlockAllLevelSuccess()
    {
        PlayerPrefs.SetInt(GlobalVariables._iUnlockedLevel, GlobalVariables._iTotalLevel);
        // SendMessage calls SetOpacityBasedOnEnabledLevels by name on the swipe controller's
        // object, so the page visuals refresh.
        _SwipeController.gameObject.SendMessage("SetOpacityBasedOnEnabledLevels");
        CheckAllLevelUnlocked();
    }
    public void CheckAllLevelUnlocked()
    {
        // This only ever hides the button; nothing in this class shows it again.
        if (PlayerPrefs.GetInt(GlobalVariables._iUnlockedLevel) >= GlobalVariables._iTotalLevel)
        {
            _UnlockLevelsButton.SetActive(false);
        }
    }

    public void ChangeCoinCount()
    {
        int currentCoin = PlayerPrefs.GetInt(GlobalVariables._iTotalCoins);
        _coinsDisplay.text = string.Empty + currentCoin;
    }

    /// <summary>
    /// Used to perform button click event on send string token which is button Name
    /// </summary>
    /// <param name="_btnName"> Button Name</param>
    public void OnButtonClick(string _btnName)
    {
        Debug.Log(_btnName + " ------------- " + GlobalVariables.mMenuState);
        // The same button name means different things in each state. Names a state doesn't handle,
        // and states without a case, do nothing.
        switch (GlobalVariables.mMenuState)
        {
            case e_MENU_STATE.LEVEL_SELECT:
                // Accepts either the literal "Back" or the shared back-button string.
                if (_btnName == "Back" || _btnName==GlobalVariables._backButtonString)
                {
                    GlobalVariables.mMenuState = e_MENU_STATE.MAIN_MENU;
                    OnBackClick();
                }
                else if(_btnName=="AllLevels")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels, string.Empty, OnInappSuccess, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                }
                else if(_btnName=="Play")
                {
                    // Leaving LEVEL_SELECT first stops Update from toggling Play and blocks
                    // further level-list clicks while the scene loads.
                    GlobalVariables.mMenuState = e_MENU_STATE.MAIN_MENU;
                    OnPlayClick();
                }
                else if(_btnName=="Shop")
                {
                    GlobalVariables.mMenuState = e_MENU_STATE.MAIN_MENU;
                    // Both run after the same 0.1 s delay, so the list closes as the shop opens.
                    Invoke("CloseLevelSelect", 0.1f);
                    Invoke("ShowShopPage", 0.1f);
                }
                break;
            case e_MENU_STATE.INAPP_STORE:
                if (_btnName == "Back" || _btnName==GlobalVariables._backButtonString)
                {
                    // The shop's exit animation starts now; the list and the LEVEL_SELECT state
                    // return one second later.
                    Invoke("ShowLevelSelect", 1f);
                    CloseShopPage();
                }
                else if(_btnName=="MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                }
                break;
            case e_MENU_STATE.UnlockLevelsPopUp:
                if (_btnName == "No" || _btnName == GlobalVariables._backButtonString)
                {
                    Invoke("ShowLevelSelect", 0.75f);
                    CloseUnlockLevelsPopUp();
                }
                else if(_btnName =="Yes")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels, string.Empty, OnInappSuccess, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                }
                break;
        }
    }

    void Update()
    {
        if (GlobalVariables.mMenuState == e_MENU_STATE.LEVEL_SELECT)
        {
            PlayButtonVisibility();
        }
    }

    void PlayButtonVisibility()
    {
        int unlockedLevel = PlayerPrefs.GetInt(GlobalVariables._iUnlockedLevel);
        // currentValue is a zero-based page index. With 3 levels unlocked, pages 0 to 2 enable
        // Play and page 3 greys it to half alpha. The IsInteractable checks make each change once
        // per crossing instead of every frame.
        if ( _SwipeController.currentValue < unlockedLevel && !_playButton.IsInteractable())
        {
            _playButton.interactable = true;
            _playButton.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        }
        else if (_playButton.IsInteractable() && _SwipeController.currentValue >= unlockedLevel)
        {
            _playButton.interactable = false;
            _playButton.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
        }
    }
    void ShowShopPage()
    {
        _ShopUI.SetActive(true);
        StartCoroutine(_ShopUI.GetComponent<ShopPage>().OnEntryAnimation());
    }

    void CloseShopPage()
    {
        StartCoroutine(_ShopUI.GetComponent<ShopPage>().OnExitAnimation());
    }
    void ShowUnlockLevelsPopUp()
    {
        _UnlockLevelsPopUp.SetActive(true);
        StartCoroutine(_UnlockLevelsPopUp.GetComponent<MenuPopUpEffects>().OnEntryAnimation(e_MENU_STATE.UnlockLevelsPopUp));
    }
    void CloseUnlockLevelsPopUp()
    {
        StartCoroutine(_UnlockLevelsPopUp.GetComponent<MenuPopUpEffects>().OnExitAnimation());
    }

    void ShowLevelSelect()
    {
        GlobalVariables.mMenuState = e_MENU_STATE.LEVEL_SELECT;
        _SwipeController.controlEnabled = true;
        _LevelPageButtons.SetActive(true);
        _LevelSlider.SetActive(true);
    }

    void CloseLevelSelect()
    {
        _LevelPageButtons.SetActive(false);
        _LevelSlider.SetActive(false);
        _SwipeController.controlEnabled = false;
    }
    void OnBackClick()
    {
        // LoadingScene reads _SceneToLoad to know which scene to load after it.
        GlobalVariables._SceneToLoad = "MenuScene";
        Application.LoadLevel("LoadingScene");
    }

    void OnPlayClick()
    {
        // Turns the zero-based page into the one-based level number that InGameLevelManager
        // indexes with.
        GlobalVariables._iSelectedLevel = _SwipeController.currentValue+1;
        GlobalVariables._SceneToLoad = "CharacterSelection";
        Application.LoadLevel("LoadingScene");
    }
}
