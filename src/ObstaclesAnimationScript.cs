/*
 * Holds a serialized arrow material and colors; its Update is empty.
 */
using UnityEngine;

public class ObstaclesAnimationScript : MonoBehaviour {

	[SerializeField]
    Material _arrowMat;

    [SerializeField]
    Color[] _colors;

	void Update () {
	}
}
