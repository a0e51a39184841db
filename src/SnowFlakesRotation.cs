/*
 * Spins the object one full turn around y each second, looping forever.
 */
using UnityEngine;

public class SnowFlakesRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		iTween.RotateBy(gameObject,iTween.Hash("y", 1,"time",1,"looptype",iTween.LoopType.loop,"easetype",iTween.EaseType.easeInOutCirc));
	}

}
