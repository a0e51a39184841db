/*
 * Toggles the credits view: sets the background sprite, shows or hides every credits text, and
 * hides or shows the logo the opposite way.
 */
using UnityEngine;
using UnityEngine.UI;
public class CreditsText : MonoBehaviour {

    public Text[] _creditsText;
    public Image _BG;
    public GameObject logo;
    public Sprite[] _CreditsImages;


   
    public void ShowCreditsText(bool isShow ){
        if(isShow){
            // Needs at least two sprites: index 1 when shown, index 0 when hidden.
            _BG.sprite = _CreditsImages[1];
             for(int i=0;i<_creditsText.Length;i++){
                _creditsText[i].enabled = true;
            }
            logo.SetActive(false);
        }else{
             _BG.sprite = _CreditsImages[0];
            for(int i=0;i<_creditsText.Length;i++){
                _creditsText[i].enabled = false;
            }
            logo.SetActive(true);
        }
    }

}
