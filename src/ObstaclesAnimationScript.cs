using UnityEngine;

/// <summary>
/// The fields are only serialized. Update does nothing each frame.
/// </summary>
public class ObstaclesAnimationScript : MonoBehaviour {

	[SerializeField]
    Material _arrowMat;
    private int colorVal;

    [SerializeField]
    Color[] _colors;

    float fTimer;
	void Update () {
	}
}
