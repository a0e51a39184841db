/*
 * Start fades an iTween overlay of the texture to transparent; CameraFadeFrom darkens it to 0.85
 * alpha instead, each over one second.
 */
using UnityEngine;

public class CameraFadeAnimation : MonoBehaviour
{
	public Texture2D CameraFadeTexture;

	void Start ()
	{
		CameraFadeTo();
	}

	public void CameraFadeFrom ()
	{
		iTween.CameraFadeAdd(CameraFadeTexture);
		iTween.CameraFadeTo(0.85f,1f);
	}

	public void CameraFadeTo ()
	{
		iTween.CameraFadeAdd(CameraFadeTexture);
		iTween.CameraFadeTo(0f,1f);
	}
}
