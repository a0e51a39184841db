/*
 * Shows a loading screen between scenes. It sets a random tip, waits two seconds, then
 * asynchronously loads the scene named in GlobalVariables._SceneToLoad. While that load runs,
 * Update shows progress as a percentage and lights stunt images in proportion. isChangeScene is
 * only ever set to false in this class, so the display runs whenever a load exists.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoadingPage : MonoBehaviour
{
    AsyncOperation _async;
    public Image _progressBar;
    public Text _LoadingText;
    public Text _Instruction;
    int currentEnabledStunt = 0;
    public Image[] _StuntImgs;
    bool isChangeScene;

    void Start()
    {
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.HideGPlus, string.Empty,null,eACHIEVEMENTS_STATE.None, eADS_STATE.None);
        GlobalVariables.mCurrentScene = e_SCENE_STATE.mLoadingScene;
        SoundManager.staticscript_soundMgr.BgSounds();
        GameObject dummy = new GameObject();
        iTween.MoveTo(dummy, iTween.Hash("x", 10, "time", 1f));
        isChangeScene = false;
        _Instruction.text = getInstruction();
        Invoke("LoadNextScene",2f);

        _progressBar.fillAmount = 0;
    }

    void LoadNextScene()
    {
        StartCoroutine(loadLevel());
    }

    string getInstruction()
    {
        string instruction = string.Empty;
        // The int overload excludes 7, giving 0 to 6. Values 5 and 6 share one tip, so that tip is
        // twice as likely.
        int randomVal = UnityEngine.Random.Range(0, 7);
        if (randomVal == 0)
        {
            instruction = "Each track has alternative routes.Some are ideal for performaing tricks, others are good for speed.";
        }
        else if (randomVal == 1)
        {
            instruction = "Perform more stunts and earn coins.";
        }
        else if (randomVal == 2)
        {
            instruction = "Upgrade your character and have more chances to earn coins.";
        }
        else if (randomVal == 3)
        {
            instruction = "Come back daily to get suprise gifts from daily bonus.";
        }
        else if (randomVal == 4)
        {
            instruction = "10xp = 1 coins, So earn more points through stunts and earn more coins.";
        }
        else if (randomVal == 5 || randomVal == 6)
        {
            instruction = "Perform combo stunts and get more XP points.";
        }
        return instruction;
    }
    IEnumerator loadLevel()
    {
        // An empty target leaves _async null, so Update never shows any progress.
        if (GlobalVariables._SceneToLoad == string.Empty)
        {
            yield break;
        }
        _async = Application.LoadLevelAsync(GlobalVariables._SceneToLoad);
        _async.allowSceneActivation = true;
        yield return _async;

    }

    void Update()
    {
        if (!isChangeScene && _async != null)
        {
            updateStuntImages();
            // Unity's load progress holds at 0.9 until activation, so dividing by 0.9 maps that
            // point to 100%; a progress of 0.45 shows 50%.
            _LoadingText.text = "Loading  " + Mathf.FloorToInt(_async.progress / 0.9f * 100) + "%";
        }
    }

    void updateStuntImages()
    {
        float progressVal=_async.progress;
        // A progress of 0.37 lights the first 3 images, and 0.85 or above lights all 10, so
        // _StuntImgs needs at least ten entries.
        int currentStunt=(int)(progressVal * 10);
        if (progressVal >= 0.85f)
        {
            currentStunt = 10;
        }
        // Images are only added as progress rises; the early return skips repainting when nothing
        // new is due.
        if (currentStunt <= currentEnabledStunt)
        {
            return;
        }
        currentEnabledStunt = currentStunt;
        for(int i=0;i<currentEnabledStunt;i++)
        {
            _StuntImgs[i].color = Color.white;
        }
    }
    public void onSupportClick()
    {
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FeedBack, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
    }
}
