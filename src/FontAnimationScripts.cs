using UnityEngine;

/// <summary>
/// On the air-time text: pops it in and scales it back out. GameManager invokes
/// FontExitAnimation by name.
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
