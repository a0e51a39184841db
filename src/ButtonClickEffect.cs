using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On an Image: fills or empties it over time (menu and shop backgrounds).
/// </summary>
public class ButtonClickEffect : MonoBehaviour
{
	Image _fillImage;

	#region Unity lifecycle
	void Awake()
	{
		_fillImage = GetComponent<Image>();
	}
	#endregion

	#region Fill
	/// <summary>
	/// Waits delay, then tweens the Image's fillAmount from from to to over time.
	/// </summary>
	public IEnumerator FillEffect(float from, float to, float time, float delay, iTween.EaseType ease)
	{
		yield return new WaitForSeconds(delay);
		OnFillUpdate(from);
		iTween.ValueTo(gameObject, iTween.Hash("from", from, "to", to, "time", time, "easetype", ease, "onupdate", "OnFillUpdate", "onupdatetarget", gameObject));
		yield return new WaitForSeconds(time);
	}

	/// <summary>
	/// Called by iTween each frame with the current fill.
	/// </summary>
	public void OnFillUpdate(float val)
	{
		_fillImage.fillAmount = val;
	}
	#endregion
}
