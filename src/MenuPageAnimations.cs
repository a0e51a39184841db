/*
 * Plays the main menu's entry and exit animations as coroutines, which MenuHandler starts. Entry
 * first zeroes every scaled element and sets the menu state to NONE. It then fades in the title,
 * pops in three title parts, fades in the sprites one at a time and scales in the buttons one at a
 * time, and only then sets the requested state. Exit plays the same steps in reverse order. The
 * last element of _ScaleAnimation is the daily bonus button, which is hidden while no bonus is
 * available or the bonus has already been claimed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MenuPageAnimations : MonoBehaviour {
    /// <summary>
    /// Each element whose GameObject carries a ButtonClickEffect is faded in or out through that
    /// component's FillEffect.
    /// </summary>
    public Image[] _SpriteAnimation;
    /// <summary>
    /// At least four elements are needed: element 0 is faded, and elements 1 to 3 are scaled.
    /// </summary>
    public GameObject[] _TitleAnimation;
    public GameObject[] _ScaleAnimation;
    public GameObject _RemoveAdsBtn;

    void Start()
    {
        if (!GlobalVariables.isDailyBonusAvaliable || PlayerPrefs.GetInt(GlobalVariables._dailyBonusClaimed) == 1)
        {
            // The last element is taken to be the daily bonus button, and the same check runs
            // again on every entry animation.
            _ScaleAnimation[_ScaleAnimation.Length - 1].SetActive(false);
        }
    }
    public IEnumerator OnEntryAnimation(e_MENU_STATE nextState)
    {
        if (!GlobalVariables.isDailyBonusAvaliable || PlayerPrefs.GetInt(GlobalVariables._dailyBonusClaimed) == 1)
        {
            _ScaleAnimation[_ScaleAnimation.Length - 1].SetActive(false);
        }

        // Clicks stay blocked until the last step of this coroutine sets nextState.
        GlobalVariables.mMenuState = e_MENU_STATE.NONE;

        for (int i = 0; i < _ScaleAnimation.Length; i++)
        {
            GameObject _obj = _ScaleAnimation[i];
            _obj.transform.localScale = Vector3.zero;
        }

        _TitleAnimation[1].transform.localScale = Vector3.zero;
        _TitleAnimation[2].transform.localScale = Vector3.zero;
        _TitleAnimation[3].transform.localScale = Vector3.zero;

        // Entry lasts about 0.25 + 0.15 + 0.6 + 0.1 per sprite + 0.15 per button + 0.1 s; with 4
        // sprites and 6 buttons that is 2.4 s.
        yield return new WaitForSeconds(0.25f);
        ButtonClickEffect _TitleScr = _TitleAnimation[0].GetComponent<ButtonClickEffect>();
        if (_TitleScr)
        {
            StartCoroutine(_TitleScr.FillEffect(0.0f, 1.0f, 0.25f, 0.0f, iTween.EaseType.linear));
        }

        yield return new WaitForSeconds(0.15f);

        // Scaling to x = -1 mirrors these title parts horizontally. The rising delays (0, 0.25,
        // 0.5 s) make them pop in one after another.
        iTween.ScaleTo(_TitleAnimation[1], iTween.Hash("scale", new Vector3(-1, 1, 1), "time", 0.50f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
        iTween.ScaleTo(_TitleAnimation[2], iTween.Hash("scale", new Vector3(-1, 1, 1), "time", 0.35f, "delay", 0.25f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
        iTween.ScaleTo(_TitleAnimation[3], iTween.Hash("scale", new Vector3(-1, 1, 1), "time", 0.35f, "delay", (0.5f), "easetype", iTween.EaseType.easeOutElastic, "islocal", true));


        yield return new WaitForSeconds(0.60f);

        for (int i = 0; i < _SpriteAnimation.Length; i++)
        {
            Image _img = _SpriteAnimation[i];

            ButtonClickEffect _scr = _img.gameObject.GetComponent<ButtonClickEffect>();
            if (_scr)
            {
                StartCoroutine(_scr.FillEffect(0.0f, 1.0f, 0.25f, 0.0f, iTween.EaseType.linear));
            }

            yield return new WaitForSeconds(0.10f);
        }

        for (int i = 0; i < _ScaleAnimation.Length; i++)
        {
            GameObject _obj = _ScaleAnimation[i];
            // A hidden daily bonus button is still scaled here but stays inactive, so it is not
            // seen.
            iTween.ScaleTo(_obj, iTween.Hash("scale", Vector3.one, "time", 0.25f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
            yield return new WaitForSeconds(0.15f);
        }



        yield return new WaitForSeconds(0.10f);

        GlobalVariables.mMenuState = nextState;

    }

    /// <summary>
    /// With 6 buttons and 4 sprites this takes 0.1 + 0.3 + 0.4 + 0.5 = 1.3 s, within the 1.6 s
    /// MenuHandler waits before opening the next panel.
    /// </summary>
    public IEnumerator OnExitAnimation()
    {


        yield return new WaitForSeconds(0.1f);

        for (int i = _ScaleAnimation.Length - 1; i >= 0; i--)
        {
            GameObject _obj = _ScaleAnimation[i];
            iTween.ScaleTo(_obj, iTween.Hash("scale", Vector3.zero, "time", 0.10f, "easetype", iTween.EaseType.easeInElastic, "islocal", true));
            yield return new WaitForSeconds(0.05f);
        }

        for (int i = _SpriteAnimation.Length - 1; i >= 0; i--)
        {
            Image _img = _SpriteAnimation[i];
            ButtonClickEffect _scr = _img.gameObject.GetComponent<ButtonClickEffect>();
            if (_scr)
            {
                StartCoroutine(_scr.FillEffect(1.0f, 0.0f, 0.15f, 0.0f, iTween.EaseType.linear));
            }
            yield return new WaitForSeconds(0.10f);
        }

        // TITLE EXIT ANiMATIOn
        iTween.ScaleTo(_TitleAnimation[3], iTween.Hash("scale", Vector3.zero, "time", 0.20f, "easetype", iTween.EaseType.easeInElastic, "islocal", true));
        iTween.ScaleTo(_TitleAnimation[2], iTween.Hash("scale", Vector3.zero, "time", 0.15f, "delay", 0.1f, "easetype", iTween.EaseType.easeInElastic, "islocal", true));
        iTween.ScaleTo(_TitleAnimation[1], iTween.Hash("scale", Vector3.zero, "time", 0.15f, "delay", (0.2f), "easetype", iTween.EaseType.easeInElastic, "islocal", true));

        yield return new WaitForSeconds(0.35f);
        ButtonClickEffect _TitleScr = _TitleAnimation[0].GetComponent<ButtonClickEffect>();
        if (_TitleScr)
        {
            StartCoroutine(_TitleScr.FillEffect(1.0f, 0.0f, 0.15f, 0.0f, iTween.EaseType.linear));
        }
        yield return new WaitForSeconds(0.15f);
    }

}
