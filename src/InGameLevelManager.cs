/*
 * When the scene loads, reads the selected level's entry and activates its level object. Copies
 * its timer, point target, collectable count, type, start point and completion bonus into
 * GlobalVariables, and zeroes the stunt counters and running scores. Awake fills these globals
 * before Start hands off to GameManager.SetDataOnStart. The level type also picks which mission
 * sprite is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameLevelManager : MonoBehaviour
{
    public static InGameLevelManager Instance;
    public Image _missionImg;
    public Sprite[] _mission;
    public LevelDatas[] _levelDatas;
    [HideInInspector]
    public Transform _stPos;
    private LevelDatas _CurrentLevelData;
    private void Awake()
    {
        Instance = this;
        GlobalVariables._iBackRotationCount = 0;
        GlobalVariables._iFrontFlipCount = 0;
        GlobalVariables._iRotationCount = 0;
        // _iSelectedLevel is one-based, so level 1 reads _levelDatas[0]; a value of 0 or above the
        // array length throws here.
        _CurrentLevelData = _levelDatas[GlobalVariables._iSelectedLevel - 1];
        _CurrentLevelData.LvlObj.SetActive(true);
        GlobalVariables._iCollectabeCount = 0;
        GlobalVariables._iTimeForLevel = _CurrentLevelData._fTimeForLevels;
        GlobalVariables._iPointsToScoreForLvl = _CurrentLevelData._iTotalPoints;
        GlobalVariables._iPassThroughPoints = _CurrentLevelData._iTotalCollectables;
        GlobalVariables.mLevelType = _CurrentLevelData.mLevelType;
        _stPos = _CurrentLevelData._StPoint;
        GlobalVariables._icurrentLevelScore = _CurrentLevelData._iLevelCompleteBonus;
        GlobalVariables._iCurrentStuntScore = 0;
        GlobalVariables._iCurrentTimeBonusScore=0;
        GlobalVariables._iTotalScoreInLevel=0;
        setMissionImg();
    }
    void Start()
    {
        GameManager.Instance.SetDataOnStart();
    }
    void setMissionImg()
    {
        // A level type matching no case keeps index 0, and _mission needs at least four sprites
        // ordered like the cases.
        int index=0;
        switch (GlobalVariables.mLevelType)
        {
            case e_LevelType.mCollectableType:
                index = 0;
                break;
            case e_LevelType.mCollectAndPassThroughType:
                index = 1;
                break;
            case e_LevelType.mPassThroughType:
                index = 2;
                break;
            case e_LevelType.mUseAllRoutes:
                index = 3;
                break;
        }
        _missionImg.sprite = _mission[index];
    }
    /// <summary>
    /// Serializable so each level's entry can be filled in from the Inspector.
    /// </summary>
    [System.Serializable]
    public class LevelDatas
    {
        public GameObject LvlObj;
        public Transform _StPoint;
        public e_LevelType mLevelType;
        public e_StuntType[] _stuntsToPerform;
        public int _fTimeForLevels;
        public int _iTotalCollectables;
        public int _iTotalPoints;
        public int _iLevelCompleteBonus;
    }
}
