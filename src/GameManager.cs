/*
 * Runs one gameplay scene as a single-instance controller. It places the player, counts down the
 * level timer, turns trigger events (rings, coins, direction checks, stunts, air time) into scores
 * and coins, and decides whether the level succeeds or fails. Nearly all flow is keyed on
 * GlobalVariables.mGameState: OnButtonClick routes each named UI button by that state, while
 * popups, delayed Invoke calls and PopUpEffects coroutines move it between states. Coins, the
 * unlocked level, lifetime counters, sound and rate flags persist in PlayerPrefs; per-level scores
 * and targets live in GlobalVariables. Ads, sharing, rating and score submission all go out
 * through ExternalInterfaceHandler.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
     /// <summary>
     /// Assigned in Awake for static access; if more than one GameManager wakes, the last one to
     /// run Awake is kept.
     /// </summary>
     public static GameManager Instance;

    #region Public Variables
    /// <summary>
    /// Holds the goal line that UpdateTargetValues rebuilds after every scoring event.
    /// </summary>
    public Text _targetText;
    /// <summary>
    /// When true, Start makes two extra full-screen ad calls and Pause and back do nothing during
    /// play. Back also does nothing on the result screens, and a timeout fails the level at once
    /// without the video offer.
    /// </summary>
    public bool isIntroLevel = false;
    #endregion

    #region Private Variables
    /// <summary>
    /// Air-time points gathered during the current jump. IncrementAirTimeValue raises it, and
    /// DisableAirTimeTextEffects adds it to the stunt score and resets it to 0.
    /// </summary>
    private int CurrentAirTimeValue = 0;
    /// <summary>
    /// Cached player object, used to place the player at the level start and to position floating
    /// coin labels on screen.
    /// </summary>
    private GameObject PlayerObj;
    #endregion

    #region Object Instances
    /// <summary>
    /// Page index for the instructions. ShowInstructions increments it before use, so level 1's
    /// first page is 1, and CheckForInstructions starts level 3 from 4.
    /// </summary>
    private int _InsCount=0;
    /// <summary>
    /// Index 0 is the sound-on icon and index 1 the muted icon, as chosen by CheckSoundStauts.
    /// </summary>
    public Sprite[] _SoundSpr;
    public Image _soundImg;
    public GameObject _BrokenParticle;
    public GameObject _CoinParticle;
    /// <summary>
    /// Prefab for the floating coin label; both coin handlers instantiate it and reparent it under
    /// _canvas.
    /// </summary>
    public GameObject _CoinImcrementText;
    public GameObject _CircleParticle;
    public GameObject _canvas;
    #endregion

    #region Timers
    //Timers
    private bool isUpdateTimer = false;
    /// <summary>
    /// Accumulates frame time. Each time it reaches one second it resets and one second is taken
    /// off GlobalVariables._iTimeForLevel.
    /// </summary>
    private float _fGameTimer = 0f;
    /// <summary>
    /// Accumulates frame time between air-time increments; see IncrementAirTimeValue.
    /// </summary>
    private float _fAirTimeTimer = 0f;
    #endregion

    #region Stunt Texts
    /// <summary>
    /// Must carry both a Text and a FontAnimationScripts component, since the air-time code fetches
    /// each of them.
    /// </summary>
    public GameObject _airTimeText;
    /// <summary>
    /// Also needs Text and FontAnimationScripts, used by EnableOtherTextEffects.
    /// </summary>
    public GameObject _StuntText;
    #endregion


    #region Testing
    /// <summary>
    /// When true, SetDataOnStart leaves the player where it is, air time is never counted, and
    /// stunt and air-time text effects do nothing.
    /// </summary>
    public bool isTesting = false;

    //Stunts
    #endregion

    #region UI Variables

    #region GamePlay UI
    [Space(20)]
    public GameObject _GamePlayUI;
    /// <summary>
    /// Shown when the timer first runs out; its answers arrive at CloseVideo or
    /// OnWatchvideo_ExtraTimeClick.
    /// </summary>
    public GameObject _WatchVideoUI;
    /// <summary>
    /// Slid in and out with the HUD by setGamePlayUIState, and deactivated on levels up to 2.
    /// </summary>
    public GameObject _GrabControls;
    public GameObject _JoyStickController;
    #endregion

    #region Level Failed UI
    public GameObject _LevelFailedUI;
    #endregion

    #region Level Complete UI
    public GameObject _LevelCompleteUI;
    #endregion

    #region Mission Screen
    public GameObject _MissionUI;
    public GameObject _InstructionUI;
    public GameObject _ExitPopUp;
    public GameObject _InGameExitPopUp;
    public GameObject _SharePopUp;
    public GameObject _RateUI;
    public GameObject _PauseUI;
    public GameObject _SkipLevelUI;
    public GameObject _ShopUI;
    public Text _pauseMissionText;
    public Text _LFText;
    /// <summary>
    /// When false, LevelFailed goes straight to the failed screen without counting the failure or
    /// offering the skip popup. Start sets it to true; the pause menu's Retry and the in-game exit
    /// clear it.
    /// </summary>
    private bool checkForSkipLevel;
    #endregion


    #region Score Display

    public Text _levelScore;
    public Text _StuntScore;
    public Text _TimeBonus;
    public Text _TotalScore;

    /// <summary>
    /// Filled with the stored coin total each time the skip-level popup opens.
    /// </summary>
    public Text _AvaCoinText;//to display coins available
    #endregion
    #endregion

    #region PopUp Exit State
    /// <summary>
    /// State that was current when the exit popup opened; CloseExitPopUp passes it back to the
    /// popup's exit coroutine.
    /// </summary>
    private eGAMESTATE _exitState;
    #endregion

    #region Video AD popup
    /// <summary>
    /// Lets the out-of-time video offer appear once per level. WatchVideoforTime clears it, so a
    /// second timeout fails the level at once.
    /// </summary>
    private bool _isShowVideoAdPopUP = true;
    #endregion


    #region Awake
    /// <summary>
    /// Clamps a selected level above the total before anything reads it, e.g. 25 with 20 levels
    /// becomes 20. Caching PlayerObj relies on CharacterControllerScript.Instance being assigned
    /// before this Awake runs.
    /// </summary>
    void Awake()
    {
        if (GlobalVariables._iSelectedLevel > GlobalVariables._iTotalLevel)
        {
            GlobalVariables._iSelectedLevel = GlobalVariables._iTotalLevel;
        }

        Instance = this;
        PlayerObj = CharacterControllerScript.Instance.gameObject;
    }
    #endregion

    #region Start
    void Start()
    {
        if (isIntroLevel)
        {
            // Intro level only: two full-screen ad calls, tagged Menu and then StartAdLoading,
            // before the gameplay pop-up ad call that every level makes.
            ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowFullScreenAds, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.Menu);
            ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowFullScreenAds, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.StartAdLoading);
        }

        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowPopUpAds, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.GamePlay);
       
        // Applies the stored sound preference to the listener volume and the sound icon as soon as
        // the scene starts.
        CheckSoundStauts();

        checkForSkipLevel = true;
        //Set Game Play State
        GlobalVariables.mCurrentScene = e_SCENE_STATE.GamePlay;
        // In the Mission state only the Ok button acts, and it leads to SetGamePlayStart.
        GlobalVariables.mGameState = eGAMESTATE.Mission;

        SoundManager.staticscript_soundMgr.BgSounds();
    }
    #endregion

    #region SetData On Start
    /// <summary>
    /// Starts the level timer and, outside testing, moves the player to InGameLevelManager's start
    /// transform; then it refreshes the goal text and the mission. It does not touch mGameState, so
    /// Update keeps skipping the countdown until the state becomes Playing.
    /// </summary>
    public void SetDataOnStart()
    {
        isUpdateTimer = true;

         if (!isTesting)
         {
            PlayerObj.transform.position = InGameLevelManager.Instance._stPos.position;
             PlayerObj.transform.rotation = InGameLevelManager.Instance._stPos.rotation;
         }

        UpdateTargetValues();
        MissionsScript.Instance.UpdateMission();
    }
    #endregion

    #region On GamePlay Start
    /// <summary>
    /// Hides the mission screen and moves on either to instructions or straight into play.
    /// </summary>
    public void SetGamePlayStart()
    {
        _MissionUI.SetActive(false);
        CheckForInstructions();
    }
    #endregion

    #region On Button Click
    /// <summary>
    /// Buttons are matched by name against the current mGameState. A name the current state's case
    /// does not handle is ignored, as is any press while the state is IDLE or LevelCleared, since
    /// neither has a case. Scene-changing buttons set IDLE first and act 0.1 seconds later through
    /// Invoke, so a second tap in that window falls through and cannot fire the action twice.
    /// </summary>
    public void OnButtonClick(string _btnName)
    {
        Debug.Log("State -- " + GlobalVariables.mGameState);
        switch (GlobalVariables.mGameState)
        {
            //gameplay
            case eGAMESTATE.Playing:
                if (_btnName == "Pause" && !isIntroLevel)
                {
                        GlobalVariables.mGameState = eGAMESTATE.IDLE;
                        Invoke("OnPauseClick", 0.1f);
                }
                if (_btnName == GlobalVariables._backButtonString && !isIntroLevel)
                {
                    ShowIngameExitPopUp();
                }

                // Ok during play takes the same path as Ok on the mission screen.
                if (_btnName == "Ok"){
                    SetGamePlayStart();
                }


                break;

            //level failed
            case eGAMESTATE.LevelFailed:
                // On the result screens, back opens the exit popup except on the intro level.
                if (_btnName == GlobalVariables._backButtonString && !isIntroLevel)
                {
                    ShowExitPopUp();
                }
                else if (_btnName == "Menu")
                {
                    GlobalVariables.mGameState = eGAMESTATE.IDLE;
                    Invoke("OnMenuClick", 0.1f);
                }else if (_btnName == "Retry")
                {
                    GlobalVariables.mGameState = eGAMESTATE.IDLE;
                    Invoke("OnRetryClick", 0.1f);
                }else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                }

                break;

            //level complete
            case eGAMESTATE.LevelComplete:
                if (_btnName == GlobalVariables._backButtonString && !isIntroLevel)
                {
                    ShowExitPopUp();
                }
                else if (_btnName == "Menu")
                {
                    GlobalVariables.mGameState = eGAMESTATE.IDLE;
                    Invoke("OnMenuClick", 0.1f);
                }
                else if (_btnName == "Retry")
                {
                    GlobalVariables.mGameState = eGAMESTATE.IDLE;
                    Invoke("OnRetryClick", 0.1f);
                }
                else if (_btnName == "Next")
                {
                    GlobalVariables.mGameState = eGAMESTATE.IDLE;
                    Invoke("OnNextClick", 0.1f);
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                }
                else if (_btnName == "Share")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBShare, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                }
                else if (_btnName == "FBLike")
                {
                    FBLike();
                }
                else if (_btnName == "VideoAds")
                {
                    // The coin reward comes back through OnVideoAdSuccess_LC, which is passed as
                    // the callback.
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.VideoAds, "2", OnVideoAdSuccess_LC, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                    
                }

                break;

            //Pause
            case eGAMESTATE.Pause:
                if (_btnName == "Close" || _btnName == GlobalVariables._backButtonString)
                {
                    OnClosePause();
                }
                else if (_btnName == "Menu")
                {
                    GlobalVariables.mGameState = eGAMESTATE.IDLE;
                    Invoke("OnMenuClick", 0.1f);
                }
                else if (_btnName == "Retry")
                {
                    GlobalVariables.mGameState = eGAMESTATE.IDLE;
                    // Retry from pause reports a failure that does not count toward the skip
                    // offer; the failed screen then offers its own Retry.
                    checkForSkipLevel = false;
                    _PauseUI.SetActive(false);
                    LevelFailed("You have failed to complete task. Try again in better way.");
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                }
                else if (_btnName == "Sound")
                {
                    OnSoundClick();
                }

                break;

            //Rate Us
            case eGAMESTATE.Rate:
                if (_btnName == "Close" || _btnName == GlobalVariables._backButtonString)
                {
                    CloseRatePopUp();
                }
                else if (_btnName == "Rate")
                {
                    OnRateClick();
                }
                else if (_btnName == "Later")
                {
                    OnLaterRateClick();
                }
                break;

            //Exit Game
            case eGAMESTATE.InGameExitPopUp:
                if (_btnName == "Yes")
                {
                    OnInGameExitClick();
                }
                else if (_btnName == GlobalVariables._backButtonString || _btnName == "No")
                {
                    CloseInGameExitPopUp();
                }
                break;

            //Exit Game
            case eGAMESTATE.ExitPopUp:
                if (_btnName == "Yes")
                {
                    OnExitClick();
                }
                else if (_btnName == GlobalVariables._backButtonString || _btnName == "No")
                {
                    CloseExitPopUp();
                }else if(_btnName=="FeedBack")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FeedBack, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                }
                break;

            //No Game Play
            case eGAMESTATE.Mission:
                if (_btnName == "Ok")
                {
                    SetGamePlayStart();
                }
                break;

            case eGAMESTATE.Instructions:
                if (_btnName == "Ok")
                {
                    CheckForInstructions();
                }
                break;

            case eGAMESTATE.SkipLevelPopUp:
                if (_btnName == "Yes")
                {
                    // Skipping costs _iCoinsRequiredForSkip from the stored coin total, e.g. 700
                    // coins with a cost of 500 leaves 200 and advances. With too few coins the
                    // popup closes and the shop opens instead.
                    int _iAvailCoins = PlayerPrefs.GetInt(GlobalVariables._iTotalCoins);
                    if (_iAvailCoins >= GlobalVariables._iCoinsRequiredForSkip)
                    {
                        _iAvailCoins = _iAvailCoins - GlobalVariables._iCoinsRequiredForSkip;
                        PlayerPrefs.SetInt(GlobalVariables._iTotalCoins, _iAvailCoins);

                        // Unlocks the next level only if it is beyond the stored unlocked level
                        // and within the total level count.
                        if ((GlobalVariables._iSelectedLevel + 1) > PlayerPrefs.GetInt(GlobalVariables._iUnlockedLevel) &&
                                (GlobalVariables._iSelectedLevel + 1) <= GlobalVariables._iTotalLevel)
                        {
                            PlayerPrefs.SetInt(GlobalVariables._iUnlockedLevel, GlobalVariables._iSelectedLevel + 1);
                        }

                        // Skipping from the last level restarts from level 1: OnNextClick adds one to 0.
                        if (GlobalVariables._iSelectedLevel != GlobalVariables._iTotalLevel)
                        {
                            OnNextClick();
                        }
                        else {
                            GlobalVariables._iSelectedLevel = 0; OnNextClick();
                        }
                    }
                    else {
                        CloseSkipLevelPopUp(true);
                    }
                }
                else if (_btnName == "No" || _btnName == GlobalVariables._backButtonString)
                {
                    CloseSkipLevelPopUp(false);
                }
                break;

                // Back from the shop closes it and reopens the skip popup a second later; see
                // CloseShopPage.
                case eGAMESTATE.Shop:
                    if (_btnName == "MoreGames")
                    {
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                    }
                    else if (_btnName == "Back" || _btnName == GlobalVariables._backButtonString)
                    {
                        CloseShopPage();
                    }
                    break;
                case eGAMESTATE.LCSharePopUp:
                    // Share sends the share call and closes the popup; Back only closes it.
                    if (_btnName == "Share")
                    {
                        OnShareClick();
                        CloseSharePopUp();
                    }
                    else if (_btnName == "Back" || _btnName == GlobalVariables._backButtonString)
                    {
                        CloseSharePopUp();
                    }
                    break;
        }
    }
    #endregion

    #region OnVideoAdSuccess
    /// <summary>
    /// Adds 250 coins when the callback reports the VideoAds state; any other state writes the coin
    /// total back unchanged.
    /// </summary>
    public void OnVideoAdSuccess_LC(eBUTTON_CALL_STATE _state, string status)
    {
        int _iAvailCoins = PlayerPrefs.GetInt(GlobalVariables._iTotalCoins);

        switch (_state)
        {
            case eBUTTON_CALL_STATE.VideoAds:
                _iAvailCoins = _iAvailCoins + 250;
                break;
            default:
                {
                    break;
                }

        }
        PlayerPrefs.SetInt(GlobalVariables._iTotalCoins, _iAvailCoins);
      }
    #endregion



    #region Level Failed Delay
    /// <summary>
    /// Wrapper with the generic failure message and no parameters, so it can be scheduled by name
    /// with Invoke.
    /// </summary>
    private void CallLevelFailedAfterDelay()
    {
        LevelFailed("You have failed to complete task. Try again in better way.");
    }
    #endregion

    #region Sound
    /// <summary>
    /// Toggles the stored sound flag between 0 and 1. Any other stored value is left as it is, and
    /// CheckSoundStauts treats it as muted.
    /// </summary>
    private void OnSoundClick()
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

    /// <summary>
    /// A stored 0 means sound on: full listener volume and the first icon. Every other value mutes
    /// all audio through AudioListener.volume and shows the second icon.
    /// </summary>
    private void CheckSoundStauts()
    {
        if (PlayerPrefs.GetInt(GlobalVariables._sSoundStatus) == 0)
        {
            AudioListener.volume = 1;
            _soundImg.sprite = _SoundSpr[0];
        }
        else
        {
            AudioListener.volume = 0;
            _soundImg.sprite = _SoundSpr[1];

        }
    }
    #endregion

    #region Instructions

    /// <summary>
    /// Each call advances one page. Level 1 shows pages 1 to 4, and on the fifth call it records
    /// IsLevel1InsOver and starts play. Level 3 enters at 4, shows pages 5 to 7 and closes on the
    /// eighth call. Every other level closes at once. Ok in the Instructions state comes back here
    /// through CheckForInstructions.
    /// </summary>
    private void ShowInstructions()
    {
        GlobalVariables.mGameState = eGAMESTATE.Instructions;

        //If Level = 1, show instructions
        if (GlobalVariables._iSelectedLevel == 1)
        {
            _InsCount++;
            if (_InsCount == 5)
            {
                if (GlobalVariables._iSelectedLevel == 1)
                {
                    PlayerPrefs.SetInt("IsLevel1InsOver", 1);
                }
                CloseInstruction();
            }
            else
            {
                _InstructionUI.SetActive(true);
                _InstructionUI.GetComponent<InstructionsScript>().SetInstructionText(_InsCount);
            }
        }
        else if (GlobalVariables._iSelectedLevel == 3)
        {
            _InsCount++;
            if (_InsCount == 8)
            {
                if (GlobalVariables._iSelectedLevel == 3)
                {
                    PlayerPrefs.SetInt("IsLevel3InsOver", 1);
                }
                CloseInstruction();
            }
            else
            {
                _InstructionUI.SetActive(true);
                _InstructionUI.GetComponent<InstructionsScript>().SetInstructionText(_InsCount);
            }
        }
        else
        {
            CloseInstruction();
        }
    }

    /// <summary>
    /// Hides the instruction page, restores the HUD and starts play with the forward run animation.
    /// </summary>
    private void CloseInstruction()
    {
        _InstructionUI.SetActive(false);
        setGamePlayUIState(true);
        GlobalVariables.mGameState = eGAMESTATE.Playing;
        CharacterControllerScript.Instance.AnimationToPlay(e_CHAR_ANIMATION_STATE.e_CHAR_ANIM_FORWARD);
    }

    /// <summary>
    /// Instructions run only on levels 1 and 3, and only while their flag in PlayerPrefs is still
    /// 0; the last page sets that flag, so they stop appearing afterwards. Raising _InsCount to 4
    /// on level 3 makes its pages continue the numbering after level 1's.
    /// </summary>
    private void CheckForInstructions()
    {
        if ((GlobalVariables._iSelectedLevel == 1 && PlayerPrefs.GetInt("IsLevel1InsOver") == 0) ||
           (GlobalVariables._iSelectedLevel == 3 && PlayerPrefs.GetInt("IsLevel3InsOver") == 0))
        {
            if(GlobalVariables._iSelectedLevel == 3 && _InsCount < 4)
            {
                _InsCount = 4;
            }
            // The HUD is restored before the first page, even though play has not started yet.
            setGamePlayUIState(true);
            ShowInstructions();
        }
        else
        {
            setGamePlayUIState(true);
            GlobalVariables.mGameState = eGAMESTATE.Playing;
            CharacterControllerScript.Instance.AnimationToPlay(e_CHAR_ANIMATION_STATE.e_CHAR_ANIM_FORWARD);
        }
    }

    #endregion



    #region Callbacks

    /// <summary>
    /// Loads LoadingScene without changing _SceneToLoad.
    /// </summary>
    private void OnRetryClick()
    {
        Application.LoadLevel("LoadingScene");
    }

    /// <summary>
    /// Stops advancing at the total level count; LevelSelectScene is set as the scene to load after
    /// the loading scene.
    /// </summary>
    private void OnNextClick()
    {
        if (GlobalVariables._iSelectedLevel < GlobalVariables._iTotalLevel)
        {
            GlobalVariables._iSelectedLevel++;
        }
        GlobalVariables._SceneToLoad = "LevelSelectScene";
        Application.LoadLevel("LoadingScene");
    }

    private void OnMenuClick()
    {
        GlobalVariables._SceneToLoad = "MenuScene";
        Application.LoadLevel("LoadingScene");
    }
    #endregion


    #region Particle for PassThrough Collider and Pick up collider
    /// <summary>
    /// Spawns the broken-object particle at the given position and rotation.
    /// </summary>
    public void CreatParticles(e_PARTICLE_TAG particleTag, Vector3 pos, Quaternion rotation)
    {
        Instantiate(_BrokenParticle, pos, rotation);
    }
    
    /// <summary>
    /// Passes the trigger on to the camera script.
    /// </summary>
    public void OnAnimationShowTrigger()
    {
        CameraScript.Instance.OnAnimationShowTriggerEnter();
    }

    /// <summary>
    /// Each ring pass adds 10 stored coins and plays the ring particle. It also floats a "+10"
    /// label that starts 50 pixels right of the player's screen position and rises 350 units over 2
    /// seconds. A lifetime ring counter in PlayerPrefs asks AchievementHandler about Achievement4
    /// on every pass from the tenth on. On pass-through levels a ring counts 10 toward the goal,
    /// e.g. 20/50 becomes 30/50.
    /// </summary>
    public void OnCircleTriggerEnter(Vector3 pos, Quaternion rotation)
    {
        int _iAvailCoins = PlayerPrefs.GetInt(GlobalVariables._iTotalCoins);
        _iAvailCoins = _iAvailCoins + 10;
        PlayerPrefs.SetInt(GlobalVariables._iTotalCoins, _iAvailCoins);

        Instantiate(_CircleParticle, pos, rotation);

        GameObject coinText = Instantiate(_CoinImcrementText);
        Vector3 scrPos = Camera.main.WorldToScreenPoint(PlayerObj.transform.position) + new Vector3(50, 0, 0);
        coinText.GetComponent<RectTransform>().position = scrPos;
        // The label is positioned in screen space first and then parented under the canvas.
        coinText.transform.SetParent(_canvas.transform);
        coinText.GetComponent<Text>().text = "+10";
        iTween.MoveBy(coinText, iTween.Hash("y", 350f, "time", 2f, "easetype", iTween.EaseType.easeInOutQuint));

  
        int _iCircleCRoss = PlayerPrefs.GetInt("GAME_CIRCLEPASSTHROUGh");
        _iCircleCRoss++;
        PlayerPrefs.SetInt("GAME_CIRCLEPASSTHROUGh", _iCircleCRoss);

        if (_iCircleCRoss >= 10)
        {
            AchievementHandler.Instance.CheckForAchievements(eACHIEVEMENTS_STATE.Achievement4);
        }
        

        

        if (GlobalVariables.mLevelType == e_LevelType.e_LEVEL_PASSTHROUGH)
        {
            GlobalVariables._iCollectabeCount = GlobalVariables._iCollectabeCount + 10;
            UpdateTargetValues();
        }

    }

    /// <summary>
    /// On points levels each pass-through trigger counts one toward the goal and plays the pass
    /// sound; other level types ignore it.
    /// </summary>
    public void OnCharacterEntryPassThrough()
    {
        if (GlobalVariables.mLevelType == e_LevelType.e_LEVEL_POINTS)
        {
            SoundManager.staticscript_soundMgr.passthrough();

            GlobalVariables._iCollectabeCount ++;
            UpdateTargetValues();
        }
    }
    /// <summary>
    /// Each coin adds one stored coin, plays the coin sound and particle, and raises a lifetime
    /// coin counter, checking Achievement6 from the tenth coin on. The floating label keeps the
    /// prefab's own text, whereas the ring handler writes "+10". On pass-through levels a coin
    /// counts one toward the goal.
    /// </summary>
    public void OnCoinHit(e_PARTICLE_TAG particleTag, Vector3 pos, Quaternion rotation)
    {
        SoundManager.staticscript_soundMgr.CoinSound();
        Instantiate(_CoinParticle, pos, rotation);


        int _iCoinCollect = PlayerPrefs.GetInt("GAME_COINCOLLECT");
        _iCoinCollect++;
        PlayerPrefs.SetInt("GAME_COINCOLLECT", _iCoinCollect);

        if (_iCoinCollect >= 10)
        {
            AchievementHandler.Instance.CheckForAchievements(eACHIEVEMENTS_STATE.Achievement6);
        }
        

        pos.z -= 1.0f;
        pos.x += 0.2f;
        GameObject coinText = Instantiate(_CoinImcrementText);
       Vector3 scrPos = Camera.main.WorldToScreenPoint(PlayerObj.transform.position) + new Vector3(50, 0, 0);
        coinText.GetComponent<RectTransform>().position = scrPos;
        coinText.transform.SetParent(_canvas.transform);

        iTween.MoveBy(coinText, iTween.Hash("y", 350f, "time", 2f, "easetype", iTween.EaseType.easeInOutQuint));

        int _iAvailCoins = PlayerPrefs.GetInt(GlobalVariables._iTotalCoins);
        _iAvailCoins++;
        PlayerPrefs.SetInt(GlobalVariables._iTotalCoins, _iAvailCoins);

        if (GlobalVariables.mLevelType == e_LevelType.e_LEVEL_PASSTHROUGH)
        {
            GlobalVariables._iCollectabeCount++;
            UpdateTargetValues();
        }
    }

    /// <summary>
    /// On challenge levels counts a correct-direction trigger, capped at the target; e.g. with a
    /// target of 5, a sixth trigger leaves the count at 5.
    /// </summary>
    public void OnDirectionCorrectTrigger()
    {
        if (GlobalVariables.mLevelType == e_LevelType.e_LEVEL_CHALLENGE)
        {
            GlobalVariables._iCollectabeCount++;
            if (GlobalVariables._iCollectabeCount > GlobalVariables._iPassThroughPoints)
            {
                GlobalVariables._iCollectabeCount = GlobalVariables._iPassThroughPoints;
            }
            UpdateTargetValues();
        }
    }

    /// <summary>
    /// Plays the death animation and fails the level with the wrong-direction reason.
    /// </summary>
    public void OnWrongDirectionMovement()
    {
        CharacterControllerScript.Instance.AnimationToPlay(e_CHAR_ANIMATION_STATE.e_CHAR_ANIM_DIE);

        LevelFailed("You went in wrong direction, Try again in correct direction.");
    }
    #endregion

    #region UpdateTargetValues
    /// <summary>
    /// Rebuilds the HUD goal line from GlobalVariables. For example, 3 of 10 collected reads "Goal
    /// : 3/10", and a stunt level reads "Points : 450/1000". Level types without a case, such as
    /// race, get an empty string.
    /// </summary>
    private void UpdateTargetValues()
    {
        string _targetVal = string.Empty;
        switch (GlobalVariables.mLevelType)
        {
            case e_LevelType.e_LEVEL_POINTS:
                _targetVal = "Goal : " + GlobalVariables._iCollectabeCount.ToString() + "/" + GlobalVariables._iPassThroughPoints;
                break;
            case e_LevelType.e_LEVEL_PASSTHROUGH:
                _targetVal = "Goal : " + GlobalVariables._iCollectabeCount.ToString() + "/" + GlobalVariables._iPassThroughPoints;
                break;
            case e_LevelType.e_LEVEL_STUNT:
                _targetVal = "Points : " + GlobalVariables._iCurrentStuntScore.ToString() + "/" + GlobalVariables._iPointsToScoreForLvl;
                break;

            case e_LevelType.e_LEVEL_CHALLENGE:
                _targetVal = "Goal : " + GlobalVariables._iCollectabeCount.ToString() + "/" + GlobalVariables._iPassThroughPoints;
                break;

        }

        _targetText.text = _targetVal;
    }
    #endregion

    #region Update
    /// <summary>
    /// Does nothing outside the Playing state, so pauses, popups and the level-end states freeze
    /// both the countdown and air time. Each second that accumulates takes one from _iTimeForLevel.
    /// </summary>
    void Update()
    {
        if (GlobalVariables.mGameState != eGAMESTATE.Playing)
            return;

        if (isUpdateTimer)
        {
            _fGameTimer += Time.deltaTime;
            if (_fGameTimer >= 1f)
            {
                _fGameTimer = 0f;
                --GlobalVariables._iTimeForLevel;
                // At zero the player is stopped. On the first timeout outside the intro level,
                // extra time is offered by video. The state stays Playing, so each later second
                // re-clamps the time to 0 and comes back here until the offer is answered. A
                // second timeout, or any timeout on the intro level, fails the level and stops the
                // timer.
                if (GlobalVariables._iTimeForLevel <= 0)
                {
                    GlobalVariables._iTimeForLevel = 0;
                    CharacterControllerScript.Instance.speed = 0f;

                    if (_isShowVideoAdPopUP && !isIntroLevel)
                    {
                        _WatchVideoUI.SetActive(true);
                        setGamePlayUIState(false);
                    }
                    else {
                        CharacterControllerScript.Instance.AnimationToPlay(e_CHAR_ANIMATION_STATE.e_CHAR_ANIM_DIE);
                        LevelFailed("Time is over, Try to make it faster next time.");
                        isUpdateTimer = false;
                    }
                }
            }
        }
        // Air time is tracked on every Playing frame, whether or not the timer is running.
        IncrementAirTimeValue();
    }
    #endregion


    #region VideoADforTime
    /// <summary>
    /// Declining the extra-time offer fails the level, just as a timeout with no offer would.
    /// </summary>
    public void CloseVideo()
    {
        _WatchVideoUI.SetActive(false);
        CharacterControllerScript.Instance.AnimationToPlay(e_CHAR_ANIMATION_STATE.e_CHAR_ANIM_DIE);
        LevelFailed("Time is over, Try to make it faster next time.");
        isUpdateTimer = false;
    }
    
    public void OnWatchvideo_ExtraTimeClick()
    {
        // A successful video comes back through VideoAdSuccess_ExtraTime.
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.VideoAds, "3", VideoAdSuccess_ExtraTime, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
    }
    /// <summary>
    /// Grants the extra time only when the callback reports the VideoAds state.
    /// </summary>
    public void VideoAdSuccess_ExtraTime(eBUTTON_CALL_STATE mState, string _status)
    {
        if (mState == eBUTTON_CALL_STATE.VideoAds)
        {
            WatchVideoforTime();
        }
    }

    /// <summary>
    /// Restores the HUD, sets 15 seconds, hides the offer and sets the player speed to 10. Clearing
    /// _isShowVideoAdPopUP makes the next timeout fail the level.
    /// </summary>
    public void WatchVideoforTime()
    {
        setGamePlayUIState(true);
        _isShowVideoAdPopUP = false;
        GlobalVariables._iTimeForLevel = 15;
        _WatchVideoUI.SetActive(false);
        CharacterControllerScript.Instance.speed = 10f;
    }

    #endregion



    #region Air Time and Stunts BreakDown
    /// <summary>
    /// While the player is airborne, not testing, and the level has not ended, the counter gains
    /// one whenever more than 0.005 seconds has built up. At 60 frames per second each frame (about
    /// 0.0167 s) passes that, giving roughly 60 points per second of air. On the ground, or once
    /// the level is cleared or complete, the text is emptied but the counter is kept until
    /// DisableAirTimeTextEffects adds it in.
    /// </summary>
    private void IncrementAirTimeValue()
    {
        if (GlobalVariables.mb_isGrounded || isTesting || GlobalVariables.mGameState == eGAMESTATE.LevelComplete || GlobalVariables.mGameState == eGAMESTATE.LevelCleared)
        {
            _airTimeText.GetComponent<Text>().text = string.Empty;
        }
        else
        {
            _fAirTimeTimer += Time.deltaTime;
            if (_fAirTimeTimer > 0.005f)
            {
                _fAirTimeTimer = 0f;
                CurrentAirTimeValue += 1;
                _airTimeText.GetComponent<Text>().text = ("AirTime\n+" + CurrentAirTimeValue.ToString() + "xp");
            }
        }
    }

    /// <summary>
    /// Plays the air-time text entry animation; does nothing while testing.
    /// </summary>
    public void EnableAirTimeTextEffects()
    {
        if (!isTesting)
        {
            _airTimeText.GetComponent<FontAnimationScripts>().FontEntryAnimation();
        }
    }

    /// <summary>
    /// Adds the jump's air-time points to the stunt score, refreshes the goal text and resets the
    /// counter. It then schedules the text's exit animation half a second later through Invoke on
    /// FontAnimationScripts.
    /// </summary>
    public void DisableAirTimeTextEffects()
    {
        if (!isTesting)
        {
            _fAirTimeTimer = 0f;

            GlobalVariables._iCurrentStuntScore += CurrentAirTimeValue;
            UpdateTargetValues();

            CurrentAirTimeValue = 0;
            if (_airTimeText)
            {
                _airTimeText.GetComponent<FontAnimationScripts>().Invoke("FontExitAnimation", 0.5f);
            }
        }
    }

    /// <summary>
    /// Maps a stunt to its points and label, adds the points to the stunt score, and plays the
    /// cheer sound and the text entry animation. Single flips and the 360 rotation score 150 and
    /// grabs score 100. The _BF combos score 200, the _FF combos 350, and the _FF_BF combos 400.
    /// Some stunts also ask AchievementHandler about an achievement. An unlisted stunt adds 0 and
    /// shows an empty label but still plays the sound and animation.
    /// </summary>
    public void EnableOtherTextEffects(e_StuntType mStuntType)
    {
        if (!isTesting)
        {
            string _stuntVal = string.Empty;

            // The flag is set before the switch, so it is set even for an unlisted stunt.
            GlobalVariables.mb_isStuntScoreAdded = true;
            int value = 0;

            switch (mStuntType)
            {
                case e_StuntType.e_STUNT_BF:
                    value = 150;
                    AchievementHandler.Instance.CheckForAchievements(eACHIEVEMENTS_STATE.Achievement9);
                    _stuntVal = "Back Flip +" + value + "xp";
                    break;
                case e_StuntType.e_STUNT_FF:
                    value = 150;
                    AchievementHandler.Instance.CheckForAchievements(eACHIEVEMENTS_STATE.Achievement9);
                    _stuntVal = "Front Flip +" + value + "xp";
                    break;
                case e_StuntType.e_STUNT_FGB:
                    value = 100;
                    AchievementHandler.Instance.CheckForAchievements(eACHIEVEMENTS_STATE.Achievement8);
                    _stuntVal = "Grab Back +" + value + "xp";
                    break;
                case e_StuntType.e_STUNT_FGB_FF_BF:
                    value = 400;
                    AchievementHandler.Instance.CheckForAchievements(eACHIEVEMENTS_STATE.Achievement10);
                    _stuntVal = "Combo +" + value + "xp";
                    break;
                case e_StuntType.e_STUNT_FGB_FF:
                    value = 350;
                    _stuntVal = "Combo +" + value + "xp";
                    break;
                case e_StuntType.e_STUNT_FGB_BF:
                    value = 200;
                    _stuntVal = "Combo +" + value + "xp";
                    break;
                case e_StuntType.e_STUNT_FGF:
                    value = 100;
                    AchievementHandler.Instance.CheckForAchievements(eACHIEVEMENTS_STATE.Achievement8);
                    _stuntVal = "Grab Front +" + value + "xp";
                    break;
                case e_StuntType.e_STUNT_FGF_FF:
                    value = 350;
                    _stuntVal = "Combo +" + value + "xp";
                    break;
                case e_StuntType.e_STUNT_FGF_FF_BF:
                    value = 400;
                    AchievementHandler.Instance.CheckForAchievements(eACHIEVEMENTS_STATE.Achievement10);
                        _stuntVal = "Combo +" + value + "xp";
                        break;
                case e_StuntType.e_STUNT_FGF_BF:
                    value = 200;
                    _stuntVal = "Combo +" + value + "xp";
                    break;
                case e_StuntType.e_STUNT_RT:
                    value = 150;
                    AchievementHandler.Instance.CheckForAchievements(eACHIEVEMENTS_STATE.Achievement7);
                    _stuntVal = "Rotate 360 +" + value + "xp";
                    break;
            }
            GlobalVariables._iCurrentStuntScore += value;
            _StuntText.GetComponent<Text>().text = _stuntVal;
            UpdateTargetValues();
            SoundManager.staticscript_soundMgr.CheersSound();
            _StuntText.GetComponent<FontAnimationScripts>().FontEntryAnimation();

        }
    }

    public void DisableOtherTextEffects()
    {
    }
    #endregion

    #region Change Game State

    /// <summary>
    /// Writes the shared state that OnButtonClick and Update read.
    /// </summary>
    public void ChangeGameState(eGAMESTATE mState)
    {
        GlobalVariables.mGameState = mState;
    }

    #endregion


    #region Level Failed
    /// <summary>
    /// Shows the reason, hides the HUD, schedules the failure ad after 1 second and plays the fail
    /// sound. When failures are counted, the first failure of a new level sets _iSkipLevelCount to
    /// 1 and each repeat on the same level raises it. Every multiple of 3 shows the skip-level
    /// popup instead of the failed screen.
    /// </summary>
    public void LevelFailed(string LFReason = "You have failed to complete task. Try again in better way.")
    {
        _LFText.text = string.Empty + LFReason;
        setGamePlayUIState(false);
        Invoke("LfAds", 1f);
        SoundManager.staticscript_soundMgr.LevelFail();
        if (checkForSkipLevel)
        {
            if (GlobalVariables._iPreviousFailedLevel == GlobalVariables._iSelectedLevel)
            {
                // For example, the second failure of a level gives 2 and shows the failed screen,
                // the third gives 3 and offers the skip, the fourth and fifth show the failed
                // screen, and the sixth offers the skip again.
                GlobalVariables._iSkipLevelCount++;
                if (GlobalVariables._iSkipLevelCount % 3 == 0)
                {
                    ShowSkipLevelPopUp();
                }
                else
                {
                    setLevelFailedUI(true);
                    ChangeGameState(eGAMESTATE.LevelFailed);
                }
            }
            else
            {
                GlobalVariables._iSkipLevelCount = 1;
                GlobalVariables._iPreviousFailedLevel = GlobalVariables._iSelectedLevel;
                setLevelFailedUI(true);
                ChangeGameState(eGAMESTATE.LevelFailed);
            }
        }
        else
        {
            setLevelFailedUI(true);
            ChangeGameState(eGAMESTATE.LevelFailed);
        }
    }
    #endregion

    #region GamePlayUI
    /// <summary>
    /// Slides the HUD to local y 0 when shown or 150 when hidden, and the grab controls to world y
    /// 90 or -190, each over 0.5 seconds, while toggling the joystick. On levels up to 2 the grab
    /// controls are deactivated after every call, so they never appear there.
    /// </summary>
    private void setGamePlayUIState(bool isActive)
    {
        _JoyStickController.SetActive(isActive);
        if (isActive)
        {
            iTween.MoveTo(_GamePlayUI, iTween.Hash("y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuint, "islocal", true));
            iTween.MoveTo(_GrabControls, iTween.Hash("y", 90, "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuint, "islocal", false));
        }
        else
        {
            iTween.MoveTo(_GamePlayUI, iTween.Hash("y", 150, "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuint, "islocal", true));
            iTween.MoveTo(_GrabControls, iTween.Hash("y", -190, "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuint, "islocal", false));
        }

        if (GlobalVariables._iSelectedLevel <= 2) {
            _GrabControls.SetActive(false);
        }
    }
    #endregion

    #region LevelFailedUI
    /// <summary>
    /// Showing activates the failed screen and starts its PopUpEffects entry coroutine with the
    /// LevelFailed state; hiding only deactivates it.
    /// </summary>
    private void setLevelFailedUI(bool isActive)
    {
        _LevelFailedUI.SetActive(isActive);

        if (isActive)
        {
            StartCoroutine(_LevelFailedUI.GetComponent<PopUpEffects>().OnEntryAnimation(eGAMESTATE.LevelFailed, 0.01f));
        }
    }
    #endregion

    #region Level Complete

    /// <summary>
    /// Reaching the end is judged by CheckForLevelCompleteOrFailed, and an unmet goal fails the
    /// level. A met goal plays the win sound, moves the camera and hides the HUD. It also sets
    /// LevelCleared, which halts Update's countdown and matches no button case, and
    /// LCCinematicComplete follows 3 seconds later. The end point's blast coroutine runs only when
    /// an EndPointScript instance exists.
    /// </summary>
    public void LevelCompleted()
    {
        if (!CheckForLevelCompleteOrFailed())
        {
            CharacterControllerScript.Instance.AnimationToPlay(e_CHAR_ANIMATION_STATE.e_CHAR_ANIM_DIE);
            LevelFailed("You have failed to complete task. Try again in better way.");
        }
        else
        {
            SoundManager.staticscript_soundMgr.LevelWin();
            CameraScript.Instance.CalculatePositionForCameraOnLevelComplete();
            setGamePlayUIState(false);
            ChangeGameState(eGAMESTATE.LevelCleared);
            Invoke("LCCinematicComplete", 3f);
            if (EndPointScript.Instance)
            {
                StartCoroutine(EndPointScript.Instance.waitforblast());
            }
        }
    }

    /// <summary>
    /// Unlocks the next level under the same rule as the skip path. For example, finishing level 4
    /// with 4 unlocked and 20 in total stores 5, while finishing level 20 stores nothing. Setting
    /// LevelComplete enables the result-screen buttons in OnButtonClick.
    /// </summary>
    void LCAnimation()
    {
        if ((GlobalVariables._iSelectedLevel + 1) > PlayerPrefs.GetInt(GlobalVariables._iUnlockedLevel) &&
                (GlobalVariables._iSelectedLevel + 1) <= GlobalVariables._iTotalLevel)
        {
            PlayerPrefs.SetInt(GlobalVariables._iUnlockedLevel, GlobalVariables._iSelectedLevel + 1);
        }

        //End of the level
        ChangeGameState(eGAMESTATE.LevelComplete);
        CharacterControllerScript.Instance.AnimationToPlay(e_CHAR_ANIMATION_STATE.e_CHAR_ANIM_MALE_CONFIDENT_IDLE);


    }

    /// <summary>
    /// The time bonus depends on the seconds left: above 15 gives 500, 11 to 15 gives 250, and 6 to
    /// 10 gives 150; with 5 or fewer none of these branches runs. The level is then marked
    /// complete, the result screen opens, and scoring follows half a second later.
    /// </summary>
    void LCCinematicComplete()
    {
        //TimeBonus
        if (GlobalVariables._iTimeForLevel > 15)
        {
            GlobalVariables._iCurrentTimeBonusScore = 500;
        }
        else if (GlobalVariables._iTimeForLevel > 10)
        {
            GlobalVariables._iCurrentTimeBonusScore = 250;
        }
        else if (GlobalVariables._iTimeForLevel > 5)
        {
            GlobalVariables._iCurrentTimeBonusScore = 150;
        }

        LCAnimation();
        setLevelCompleteUI(true);

        Invoke("OnLevelCompleteSubmitScore", 0.5f);
    }

    /// <summary>
    /// The level total is the level score plus the stunt score plus the time bonus. Coins earned
    /// are a tenth of it times the coin multiplier, rounded up, e.g. 1234 with a multiplier of 2
    /// gives ceil(246.8) = 247. The total is also added to the lifetime score kept in PlayerPrefs.
    /// </summary>
    void OnLevelCompleteSubmitScore()
    {
        GlobalVariables._iTotalScoreInLevel = (GlobalVariables._icurrentLevelScore + GlobalVariables._iCurrentStuntScore + GlobalVariables._iCurrentTimeBonusScore);
        int _iCoinBoost = Mathf.CeilToInt((GlobalVariables._iTotalScoreInLevel / 10f) * GlobalVariables._iCoinMultiplierVal);

        int _iAvailCoins = PlayerPrefs.GetInt(GlobalVariables._iTotalCoins);
        _iAvailCoins = _iAvailCoins + _iCoinBoost;
        PlayerPrefs.SetInt(GlobalVariables._iTotalCoins, _iAvailCoins);



        int _iPlayerScore = PlayerPrefs.GetInt("TotalScoreInGame") + GlobalVariables._iTotalScoreInLevel;
        PlayerPrefs.SetInt("TotalScoreInGame", _iPlayerScore);

        // Four ValueTo tweens count the result labels up from 0. The three parts start at 0, 0.35
        // and 0.7 seconds and the total runs 1.5 seconds alongside them. The onupdate names must
        // match the public methods below, which iTween looks up by name on this object.
        iTween.ValueTo(gameObject, iTween.Hash(
          "from", 0,
          "to", GlobalVariables._icurrentLevelScore,
          "time", 0.5f,
          "delay", 0,
          "easetype", iTween.EaseType.easeInOutQuint,
          "onupdate", "OnLevelCompleteLevelBonusUpdate",
          "onupdatetarget", gameObject)
      );

        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0,
            "to", GlobalVariables._iCurrentStuntScore,
            "time", 0.5f,
            "delay", 0.35f,
            "easetype", iTween.EaseType.easeInOutQuint,
            "onupdate", "OnLevelCompleteStuntBonusUpdate",
            "onupdatetarget", gameObject)
        );

        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0,
            "to", GlobalVariables._iCurrentTimeBonusScore,
            "time", 0.5f,
            "delay", 0.7f,
            "easetype", iTween.EaseType.easeInOutQuint,
            "onupdate", "OnLevelCompleteTimeBonusUpdate",
            "onupdatetarget", gameObject)
        );

        iTween.ValueTo(gameObject, iTween.Hash(
           "from", 0,
           "to", GlobalVariables._iTotalScoreInLevel,
           "time", 1.5f,
           "easetype", iTween.EaseType.easeInOutQuint,
           "onupdate", "OnLevelCompleteTotalBonusUpdate",
           "onupdatetarget", gameObject)
       );

        // The value submitted is the lifetime score, not this level's total.
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.SubmitScore, _iPlayerScore.ToString(), null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);

        CheckForLevelCompletePopUp();
    }

    /// <summary>
    /// Receives each tweened value and writes it to its label; the next three methods do the same
    /// for their labels.
    /// </summary>
    public void OnLevelCompleteLevelBonusUpdate(int bonusVal)
    {
        _levelScore.text = string.Empty + bonusVal;
    }

    public void OnLevelCompleteStuntBonusUpdate(int bonusVal)
    {
        _StuntScore.text = string.Empty + bonusVal;
    }
    public void OnLevelCompleteTimeBonusUpdate(int bonusVal)
    {
        _TimeBonus.text = string.Empty + bonusVal;
    }
    public void OnLevelCompleteTotalBonusUpdate(int bonusVal)
    {
        _TotalScore.text = string.Empty + bonusVal;
    }

    /// <summary>
    /// Stunt levels need the stunt score to reach _iPointsToScoreForLvl. Pass-through and points
    /// levels need the collected count to reach _iPassThroughPoints, e.g. 10 of 10. Challenge
    /// levels always count as complete, and any other type, race included, returns false.
    /// </summary>
    bool CheckForLevelCompleteOrFailed()
    {
        bool isTaskComplete = false;
        switch (GlobalVariables.mLevelType)
        {
            case e_LevelType.e_LEVEL_STUNT:
                if (GlobalVariables._iCurrentStuntScore >= GlobalVariables._iPointsToScoreForLvl)
                {
                    isTaskComplete = true;
                }
                break;
            case e_LevelType.e_LEVEL_PASSTHROUGH:
                if (GlobalVariables._iCollectabeCount >= GlobalVariables._iPassThroughPoints)
                {
                    isTaskComplete = true;
                }
                break;
            case e_LevelType.e_LEVEL_POINTS:
                if (GlobalVariables._iCollectabeCount >= GlobalVariables._iPassThroughPoints)
                {
                    isTaskComplete = true;
                }
                break;
            case e_LevelType.e_LEVEL_RACE:
                break;
            case e_LevelType.e_LEVEL_CHALLENGE:
                isTaskComplete = true;
                break;
        }
        return isTaskComplete;
    }

    #region LevelComplete UI
    /// <summary>
    /// Activates the result screen and starts its entry coroutine with the LevelComplete state.
    /// </summary>
    private void setLevelCompleteUI(bool isActive)
    {
        _LevelCompleteUI.SetActive(isActive);

        if (_LevelCompleteUI)
        {
            StartCoroutine(_LevelCompleteUI.GetComponent<PopUpEffects>().OnEntryAnimation(eGAMESTATE.LevelComplete, 0.01f));
        }
    }
    #endregion

    #region LCPopUseAndShare
    /// <summary>
    /// A rate level takes priority: the rate prompt is scheduled after 1.5 seconds and the share
    /// check is skipped. Otherwise any of the four share levels schedules the share call. The
    /// level-complete ad is scheduled after 1 second in every case.
    /// </summary>
    private void CheckForLevelCompletePopUp()
    {
        if(CheckRate())
        {
            Invoke("ShowRatePopup", 1.5f);
        }else if (GlobalVariables._iSelectedLevel == GlobalVariables._iShareLvl_1 || GlobalVariables._iSelectedLevel == GlobalVariables._iShareLvl_2 || GlobalVariables._iSelectedLevel == GlobalVariables._iShareLvl_3 || GlobalVariables._iSelectedLevel == GlobalVariables._iShareLvl_4)
        {
            Invoke("ShowSharePopUp", 1.5f);
        }
        Invoke("LcAds", 1f);
    }
    #endregion

    #region CheckForRateLevel
    /// <summary>
    /// True when the selected level is listed in GameConfigs2015.RateLevels_ex.
    /// </summary>
    private bool CheckRate()
    {
        return GameConfigs2015.RateLevels_ex.Contains(GlobalVariables._iSelectedLevel);
    }
    #endregion

    /// <summary>
    /// Full-screen ad request tagged with the LevelComplete ad state.
    /// </summary>
    private void LcAds()
    {
        print(" ----- LC ----- ADs");
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowFullScreenAds, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.LevelComplete);
    }

    /// <summary>
    /// Full-screen ad request tagged LevelFailed; LevelFailed schedules it.
    /// </summary>
    private void LfAds()
    {
        print(" ----- LF ----- ADs");
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowFullScreenAds, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.LevelFailed);
    }
    #endregion

    #region OnPauseClick
    /// <summary>
    /// Runs 0.1 seconds after the Pause button, while the state is still IDLE. It hides the HUD,
    /// shows the pause panel and starts its entry coroutine with the Pause state.
    /// </summary>
    private void OnPauseClick()
    {
        setGamePlayUIState(false);
        _PauseUI.SetActive(true);
        StartCoroutine(_PauseUI.GetComponent<PopUpEffects>().OnEntryAnimation(eGAMESTATE.Pause, 0.01f));
    }

    /// <summary>
    /// Restores the HUD and passes Playing to the pause panel's exit coroutine.
    /// </summary>
    private void OnClosePause()
    {
        setGamePlayUIState(true);
        StartCoroutine(_PauseUI.GetComponent<PopUpEffects>().OnExitAnimation(eGAMESTATE.Playing));
    }
    #endregion

    #region RatePopUp
    /// <summary>
    /// Stops if the player chose Later or has already rated, each stored in PlayerPrefs as 1.
    /// Otherwise it asks ExternalInterfaceHandler to open the rate prompt.
    /// </summary>
    void ShowRatePopup()
    {
        if (PlayerPrefs.GetInt(GlobalVariables._rateLater) == 1 || PlayerPrefs.GetInt(GlobalVariables._rateStatus) == 1)
        {
            return;
        }
        ExternalInterfaceHandler.Instance.OnRate1();
    }

    /// <summary>
    /// Passes LevelComplete, the state in which the rate prompt is scheduled, to the rate popup's
    /// exit coroutine.
    /// </summary>
    private void CloseRatePopUp()
    {
        StartCoroutine(_RateUI.GetComponent<PopUpEffects>().OnExitAnimation(eGAMESTATE.LevelComplete));
    }
    #endregion

    #region SkipLevel
    /// <summary>
    /// Refreshes the coin label and sets IDLE so no button acts during the entry animation. It then
    /// passes SkipLevelPopUp to the popup's entry coroutine.
    /// </summary>
    void ShowSkipLevelPopUp()
    {
        _AvaCoinText.text = string.Empty + PlayerPrefs.GetInt(GlobalVariables._iTotalCoins);

        _SkipLevelUI.SetActive(true);
        GlobalVariables.mGameState = eGAMESTATE.IDLE;
        StartCoroutine(_SkipLevelUI.GetComponent<PopUpEffects>().OnEntryAnimation(eGAMESTATE.SkipLevelPopUp, 0.01f));
    }

    /// <summary>
    /// Passes LevelFailed to the exit coroutine. With isShop the shop opens 1 second later;
    /// otherwise the failed screen returns and the state is set to LevelFailed at once.
    /// </summary>
    private void CloseSkipLevelPopUp(bool isShop)
    {
        StartCoroutine(_SkipLevelUI.GetComponent<PopUpEffects>().OnExitAnimation(eGAMESTATE.LevelFailed));
        if (isShop)
        {
            Invoke("ShowShopPage", 1);
        }
        else {
            setLevelFailedUI(true);
            ChangeGameState(eGAMESTATE.LevelFailed);
        }
    }
    
    /// <summary>
    /// Sets IDLE and starts the shop's entry coroutine; the Shop buttons in OnButtonClick act only
    /// once mGameState is Shop.
    /// </summary>
    void ShowShopPage()
    {
        _ShopUI.SetActive(true);
        GlobalVariables.mGameState = eGAMESTATE.IDLE;
        StartCoroutine(_ShopUI.GetComponent<ShopPage>().OnEntryAnimation());
    }

    /// <summary>
    /// Reopening the skip popup after 1 second shows the updated coin total and lets the player try
    /// the skip again.
    /// </summary>
    void CloseShopPage()
    {
        StartCoroutine(_ShopUI.GetComponent<ShopPage>().OnExitAnimation());
        Invoke("ShowSkipLevelPopUp", 1);
    }

    #endregion


    #region RateButtons

    /// <summary>
    /// Records the rating in PlayerPrefs so ShowRatePopup stops prompting, then sends the rate call
    /// and closes the popup.
    /// </summary>
    void OnRateClick()
    {
        PlayerPrefs.SetInt(GlobalVariables._rateStatus, 1);
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Rateit, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
        CloseRatePopUp();
    }

    /// <summary>
    /// Records Later, which also stops ShowRatePopup from prompting on any later rate level.
    /// </summary>
    void OnLaterRateClick()
    {
        PlayerPrefs.SetInt(GlobalVariables._rateLater, 1);
        CloseRatePopUp();
    }
    #endregion

    #region ExitPopUp
    /// <summary>
    /// Saves the current state before switching to IDLE so that closing can restore it; both result
    /// screens open this popup.
    /// </summary>
    void ShowExitPopUp()
    {
        _ExitPopUp.SetActive(true);
        _exitState = GlobalVariables.mGameState;
        GlobalVariables.mGameState = eGAMESTATE.IDLE;
        StartCoroutine(_ExitPopUp.GetComponent<PopUpEffects>().OnEntryAnimation(eGAMESTATE.ExitPopUp, 0.01f));
    }

    void CloseExitPopUp()
    {
        StartCoroutine(_ExitPopUp.GetComponent<PopUpEffects>().OnExitAnimation(_exitState));
    }


    /// <summary>
    /// The exit request goes out through ExternalInterfaceHandler.
    /// </summary>
    void OnExitClick()
    {
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Exit, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
    }
    #endregion

    #region IngameExit

    /// <summary>
    /// Hides the HUD mid-level and sets IDLE before the popup's entry coroutine starts with
    /// InGameExitPopUp.
    /// </summary>
    void ShowIngameExitPopUp()
    {
        setGamePlayUIState(false);
        _InGameExitPopUp.SetActive(true);
        GlobalVariables.mGameState = eGAMESTATE.IDLE;
        StartCoroutine(_InGameExitPopUp.GetComponent<PopUpEffects>().OnEntryAnimation(eGAMESTATE.InGameExitPopUp, 0.01f));
    }

    /// <summary>
    /// Restores the HUD and passes Playing to the exit coroutine, which resumes play.
    /// </summary>
    void CloseInGameExitPopUp()
    {
        setGamePlayUIState(true);
        StartCoroutine(_InGameExitPopUp.GetComponent<PopUpEffects>().OnExitAnimation(eGAMESTATE.Playing));
    }

    /// <summary>
    /// Confirming the exit mid-level kills the player and fails the level. Clearing
    /// checkForSkipLevel keeps this exit from counting toward the skip offer.
    /// </summary>
    void OnInGameExitClick()
    {
        StartCoroutine(_InGameExitPopUp.GetComponent<PopUpEffects>().OnExitAnimation(eGAMESTATE.IDLE));
        checkForSkipLevel = false;
        CharacterControllerScript.Instance.AnimationToPlay(e_CHAR_ANIMATION_STATE.e_CHAR_ANIM_DIE);

        LevelFailed("You have failed to complete task. Try again in better way.");
    }

    #endregion


    #region SharePopUp
    /// <summary>
    /// The share prompt is opened by ExternalInterfaceHandler, not by _SharePopUp.
    /// </summary>
    void ShowSharePopUp()
    {
        ExternalInterfaceHandler.Instance.OnShare();
    }

    void CloseSharePopUp()
    {
        StartCoroutine(_SharePopUp.GetComponent<PopUpEffects>().OnExitAnimation(eGAMESTATE.LevelComplete));
    }


    /// <summary>
    /// Sends the share call and passes LevelComplete to the share popup's exit coroutine.
    /// </summary>
    void OnShareClick()
    {
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBShare, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
        StartCoroutine(_SharePopUp.GetComponent<PopUpEffects>().OnExitAnimation(eGAMESTATE.LevelComplete));
    }

    #endregion

    #region FBLike

   /// <summary>
   /// Forwards the like request through ExternalInterfaceHandler.
   /// </summary>
   void FBLike()
    {
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBLike, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);

    }

    #endregion
}
