/*
 * Shows one numbered tutorial step. It first hides every hand pointer, then for steps 1 to 7 shows
 * and animates one pointer and puts that step's text in _InsText. Steps 8 and 9 leave the text
 * empty, and step 9 also calls DisableInstruction, which has an empty body.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionsScript : MonoBehaviour {

    public Text _InsText;
    public GameObject[] _HandImgs;

    public void SetInstructionText(int insNo )
    {
        // Hiding every pointer first leaves only the current step's pointer active.
        DisableAllHandImages();
        string insText=string.Empty;
        // Steps outside 1 to 9 match no case and clear the text, since insText stays empty.
        switch(insNo)
        {
            case 1:
                // Steps 1 to 6 each use their own pointer, so _HandImgs needs at least six
                // entries.
                _HandImgs[0].SetActive(true);
            insText="Direction Controller : Used to control player movement.";
            AnimationForHand(_HandImgs[0]);
                break;
            case 2:
                _HandImgs[1].SetActive(true);
                AnimationForHand(_HandImgs[1]);
            insText="Timer : Keep eye on Timer, before it reaches to 0 complete level. Faster you complete more bonus you can get.";
                break;
            case 3:
                _HandImgs[2].SetActive(true);
                AnimationForHand(_HandImgs[2]);
            insText="Target : Target you need to achieve before time comes to zero to complete level.";
                
                break;
            case 4:
                _HandImgs[3].SetActive(true);
                AnimationForHand(_HandImgs[3]);
            insText="Pause : Pause the game";
                break;
            case 5:
                _HandImgs[4].SetActive(true);
                AnimationForHand(_HandImgs[4]);
            insText="Grab Front : Press and hold while player is in air, player will bend and hold SnowBoard which helps to increase your stunt points.";
                break;
            case 6:
                _HandImgs[5].SetActive(true);
                AnimationForHand(_HandImgs[5]);
            insText="Grab Back : Press and hold while player is in air, player will bend and hold SnowBoard which helps to increase your stunt points.";
                break; 
            case 7:
                insText="Stunt : Slider will hep to perform stunts when player is in air. Combine with Grab stunts to perform combo stunts and get more points";
                // Step 7 reuses the first pointer instead of a seventh one.
                _HandImgs[0].SetActive(true);
                 AnimationForHand(_HandImgs[0]);
                break;
            case 8:
                break;
            case 9:
                DisableInstruction();
                break;
        }
        _InsText.text=insText;
    }
    void DisableAllHandImages()
    {
        for (int i = 0; i < _HandImgs.Length; i++)
        {
            _HandImgs[i].SetActive(false);
        }
    }

    void DisableInstruction()
    {
    }
    void AnimationForHand(GameObject _handImg)
    {
        // Scales the offset by screen height against 800 pixels. On a 1600-pixel-tall screen the
        // hand moves 100 units down, then back, every 0.25 s in a ping-pong loop.
        float valToMove=-(50* (Screen.height/800f));
        iTween.MoveBy(_handImg, iTween.Hash("y", valToMove, "time", .25f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
    }
}
