using UnityEngine;

/// <summary>
/// On the air-time and stunt texts: pops them in; GameManager scales the air-time text back out by
/// invoking FontExitAnimation by name.
/// </summary>
public class FontAnimationScripts : MonoBehaviour
{
	#region Animations
	public void FontEntryAnimation()
	{
		transform.localScale = Vector3.zero;
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
	}

	public void FontExitAnimation()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.2f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
	}
	#endregion
}
