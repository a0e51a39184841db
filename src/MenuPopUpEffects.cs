using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Animates a popup panel in and out. OnEnable records the title's resting position and a start
/// point 300 units above it. Entry sets the menu state to NONE, fades the optional dark overlay to
/// half opacity, pops the background, drops the title into place, and scales the content items one
/// by one before it sets the requested state. Exit reverses these steps and deactivates the panel,
/// so callers must call SetActive(true) before they start entry again.
/// </summary>
public class MenuPopUpEffects : MonoBehaviour {

    public Image _BG;
    public Image _Title;
    public Image _TransparentImg;
    public GameObject[] _PopUpAnimation;
    private Vector3 _titleStartPos;
    private Vector3 _titleOriginalPos;

    Color _col;

    /// <summary>
    /// When set, the last content item pops in 0.5 s after the others.
    /// </summary>
    public bool isRateUI;
    float delay;

	// Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
        // The positions are captured only while _titleStartPos is still zero, so later enables do
        // not capture the title where an animation left it.
        if (_titleStartPos == Vector3.zero)
        {
            _titleOriginalPos = _Title.transform.localPosition;
            _titleStartPos = _titleOriginalPos + new Vector3(0, 300, 0);

            if(_TransparentImg)
            _col = _TransparentImg.color;
        }
    }

    public IEnumerator OnEntryAnimation(e_MENU_STATE nextState)
    {
        GlobalVariables.mMenuState = e_MENU_STATE.NONE;

        for (int i = 0; i < _PopUpAnimation.Length; i++)
        {
            GameObject _obj = _PopUpAnimation[i];
            _obj.transform.localScale = Vector3.zero;
        }

        _BG.transform.localScale = Vector3.zero;
        _Title.transform.localPosition = _titleStartPos;

        if(_TransparentImg)
        {
            // iTween calls OnChnageVal by name on each update, and that call sets the overlay
            // alpha.
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "OnChnageVal", "onupdatetarget", gameObject));
        }

        yield return new WaitForSeconds(0.1f);

        iTween.ScaleTo(_BG.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "delay", 0.0f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));

        yield return new WaitForSeconds(0.35f);
        iTween.MoveTo(_Title.gameObject, iTween.Hash("position", _titleOriginalPos, "time", 0.5f, "delay", 0.0f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
            yield return new WaitForSeconds(0.35f);

        delay = 0.0f;
        for (int i = 0; i < _PopUpAnimation.Length; i++)
        {
            GameObject _obj = _PopUpAnimation[i];

            // delay stays 0.5 for the last item only, because the loop ends right after it.
            if (isRateUI && i == _PopUpAnimation.Length - 1)
            {
                delay = 0.5f;
            }
            iTween.ScaleTo(_obj, iTween.Hash("scale", Vector3.one, "time", 0.2f, "delay", delay,"easetype", iTween.EaseType.easeOutElastic, "islocal", true));
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(0.10f);
        GlobalVariables.mMenuState = nextState;
    }

    /// <summary>
    /// Keeps the overlay's captured RGB and replaces only the alpha.
    /// </summary>
    public void OnChnageVal(float val)
    {
        _col.a = val;
        _TransparentImg.color = _col;
    }

    public IEnumerator OnExitAnimation()
    {
        for (int i = _PopUpAnimation.Length - 1; i >= 0; i--) 
        {
            GameObject _obj = _PopUpAnimation[i];
            iTween.ScaleTo(_obj, iTween.Hash("scale", Vector3.zero, "time", 0.10f, "easetype", iTween.EaseType.easeInElastic, "islocal", true));
            yield return new WaitForSeconds(0.05f);
        }

        iTween.MoveTo(_Title.gameObject, iTween.Hash("position", _titleStartPos, "time", 0.1f, "delay", 0.0f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
            yield return new WaitForSeconds(0.05f);

        iTween.ScaleTo(_BG.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.1f, "delay", 0.0f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
            yield return new WaitForSeconds(0.05f);

            if (_TransparentImg)
            {
                iTween.ValueTo(gameObject, iTween.Hash("from", 0.5f, "to", 0.0f, "time", 0.1f, "easetype", iTween.EaseType.linear, "onupdate", "OnChnageVal", "onupdatetarget", gameObject));
            }

        yield return new WaitForSeconds(0.10f);
        // Deactivating here is why Show methods in MenuHandler call SetActive(true) before they
        // start the entry coroutine.
        gameObject.SetActive(false);

    }
}
